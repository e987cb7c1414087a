// Stand-in for the Unity engine (UnityEngine.Resources and the asset types): loads a view (.prefab text file, the
// project's plain view format) as a template GameObject; sprites, atlases and clips are blank assets with a name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Sprite has no members of its own in this stub, unlike Unity's Sprite, which exposes data
    /// such as its rect, texture and pivot.
    /// </summary>
    public class Sprite : Object { }

    /// <summary>
    /// AudioClip likewise has no members here, while Unity's AudioClip reports its length, channels
    /// and frequency.
    /// </summary>
    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_mapAsset = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_mapComponentType = new Dictionary<string, Type>();

        // A view path ("Assets/...prefab", resolved beside the program) gives a template GameObject, kept out of the
        // scene: instantiate it to use it. Any other asset type gives a blank asset named after the file.
        public static T Load<T>(string path) where T : Object
        {
            // one asset per path and type: a view and a sprite may be asked for under the same path
            string strKey = typeof(T).Name + ":" + path;
            if (!s_mapAsset.TryGetValue(strKey, out Object aAsset))
            {
                if (typeof(T) == typeof(GameObject))
                {
                    // The path is taken as a file path beside the program, extension included,
                    // unlike Unity, which looks the path up under a Resources folder and without
                    // its extension.
                    string strFile = Path.Combine(AppContext.BaseDirectory, path);
                    aAsset = File.Exists(strFile) ? ParseView(File.ReadAllLines(strFile), path) : null;
                }
                else
                {
                    // Any type other than GameObject gives a blank asset even when no file exists
                    // at the path, unlike Unity, which returns null for an asset it cannot find.
                    aAsset = (Object)Activator.CreateInstance(typeof(T), true);
                    aAsset.name = Path.GetFileNameWithoutExtension(path);
                }
                s_mapAsset[strKey] = aAsset;
            }
            return aAsset as T;
        }

        /// <summary>
        /// Returns nothing and empties the whole cache at once, unlike Unity, which returns an
        /// AsyncOperation and unloads only assets nothing references; a later Load here builds a
        /// new asset even for one still in use.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
            s_mapAsset.Clear();
        }

        // One line per GameObject, two spaces of indent per level: "Name: Comp Comp(key=value,...) tag=X inactive".
        static GameObject ParseView(string[] arrLine, string strPath)
        {
            List<GameObject> ltLevel = new List<GameObject>();
            Dictionary<string, GameObject> mapByName = new Dictionary<string, GameObject>();
            foreach (string strRaw in arrLine)
            {
                string strLine = strRaw.TrimEnd();
                string strBody = strLine.TrimStart(' ');
                if (strBody.Length == 0 || strBody.StartsWith("#"))
                {
                    continue;
                }
                int nDepth = (strLine.Length - strBody.Length) / 2;
                int nColon = strBody.IndexOf(": ");
                string strName = nColon < 0 ? strBody.TrimEnd(':') : strBody.Substring(0, nColon);
                List<string> ltToken = Tokenize(nColon < 0 ? "" : strBody.Substring(nColon + 2));
                GameObject go = new GameObject(strName, ltToken.Exists(s => s == "RectTransform"), true);
                mapByName[strName] = go;
                foreach (string strToken in ltToken)
                {
                    if (strToken == "inactive")
                    {
                        go.SetActive(false);
                    }
                    else if (strToken.StartsWith("tag="))
                    {
                        go.tag = strToken.Substring(4);
                    }
                    else if (strToken != "RectTransform")
                    {
                        AddFromView(go, strToken, strPath, mapByName);
                    }
                }
                if (nDepth > 0)
                {
                    go.transform.Adopt(ltLevel[nDepth - 1].transform);
                }
                ltLevel.RemoveRange(nDepth, ltLevel.Count - nDepth);
                ltLevel.Add(go);
            }
            return ltLevel.Count > 0 ? ltLevel[0] : null;
        }

        // Splits on spaces outside brackets; "\x" keeps x as it is.
        static List<string> Tokenize(string s)
        {
            List<string> lt = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool bInBracket = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    sb.Append(c).Append(s[++i]);
                    continue;
                }
                if (c == ' ' && !bInBracket)
                {
                    if (sb.Length > 0)
                    {
                        lt.Add(sb.ToString());
                        sb.Clear();
                    }
                    continue;
                }
                bInBracket = c == '(' || (bInBracket && c != ')');
                sb.Append(c);
            }
            if (sb.Length > 0)
            {
                lt.Add(sb.ToString());
            }
            return lt;
        }

        static void AddFromView(GameObject go, string strToken, string strPath, Dictionary<string, GameObject> mapByName)
        {
            int nBracket = strToken.IndexOf('(');
            string strType = nBracket < 0 ? strToken : strToken.Substring(0, nBracket);
            Type t = ComponentType(strType);
            if (t == null)
            {
                throw new InvalidDataException(strPath + ": no component type " + strType);
            }
            // "Transform(localPosition=x y z)" sets the object's own Transform
            Component c = t == typeof(Transform) ? go.transform : go.AddComponentSilent(t);
            if (nBracket < 0)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            string strBody = strToken.Substring(nBracket + 1, strToken.Length - nBracket - 2) + ",";
            for (int i = 0; i < strBody.Length; i++)
            {
                if (strBody[i] == '\\' && i + 1 < strBody.Length)
                {
                    sb.Append(strBody[++i]);
                }
                else if (strBody[i] != ',')
                {
                    sb.Append(strBody[i]);
                }
                else if (sb.Length > 0)
                {
                    string strSetting = sb.ToString();
                    sb.Clear();
                    int nEq = strSetting.IndexOf('=');
                    SetMember(c, strSetting.Substring(0, nEq).Trim(), strSetting.Substring(nEq + 1), strPath, mapByName);
                }
            }
        }

        static Type ComponentType(string strName)
        {
            if (!s_mapComponentType.TryGetValue(strName, out Type tFound))
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] arrType;
                    try
                    {
                        arrType = a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        arrType = e.Types;
                    }
                    foreach (Type t in arrType)
                    {
                        if (t != null && t.Name == strName && t.IsSubclassOf(typeof(Component)) && !t.IsAbstract)
                        {
                            tFound = t;
                        }
                    }
                }
                s_mapComponentType[strName] = tFound;
            }
            return tFound;
        }

        static void SetMember(Component c, string strKey, string strValue, string strPath, Dictionary<string, GameObject> mapByName)
        {
            const BindingFlags eFlags = BindingFlags.Instance | BindingFlags.Public;
            FieldInfo f = c.GetType().GetField(strKey, eFlags);
            PropertyInfo p = f == null ? c.GetType().GetProperty(strKey, eFlags) : null;
            Type t = f?.FieldType ?? p?.PropertyType;
            if (t == null)
            {
                throw new InvalidDataException(strPath + ": " + c.GetType().Name + " has no setting " + strKey);
            }
            object v;
            if (t == typeof(string))
            {
                v = strValue;
            }
            else if (t.IsEnum)
            {
                v = Enum.Parse(t, strValue.Trim(), true);
            }
            else if (t.IsSubclassOf(typeof(Component)))
            {
                // a component of an object named earlier in the same view (e.g. a Toggle's group)
                v = mapByName[strValue.Trim()].m_ltComponent.Find(t.IsInstanceOfType);
            }
            else if (t == typeof(Vector3))
            {
                float[] arr = Array.ConvertAll(strValue.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), x => float.Parse(x, CultureInfo.InvariantCulture));
                v = new Vector3(arr[0], arr[1], arr[2]);
            }
            else if (t == typeof(Color))
            {
                v = typeof(Color).GetProperty(strValue.Trim().ToLowerInvariant()).GetValue(null);
            }
            else
            {
                v = Convert.ChangeType(strValue.Trim(), t, CultureInfo.InvariantCulture);
            }
            if (f != null)
            {
                f.SetValue(c, v);
            }
            else
            {
                p.SetValue(c, v);
            }
        }
    }
}
