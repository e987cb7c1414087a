// Stand-in for the Unity engine's player loop (UnityEngine.Time, coroutines) plus EngineHost,
// the stand-in's own driver for a console host or a test: frame steps, clicks, toggles, typing and a text dump.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Drives a Unity-style player loop for a console or test host. Each Step advances Time, runs
    /// pending Start calls, then FixedUpdate, Update, coroutines, tweens and LateUpdate, and last
    /// destroys the queued objects. EngineHost also finds objects under the UI root by path, so a
    /// host can click them, toggle them, type into them and dump them as text.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    // A routine run by the frame loop; each `yield return` waits for the next frame.
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_aOwner;
        readonly IEnumerator m_aRoutine;
        internal bool m_bDone;
        int m_nFrame;

        internal Coroutine(MonoBehaviour aOwner, IEnumerator aRoutine)
        {
            m_aOwner = aOwner;
            m_aRoutine = aRoutine;
        }

        internal bool Ready { get { return Time.frameCount > m_nFrame; } }

        // Runs the routine to its next yield.
        internal void Advance()
        {
            m_nFrame = Time.frameCount;
            try
            {
                // The value the routine yields is never read, so any yield, even one that Unity
                // would treat as a wait instruction such as WaitForSeconds, only waits one frame
                // here.
                m_bDone = !m_aRoutine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                m_bDone = true;
            }
        }
    }

    public static class EngineHost
    {
        internal static readonly List<GameObject> s_ltRoot = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_ltBehaviour = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> s_ltPendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_ltCoroutine = new List<Coroutine>();
        internal static readonly List<Object> s_ltDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_mapMethod = new Dictionary<(Type, string), MethodInfo>();

        // One frame of the player loop.
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManagement.SceneManager.FinishLoad();
            while (s_ltPendingStart.Count > 0)
            {
                MonoBehaviour[] arr = s_ltPendingStart.ToArray();
                s_ltPendingStart.Clear();
                foreach (MonoBehaviour mb in arr)
                {
                    if (!mb.m_bStarted && mb.isActiveAndEnabled)
                    {
                        mb.m_bStarted = true;
                        Call(mb, "Start");
                    }
                }
            }
            // FixedUpdate runs exactly once per Step here, whereas Unity runs it zero or more
            // times a frame, as its fixed timestep requires.
            CallAll("FixedUpdate");
            CallAll("Update");
            foreach (Coroutine co in s_ltCoroutine.ToArray())
            {
                if (!co.m_bDone && !co.m_aOwner.gameObject.activeInHierarchy)
                {
                    co.m_bDone = true;
                }
                if (!co.m_bDone && co.Ready)
                {
                    co.Advance();
                }
            }
            s_ltCoroutine.RemoveAll(co => co.m_bDone);
            DG.Tweening.DOTween.Tick();
            CallAll("LateUpdate");
            while (s_ltDestroy.Count > 0)
            {
                Object[] arr = s_ltDestroy.ToArray();
                s_ltDestroy.Clear();
                foreach (Object o in arr)
                {
                    Object.DestroyImmediate(o);
                }
            }
        }

        static void CallAll(string strMethod)
        {
            foreach (MonoBehaviour mb in s_ltBehaviour.ToArray())
            {
                if (mb.m_bStarted && mb.isActiveAndEnabled)
                {
                    Call(mb, strMethod);
                }
            }
        }

        // Calls a message method (Awake, Update ...) that the script's class declares, like Unity; an exception is
        // logged and the loop goes on.
        internal static void Call(MonoBehaviour mb, string strMethod)
        {
            Type t = mb.GetType();
            if (!s_mapMethod.TryGetValue((t, strMethod), out MethodInfo m))
            {
                for (Type b = t; m == null && b != typeof(MonoBehaviour); b = b.BaseType)
                {
                    m = b.GetMethod(strMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                }
                s_mapMethod[(t, strMethod)] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendToAll(string strMethod)
        {
            foreach (MonoBehaviour mb in s_ltBehaviour.ToArray())
            {
                if (mb.isActiveAndEnabled)
                {
                    Call(mb, strMethod);
                }
            }
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject go in s_ltRoot.ToArray())
            {
                foreach (GameObject g in Walk(go))
                {
                    yield return g;
                }
            }
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform.m_ltChild.ToArray())
            {
                foreach (GameObject g in Walk(t.gameObject))
                {
                    yield return g;
                }
            }
        }

        static GameObject UIRoot() { return GameObject.FindGameObjectWithTag("UIRoot"); }

        // The first active object under the UI root whose path (relative to the root) ends with the given names.
        static GameObject FindUI(string strPath)
        {
            GameObject aRoot = UIRoot();
            if (aRoot is null)
            {
                return null;
            }
            string[] arrPart = strPath.Trim('/').Split('/');
            foreach (GameObject go in Walk(aRoot))
            {
                if (go == aRoot || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                int i = arrPart.Length - 1;
                while (i >= 0 && t != aRoot.transform && NameMatches(t, arrPart[i]))
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            return null;
        }

        // A path part is a name, or "Name[n]": the n-th (from 0) of the same-named children of one parent.
        static bool NameMatches(Transform t, string strPart)
        {
            int nBracket = strPart.IndexOf('[');
            if (nBracket < 0 || !strPart.EndsWith("]"))
            {
                return t.name == strPart;
            }
            string strName = strPart.Substring(0, nBracket);
            return t.name == strName && t.parent.m_ltChild.FindAll(c => c.name == strName).IndexOf(t).ToString() == strPart.Substring(nBracket + 1, strPart.Length - nBracket - 2);
        }

        // Clicks the object at the path: its Button, or the nearest one above it; a Toggle is switched on (or off,
        // when it is on and may be).
        public static bool Click(string path)
        {
            for (Transform t = FindUI(path)?.transform; !(t is null); t = t.parent)
            {
                UI.Button aButton = t.GetComponent<UI.Button>();
                if (aButton != null && aButton.enabled)
                {
                    if (!aButton.interactable)
                    {
                        return false;
                    }
                    return Guard(aButton.onClick.Invoke);
                }
                UI.Toggle aToggle = t.GetComponent<UI.Toggle>();
                if (aToggle != null && aToggle.enabled)
                {
                    return SetToggle(aToggle, !aToggle.isOn);
                }
            }
            return false;
        }

        public static bool SetToggle(string path, bool on)
        {
            return SetToggle(FindUI(path)?.GetComponent<UI.Toggle>(), on);
        }

        static bool SetToggle(UI.Toggle aToggle, bool bOn)
        {
            if (aToggle == null || !aToggle.interactable)
            {
                return false;
            }
            return Guard(() => aToggle.isOn = bOn);
        }

        // Types the text into the InputField at the path, as if the user typed it and left the field.
        public static bool Type(string path, string text)
        {
            UI.InputField aInput = FindUI(path)?.GetComponent<UI.InputField>();
            if (aInput == null || !aInput.interactable)
            {
                return false;
            }
            aInput.text = text;
            return true;
        }

        // Input reaches the game through the event system, which logs a listener's exception and goes on.
        internal static bool Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        // The active objects under the UI root, one a line, with texts, toggle states, buttons, slider values and,
        // last, the name of an image's sprite in <>.
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            GameObject aRoot = UIRoot();
            if (aRoot != null)
            {
                foreach (Transform t in aRoot.transform.m_ltChild)
                {
                    DumpTree(sb, t.gameObject, 0);
                }
            }
            return sb.ToString();
        }

        static void DumpTree(StringBuilder sb, GameObject go, int nDepth)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            sb.Append(' ', nDepth * 2).Append(go.name);
            foreach (Component c in go.m_ltComponent)
            {
                if (c is UI.Text txt)
                {
                    sb.Append(" [").Append(txt.text?.Replace('\n', ' ')).Append(']');
                }
                else if (c is UI.InputField inp)
                {
                    sb.Append(" [").Append(inp.text).Append(']');
                }
                else if (c is UI.Toggle tog)
                {
                    sb.Append(tog.isOn ? " [on]" : " [off]");
                }
                else if (c is UI.Button)
                {
                    sb.Append(" (button)");
                }
                else if (c is UI.Slider sl)
                {
                    sb.Append(" (").Append(sl.value.ToString("0.##")).Append('/').Append(sl.maxValue.ToString("0.##")).Append(')');
                }
            }
            UI.Image img = go.GetComponent<UI.Image>();
            if (img != null && img.sprite != null && !string.IsNullOrEmpty(img.sprite.name))
            {
                sb.Append(" <").Append(img.sprite.name).Append('>');
            }
            sb.Append('\n');
            foreach (Transform t in go.transform.m_ltChild)
            {
                DumpTree(sb, t.gameObject, nDepth + 1);
            }
        }

    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        internal static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static class Application
    {
        // Set by Quit; the host ends its loop when it is set.
        public static bool bQuit;

        /// <summary>
        /// Unity's player closes itself on Quit. This stub only sets bQuit and sends
        /// OnApplicationQuit to active, enabled scripts, and stopping is left to the host's loop.
        /// </summary>
        public static void Quit()
        {
            if (!bQuit)
            {
                bQuit = true;
                EngineHost.SendToAll("OnApplicationQuit");
            }
        }
    }
}
