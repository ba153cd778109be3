// The console host: it does the engine's part of loading scenes, running frames and taking the
// player's typed input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "Splash");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Command(line));
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(1));
                return "";
            case "press":
                return Press(words[1], words.Skip(2).ToArray());
            case "tap":
                Engine.Tap(Number(1), Number(2));
                Engine.Frame();
                return "";
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                return "";
            case "show":
                return Show();
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    /// <summary>What a UI button does: calls the public method of the first active object's script
    /// that has it, with the arguments fitted to its parameters, then runs one frame.</summary>
    static string Press(string method, string[] args)
    {
        foreach (var g in Engine.Objects)
            foreach (var b in g.GetComponents<MonoBehaviour>())
            {
                var m = b.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length
                    && x.DeclaringType.Assembly != typeof(MonoBehaviour).Assembly);
                if (m == null) continue;
                var parameters = m.GetParameters();
                m.Invoke(b, args.Select((a, i) => Convert.ChangeType(a, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray());
                Engine.Frame();
                return "";
            }
        return "nothing active has " + method + "\n";
    }

    static string Rounded(float f) => (MathF.Round(f, 3) + 0f).ToString(CultureInfo.InvariantCulture);

    /// <summary>The scene's name, then each active object, indented under its parent, with its
    /// world position and turn and what its text, image, sound and collider show.</summary>
    public static string Show()
    {
        var s = new StringBuilder("scene " + Engine.Scene + "\n");
        var camera = Camera.main;
        foreach (var g in Engine.Objects)
        {
            for (var p = g.transform.parent; p != null; p = p.parent) s.Append("  ");
            s.Append(g.name).Append(' ').Append(g.transform.position);
            if (g.transform.rotation != Quaternion.identity) s.Append(" turned ").Append(g.transform.eulerAngles);
            var text = g.GetComponent<Text>();
            if (text != null) s.Append(" \"").Append(text.text).Append('"');
            var image = g.GetComponent<Image>();
            if (image != null) s.Append(" fill=").Append(image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
            if (image?.sprite != null) s.Append(" sprite=").Append(image.sprite.name);
            var sound = g.GetComponent<AudioSource>();
            if (sound != null && sound.isPlaying) s.Append(" playing volume=").Append(sound.volume.ToString(CultureInfo.InvariantCulture));
            if (g.GetComponent<Collider>() != null && camera != null)
            {
                var point = camera.WorldToScreenPoint(g.transform.position);
                s.Append(" at ").Append(Rounded(point.x)).Append(' ').Append(Rounded(point.y));
            }
            s.Append('\n');
        }
        return s.ToString();
    }
}
