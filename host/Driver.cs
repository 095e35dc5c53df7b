using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game the way Unity would (scene builders, frames) and carries out the typed commands.
/// The tests drive the game through the same commands.
/// </summary>
public static class Driver
{
    public static GameServerStub.GameServer Server;

    /// <summary> A fresh world: prefs in prefsFolder, the game-server stand-in on port (its state in that folder), then scene 0. </summary>
    public static void Start(string prefsFolder, int port)
    {
        if (Server != null)
        {
            Server.Stop();
        }
        Server = new GameServerStub.GameServer();
        Server.Start(port, System.IO.Path.Combine(prefsFolder, "game-server.json"));
        if (statics != null && Directory.Exists(PlayerPrefs.Folder))
        {
            // The last run quits: Unity writes the prefs at quit.
            PlayerPrefs.Save();
        }
        FreshStatics();
        PlayerPrefs.Folder = prefsFolder;
        Scenes.ServerUrl = Server.Url;
        Scenes.Register();
        Engine.Reset();
        Application.LoadLevel(0);
        Wait(3);
    }

    static readonly System.Reflection.FieldInfo webCurrent = typeof(WebManager).GetField("current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    static readonly System.Reflection.FieldInfo webItems = typeof(WebManager).GetField("items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

    static List<KeyValuePair<System.Reflection.FieldInfo, object>> statics;

    /// <summary>
    /// A new process starts with the scripts' static fields as first initialised; a start in the same process
    /// (the tests) puts them back, lists refilled as they were.
    /// </summary>
    static void FreshStatics()
    {
        if (statics == null)
        {
            statics = new List<KeyValuePair<System.Reflection.FieldInfo, object>>();
            foreach (Type t in typeof(GameData).Assembly.GetTypes())
            {
                foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
                    {
                        object v = f.GetValue(null);
                        statics.Add(new KeyValuePair<System.Reflection.FieldInfo, object>(f, v is System.Collections.IList l && !(v is Array) ? new System.Collections.ArrayList(l) : v));
                    }
                }
            }
            return;
        }
        foreach (KeyValuePair<System.Reflection.FieldInfo, object> s in statics)
        {
            if (s.Value is System.Collections.ArrayList items)
            {
                System.Collections.IList list = (System.Collections.IList)s.Key.GetValue(null);
                list.Clear();
                foreach (object o in items)
                {
                    list.Add(o);
                }
            }
            else
            {
                s.Key.SetValue(null, s.Value);
            }
        }
    }

    /// <summary> Runs frames for this many seconds of game time; the game clock holds while a server call is under way. </summary>
    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30)
        {
            Engine.Frame(1f / 30);
            DateTime limit = DateTime.UtcNow.AddSeconds(10);
            while (WebManager.Ins != null && (webCurrent.GetValue(WebManager.Ins) != null || ((Queue<WebItem>)webItems.GetValue(WebManager.Ins)).Count > 0) && DateTime.UtcNow < limit)
            {
                System.Threading.Thread.Sleep(1);
                Engine.Frame(0);
            }
        }
    }

    /// <summary> The active object whose path ends with the given name or path; "name#2" is the second such object. </summary>
    public static GameObject Find(string path)
    {
        string[] nth = path.Split('#');
        int n = nth.Length > 1 ? int.Parse(nth[1]) : 1;
        foreach (GameObject go in Engine.AllObjects())
        {
            if (go.activeInHierarchy && ("/" + Path(go)).EndsWith("/" + nth[0]) && --n == 0)
            {
                return go;
            }
        }
        throw new ArgumentException("no active object " + path);
    }

    public static string Path(GameObject go)
    {
        Transform p = go.transform.parent;
        return p == null ? go.name : Path(p.gameObject) + "/" + go.name;
    }

    /// <summary> Carries out one typed command and returns what it prints. </summary>
    public static string Do(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return string.Empty;
        }
        switch (w[0])
        {
            case "click":
                UICamera.Click(Find(w[1]));
                break;
            case "press":
                UICamera.Press(Find(w[1]), true);
                break;
            case "release":
                UICamera.Press(Find(w[1]), false);
                break;
            case "type":
                Find(w[1]).GetComponent<UIInput>().value = w.Length > 2 ? w[2] : string.Empty;
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                break;
            case "wait":
                Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
                return string.Empty;
            case "drag":
                Drag(Find(w[1]), w[2].Split(' '));
                break;
            case "swipe":
                Swipe(Find(w[1]), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "touch":
                Find(w[1]).SendMessage("OnTriggerEnter", w.Length > 2 ? Find(w[2]).GetComponent<Collider>() : null, SendMessageOptions.DontRequireReceiver);
                break;
            case "screen":
                return Screen();
            case "quit":
                Application.Quit();
                return string.Empty;
            default:
                return "unknown command: " + w[0] + "\n";
        }
        Wait(0.5f);
        return string.Empty;
    }

    /// <summary> The mouse goes down on the object at the offset x y from its centre and comes up a frame later. </summary>
    static void Drag(GameObject go, string[] xy)
    {
        Collider c = go.GetComponent<Collider>();
        c.hitTest = ray => true;
        Input.mousePosition = go.transform.position + new Vector3(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture), 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(1f / 30);
        Input.SetKey(KeyCode.Mouse0, false);
        Engine.Frame(1f / 30);
        c.hitTest = null;
    }

    /// <summary> A finger goes down on the object, moves dx across the screen over a frame and lifts: a press, no click. </summary>
    static void Swipe(GameObject go, float dx)
    {
        UICamera.Press(go, true);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(1f / 30);
        Input.mousePosition += new Vector3(dx, 0, 0);
        Engine.Frame(1f / 30);
        Input.SetKey(KeyCode.Mouse0, false);
        UICamera.Press(go, false);
    }

    /// <summary> The top menu, the top dialog and the text of every active label; then what the scripts threw. </summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Exception e in Engine.Exceptions)
        {
            sb.Append("exception: ").Append(e.GetType().Name).Append(": ").Append(e.Message).Append(e.StackTrace?.Split('\n')[0]).Append('\n');
        }
        Engine.Exceptions.Clear();
        sb.Append("menu: ").Append(MenuRootController.instance != null ? MenuRootController.instance.currentType().ToString() : "-").Append('\n');
        sb.Append("dialog: ").Append(DialogRootController.instance != null ? DialogRootController.instance.CurrentType().ToString() : "-").Append('\n');
        sb.Append("buttons:");
        foreach (GameObject go in Engine.AllObjects())
        {
            if (go.activeInHierarchy && go.GetComponent<UIButton>() != null)
            {
                sb.Append(' ').Append(go.name);
            }
        }
        sb.Append('\n');
        foreach (GameObject go in Engine.AllObjects())
        {
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null && go.activeInHierarchy)
            {
                sb.Append(go.name).Append(": ").Append(toggle.value ? "on" : "off").Append('\n');
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && go.activeInHierarchy && !string.IsNullOrEmpty(label.text))
            {
                Transform p = go.transform.parent;
                sb.Append(p != null ? p.name + "/" : string.Empty).Append(go.name).Append(": ").Append(label.text).Append('\n');
            }
        }
        return sb.ToString();
    }
}
