using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;

/// <summary>
/// The host's part, which Unity and the phone do in the real game: it starts the game on the Title
/// scene and turns commands into frames, taps and the back key.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30f;

    public static void Start(string prefsFile)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Boot(prefsFile, "Title");
        Frame();
    }

    /// <summary>
    /// The player leaves the game: it is paused, and Unity writes PlayerPrefs as the game ends.
    /// </summary>
    public static void Leave()
    {
        Engine.Pause(true);
        PlayerPrefs.Save();
    }

    public static void Frame()
    {
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one command line; false once the run is over.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string[] args = words.Skip(1).ToArray();
        float[] numbers = args.Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        switch (words[0])
        {
            case "click" when args.Length >= 2: Click(args[0], args[1], args.Skip(2).ToArray()); break;
            case "touch" when args.Length == 2: Touch(numbers[0], numbers[1]); break;
            case "drag" when args.Length == 4: Drag(numbers[0], numbers[1], numbers[2], numbers[3]); break;
            case "back": Back(); break;
            case "wait" when args.Length == 1: Wait(numbers[0]); break;
            case "set" when args.Length == 3: Set(args[0], args[1], args[2]); break;
            case "screen": Console.Write(Screen()); break;
            case "quit": return false;
            default: Console.WriteLine("commands: click OBJECT METHOD [ARG...], touch X Y, drag X1 Y1 X2 Y2, back, wait SECONDS, set OBJECT FIELD VALUE, screen, quit"); break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// A tap on the button OBJECT: METHOD goes to it and up its parents, as its NGUI click event
    /// would, with UIButton.current set to its button.
    /// </summary>
    public static void Click(string objectName, string method, params string[] args)
    {
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            Console.WriteLine(objectName + " is not on the screen");
            return;
        }
        UIButton button = go.GetComponent<UIButton>();
        BoxCollider box = go.GetComponent<BoxCollider>();
        if ((button != null && !button.enabled) || (box != null && !box.enabled))
        {
            Console.WriteLine(objectName + " is disabled");
            return;
        }
        UIButton.current = button;
        try
        {
            if (!Send(go, method, args))
                Console.WriteLine("nothing on " + objectName + " answers " + method);
        }
        finally
        {
            UIButton.current = null;
        }
        Frame();
    }

    static bool Send(GameObject go, string method, string[] args)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            foreach (MonoBehaviour script in t.gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length >= args.Length
                        && mi.GetParameters().Skip(args.Length).All(p => p.IsOptional));
                if (m == null) continue;
                object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                Engine.Call(script, m, values);
                return true;
            }
        }
        return false;
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(GameObject)) return Engine.Objects().FirstOrDefault(g => g.name == text);
        if (type.IsEnum) return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The finger down at (x, y) for one frame, then up.
    /// </summary>
    public static void Touch(float x, float y)
    {
        Vector3 position = new Vector3(x, y, 0f);
        Input.SetFinger(position, true, true, false);
        Frame();
        Input.SetFinger(position, false, false, true);
        Frame();
    }

    /// <summary>
    /// The finger down at the first point, moved to the second over ten frames, then up.
    /// </summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        Vector3 from = new Vector3(x1, y1, 0f);
        Vector3 to = new Vector3(x2, y2, 0f);
        Input.SetFinger(from, true, true, false);
        Frame();
        for (int i = 1; i <= 10; i++)
        {
            Input.SetFinger(from + (to - from) * (i / 10f), false, true, false);
            Frame();
        }
        Input.SetFinger(to, false, false, true);
        Frame();
    }

    /// <summary>
    /// The phone's back key.
    /// </summary>
    public static void Back()
    {
        Input.PressKey(KeyCode.Escape);
        Frame();
    }

    public static void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / FrameTime);
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Frame();
    }

    /// <summary>
    /// Sets a field of a script on OBJECT, as the inspector does.
    /// </summary>
    public static void Set(string objectName, string field, string value)
    {
        GameObject go = Engine.Objects().FirstOrDefault(g => g.name == objectName);
        FieldInfo f = null;
        MonoBehaviour target = go?.GetComponents<MonoBehaviour>().FirstOrDefault(s => (f = s.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)) != null);
        if (target == null)
        {
            Console.WriteLine("no field " + field + " on " + objectName);
            return;
        }
        f.SetValue(f.IsStatic ? null : target, Convert(value, f.FieldType));
    }

    /// <summary>
    /// The scene's name, then what the screen shows: the map's view, each active label's text, sprite's and
    /// texture's name, the sounds that play and the touch sparkles.
    /// </summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        GameObject mapView = GameObject.Find("MovingView");
        if (mapView != null)
            text.Append("  map view at " + mapView.transform.localPosition + "\n");
        foreach (GameObject go in Engine.Objects().Where(g => g.activeInHierarchy))
        {
            foreach (UILabel label in go.GetComponents<UILabel>().Where(l => l.enabled && l.text.Length > 0))
                text.Append("  " + go.name + ": " + label.text + "\n");
            foreach (UISprite sprite in go.GetComponents<UISprite>().Where(s => s.enabled && s.spriteName.Length > 0))
                text.Append("  " + go.name + " [sprite " + sprite.spriteName + "]\n");
            foreach (UITexture texture in go.GetComponents<UITexture>().Where(t => t.enabled && t.mainTexture != null))
                text.Append("  " + go.name + " [texture " + texture.mainTexture.name + "]\n");
            foreach (AudioSource source in go.GetComponents<AudioSource>().Where(a => a.isPlaying))
                text.Append("  sound " + go.name + ": " + source.clip.name + (source.loop ? " (loop)" : "") + "\n");
            foreach (TouchEffect effect in go.GetComponents<TouchEffect>().Where(e => e.IsPlaying()))
                text.Append("  sparkle at " + effect.transform.position + "\n");
        }
        return text.ToString();
    }
}
