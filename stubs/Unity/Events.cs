// Stand-in for the Unity engine (UnityEngine.Events): UnityAction delegates and UnityEvent with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    /// <summary>
    /// Holds runtime listeners only; unlike Unity's UnityEvent, there are no persistent listeners
    /// set in the Inspector and no RemoveListener.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_ltListener = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_ltListener.Add(call); }

        public void RemoveAllListeners() { m_ltListener.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction a in m_ltListener.ToArray())
            {
                a();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_ltListener = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_ltListener.Add(call); }

        public void RemoveAllListeners() { m_ltListener.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in m_ltListener.ToArray())
            {
                a(arg0);
            }
        }
    }
}
