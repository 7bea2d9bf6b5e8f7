using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does Unity's part for the console: builds the scenes, runs the frames and turns the user's
/// commands and the sensor's shots into what NGUI and the plugin would send. Each command runs one
/// frame and returns what it shows.
/// </summary>
public class Host
{
    public const float FrameTime = 0.05f;

    readonly StringBuilder events = new StringBuilder();
    bool levelLoaded;

    public Host()
    {
        EngineHost.Reset();
        EngineHost.LevelLoader = name =>
        {
            events.AppendLine("load level: " + name);
            Scenes.Build(name);
            levelLoaded = true;
        };
        Scenes.Build(Scenes.MainMenu);
        Frame();
    }

    public bool Quit { get { return EngineHost.QuitRequested; } }

    static CultureInfo Inv { get { return CultureInfo.InvariantCulture; } }

    static float Number(string s) { return float.Parse(s, Inv); }

    /// <summary>Runs one command line and the frame after it.</summary>
    public string Execute(string line)
    {
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string result;
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
        switch (words[0])
        {
            case "press": result = Press(rest); Frame(); break;
            case "hold": result = Hold(rest.Substring(0, rest.LastIndexOf(' ')), Number(words[words.Length - 1])); break;
            case "type": result = Type(words[1], rest.Substring(words[1].Length).Trim()); Frame(); break;
            case "click": EngineHost.Click(Number(words[1]), Number(words[2])); Frame(); result = ""; break;
            case "wait": Wait(Number(words[1])); result = ""; break;
            case "shot": result = Shot(words.Skip(1).Select(Number).ToArray()); Frame(); break;
            case "sensor": result = Sensor(words[1], rest.Substring(words[1].Length).Trim()); Frame(); break;
            case "show": Frame(); result = Show(rest); break;
            case "screen": Frame(); result = Screen(); break;
            case "table": Frame(); result = Table(); break;
            case "lines": Frame(); result = Lines(); break;
            default: result = "unknown command: " + words[0]; break;
        }
        if (Quit)
            events.AppendLine("application quit");
        string output = events + result;
        events.Clear();
        return output.TrimEnd();
    }

    /// <summary>One frame; after a level load also the new scene's first frame, where its Starts run.</summary>
    public void Frame()
    {
        EngineHost.RunFrame(FrameTime);
        while (levelLoaded)
        {
            levelLoaded = false;
            EngineHost.RunFrame(FrameTime);
        }
    }

    public void Wait(float seconds)
    {
        for (float t = 0f; t < seconds - 0.001f; t += FrameTime)
            Frame();
    }

    /// <summary>An object of the scene by name, active or not.</summary>
    public static GameObject FindAny(string name)
    {
        return EngineHost.SceneObjects(false).FirstOrDefault(go => go.name == name);
    }

    static string Clickable(GameObject go, string name)
    {
        if (go == null)
            return "not active: " + name;
        BoxCollider collider = go.GetComponent<BoxCollider>();
        return collider != null && !collider.enabled ? "disabled: " + name : null;
    }

    /// <summary>Clicks a button as NGUI does: press, release, click.</summary>
    public string Press(string name)
    {
        GameObject go = GameObject.Find(name);
        string refused = Clickable(go, name);
        if (refused != null)
            return refused;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        return "";
    }

    /// <summary>Presses, runs the given time of frames, then releases (the table's long press).</summary>
    public string Hold(string name, float seconds)
    {
        GameObject go = GameObject.Find(name);
        string refused = Clickable(go, name);
        if (refused != null)
            return refused;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Wait(seconds);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        Frame();
        return "";
    }

    public string Type(string name, string text)
    {
        GameObject go = FindAny(name);
        if (go == null || go.GetComponent<UILabel>() == null)
            return "no label: " + name;
        go.GetComponent<UILabel>().text = text;
        return "";
    }

