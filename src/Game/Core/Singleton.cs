/// <summary>
/// Creates a single shared T with new() on the first read of Instance and returns that same object
/// on every later read.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T m_aInstance;

    public static T Instance
    {
        get
        {
            if (m_aInstance == null)
            {
                m_aInstance = new T();
            }
            return m_aInstance;
        }
    }
}
