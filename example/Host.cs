using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: registers MainScene and the bootstrap resource, loads the scene, steps frames
/// and turns commands into touches and button presses.
/// </summary>
public class Host
{
    /// <summary>Half the UI canvas's width: a text further to the side is off the screen.</summary>
    private const float CanvasHalfWidth = 375f;

    public static readonly string DefaultPrefsPath =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "rocket-launch", "PlayerPrefs.txt");

    private readonly Dictionary<string, (GameObject button, Action press)> _buttons = new Dictionary<string, (GameObject, Action)>();
    internal GameObject EventSystem;

    /// <summary>Starts the game as the device would: PlayerPrefs from the file (none: in memory), MainScene loaded.</summary>
    public Host(string prefsPath)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefsPath;
        var bootstrap = new GameObject("bootstrap");
        bootstrap.AddComponent<CheckEllavioSDK>();
        Engine.RegisterResource("Prefabs/Source/bootstrap", Engine.MakeAsset(bootstrap));
        Engine.RegisterScene("MainScene", () =>
        {
            _buttons.Clear();
            MainScene.Build(this);
        });
        Engine.LoadScene("MainScene");
    }

    internal void AddButton(string name, GameObject button, Action press) => _buttons[name] = (button, press);

    public IEnumerable<string> Buttons => _buttons.Keys.OrderBy(k => k, StringComparer.Ordinal);

    public void Frames(float seconds, bool touch)
    {
        Input.SetTouch(touch);
        for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds * 60)); i < n; i++) Engine.Step();
        Input.SetTouch(false);
    }

    public void Tap() => Frames(1f / 60f, true);
    public void Hold(float seconds) => Frames(seconds, true);
    public void Wait(float seconds) => Frames(seconds, false);

    /// <summary>Presses a button for one frame; says why when it can't be pressed.</summary>
    public string Click(string name)
    {
        if (!_buttons.TryGetValue(name, out var b)) return "no button named " + name;
        if (EventSystem == null || !EventSystem.activeInHierarchy) return "click ignored: input is off";
        if (!b.button.activeInHierarchy) return name + " is not on the screen";
        for (var t = b.button.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.interactable) return name + " is not interactable";
        b.button.GetComponent<PlaySoundWindow>()?.PlaySoundOn();
        b.press();
        Engine.Step();
        return null;
    }

    /// <summary>The screen: each visible Text (its object's name: its text) and each Slider.</summary>
    public List<string> Show()
    {
        var lines = new List<string>();
        foreach (var root in Engine.Roots())
            foreach (var go in root.GetComponentsInChildren<Transform>().Select(t => t.gameObject))
            {
                if (!Visible(go)) continue;
                if (go.GetComponent<Text>() is Text text && text.text != "") lines.Add(go.name + ": " + text.text);
                if (go.GetComponent<Slider>() is Slider slider) lines.Add(go.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
        return lines;
    }

    private static bool Visible(GameObject go)
    {
        for (var t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && g.alpha <= 0.01f) return false;
        Vector3 p = go.transform.position;
        if (go.transform.root.name == "Canvas") return Mathf.Abs(p.x) <= CanvasHalfWidth;
        var camera = Camera.main;
        Vector3 c = camera.transform.position;
        return Mathf.Abs(p.y - c.y) <= camera.orthographicSize && Mathf.Abs(p.x - c.x) <= camera.orthographicSize * camera.aspect;
    }

    /// <summary>The game goes to the background (true) or comes back (false).</summary>
    public void Pause(bool pause) => Engine.SendAll("OnApplicationPause", pause);

    public void Quit()
    {
        Engine.SendAll("OnApplicationQuit");
        PlayerPrefs.Save();
    }

    /// <summary>Reads commands, one a line, until quit or the end of the input.</summary>
    public void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            float seconds = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 1f;
            switch (words[0])
            {
                case "show": Show().ForEach(output.WriteLine); break;
                case "tap": Tap(); break;
                case "hold": Hold(seconds); break;
                case "wait": Wait(seconds); break;
                case "click":
                    string said = words.Length > 1 ? Click(string.Join(" ", words.Skip(1))) : "click what? (buttons lists them)";
                    if (said != null) output.WriteLine(said);
                    break;
                case "buttons": output.WriteLine(string.Join(", ", Buttons)); break;
                case "online": Engine.Online = true; break;
                case "offline": Engine.Online = false; break;
                case "pause": Pause(true); break;
                case "resume": Pause(false); break;
                case "quit": Quit(); return;
                default: output.WriteLine("commands: show, tap, hold S, wait S, click NAME [N], buttons, online, offline, pause, resume, quit"); break;
            }
        }
        Quit();
    }
}