    /// <summary>
    /// The sensor reports a shot: speed, launch, side, back spin, side spin, carry, peak, offline and
    /// the ball position. Total spin and spin axis follow from the two spins.
    /// </summary>
    public string Shot(float[] v)
    {
        if (v.Length < 8)
            return "shot SPEED LAUNCH SIDE BACKSPIN SIDESPIN CARRY PEAK OFFLINE [BALLPOS]";
        float totalSpin = (float)Math.Sqrt(v[3] * v[3] + v[4] * v[4]);
        float spinAxis = (float)(Math.Atan2(v[4], v[3]) * 180.0 / Math.PI);
        int ballPos = v.Length > 8 ? (int)v[8] : 0;
        bool taken = VelvaniaPlugin.Instance.TakeShot(v[0], v[1], v[2], ballPos, v[3], v[4], totalSpin, spinAxis, v[5], v[6], v[7]);
        return taken ? "" : "not connected: the sensor takes no shot";
    }

    /// <summary>Sets a field of the sensor, or with "event" reports a RIPEEventType.</summary>
    public string Sensor(string field, string value)
    {
        VelvaniaPlugin plugin = VelvaniaPlugin.Instance;
        if (plugin == null)
            return "no sensor in this scene";
        if (field == "event")
        {
            string name = value.StartsWith("dalvirel_EVT_CB_") ? value : "dalvirel_EVT_CB_" + value;
            VelvaniaPlugin.RIPEEventType evt;
            if (!Enum.TryParse(name, out evt))
                return "unknown event: " + value;
            plugin.Raise(evt);
            return "";
        }
        FieldInfo f = typeof(VelvaniaPlugin).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
        if (f == null)
            return "unknown sensor field: " + field;
        f.SetValue(plugin, Convert.ChangeType(value, f.FieldType, Inv));
        return "";
    }

    public string Show(string name)
    {
        GameObject go = FindAny(name);
        if (go == null)
            return "no object: " + name;
        string state = (go.activeInHierarchy ? "active" : "hidden") + " y=" + go.transform.localPosition.y.ToString("0", Inv);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
            return name + ": \"" + label.text + "\" " + state;
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
            return name + ": sprite=" + sprite.spriteName + " alpha=" + sprite.alpha.ToString("0.0#", Inv)
                + " fill=" + sprite.fillAmount.ToString("0.0#", Inv) + " " + state;
        UISlider slider = go.GetComponent<UISlider>();
        if (slider != null)
            return name + ": value=" + slider.sliderValue.ToString("0.0#", Inv) + " " + state;
        return name + ": " + state;
    }

    /// <summary>
    /// Every active label with its text, and every active button, in scene order; windows moved off
    /// the screen (3000 down) are left out.
    /// </summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in EngineHost.SceneObjects(true))
        {
            bool offScreen = false;
            for (Transform t = go.transform; t != null; t = t.parent)
                offScreen |= t.localPosition.y <= -2000f;
            if (offScreen)
                continue;
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
                sb.AppendLine(go.name + ": " + label.text);
            else if (go.GetComponent<UIButtonMessage>() != null)
                sb.AppendLine("[" + go.name + "]");
        }
        return sb.ToString();
    }

    /// <summary>The shot table's rows in the order UITable lays them out, a row's labels by " | ".</summary>
    public string Table()
    {
        GameObject table = GameObject.Find("Table");
        if (table == null)
            return "no table";
        return string.Join(Environment.NewLine, table.GetComponent<UITable>().Rows()
            .Select(row => row.name + ": " + string.Join(" | ", row.gameObject.GetComponentsInChildren<UILabel>().Select(l => l.text))));
    }

    public static List<VectorLine> LiveLines()
    {
        return Vector.lines.Where(l => l.vectorObject).ToList();
    }

    public string Lines()
    {
        return string.Join(Environment.NewLine, LiveLines().Select(l => l.name + ": " + string.Join(" ",
            l.points2.Select(p => "(" + p.x.ToString("0.0", Inv) + "," + p.y.ToString("0.0", Inv) + ")"))));
    }
}
