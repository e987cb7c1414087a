/*
 * Lazily builds one T on the first Instance read, runs InitSingleton on it, and returns that same
 * object afterwards.
 */
namespace HotFix
{
	public abstract class HotFixSingleton<T> where T : HotFixSingleton<T>, new()
	{
		private static T m_aInstance;
		public static T Instance
		{
			get
			{
				if (m_aInstance == null)
				{
					m_aInstance = new T();
					m_aInstance.InitSingleton();
				}

				return m_aInstance;
			}
		}


		protected virtual void InitSingleton()
		{
		}
	}
}
