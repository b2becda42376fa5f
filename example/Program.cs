// Plays the engine's part: starts the game at its main menu, feeds it the input of a play script
// and prints what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example -- PLAY_SCRIPT");
            return 2;
        }
        Scenes.Start();
        foreach (var line in File.ReadAllLines(args[0]))
        {
            Run(line);
            if (Host.QuitAsked)
            {
                Console.WriteLine("The game quit.");
                break;
            }
        }
        return 0;
    }

    /// <summary>Runs one line of a play script.</summary>
    public static void Run(string raw)
    {
        var line = raw.Split('#')[0].Trim();
        if (line.Length == 0) return;
        Console.WriteLine("> " + line);
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Play(words[0], words.Skip(1).ToArray(), line.Substring(words[0].Length).Trim());
    }

    static float Seconds(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    static KeyCode Key(string word) => Enum.Parse<KeyCode>(word);

    static void Play(string command, string[] words, string rest)
    {
        switch (command)
        {
            case "type":
                Scenes.RoomField.text = "";
                foreach (char c in rest)
                {
                    Scenes.RoomField.text += c;
                    Host.Frame();
                }
                Scenes.RoomField.onEndEdit.Invoke(Scenes.RoomField.text);
                Host.Frame();
                break;
            case "click":
                if (Scenes.Buttons.TryGetValue(rest, out var click)) click();
                else Console.WriteLine("There is no button " + rest + " here.");
                Host.Frame();
                break;
            case "hold":
                var keys = words.Take(words.Length - 1).Select(Key).ToList();
                keys.ForEach(k => Host.SetKey(k, true));
                Host.Run(Seconds(words.Last()));
                keys.ForEach(k => Host.SetKey(k, false));
                break;
            case "press":
                Host.SetKey(Key(rest), true);
                Host.Frame();
                Host.SetKey(Key(rest), false);
                break;
            case "mouse":
                Host.SetAxis("Mouse X", Seconds(words[0]));
                Host.SetAxis("Mouse Y", Seconds(words[1]));
                Host.Run(Seconds(words[2]));
                Host.SetAxis("Mouse X", 0);
                Host.SetAxis("Mouse Y", 0);
                break;
            case "wait":
                Host.Run(Seconds(rest));
                break;
            case "join":
                var craft = PhotonNetwork.room == null ? null : Scenes.Join();
                Console.WriteLine(craft == null ? "No other player could join." : "Another player joined: " + craft.name + " at " + craft.transform.position);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + command);
                break;
        }
    }

    static void Show()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "=== {0}, {1:0.00} s; cursor {2}, {3}", Host.SceneName, Time.time, Cursor.lockState, Cursor.visible ? "visible" : "hidden"));
        foreach (var d in Host.Drawn)
            Console.WriteLine(d.text == null ? "  gui box " + d.rect : "  gui label \"" + d.text + "\" " + d.rect + " size " + d.fontSize);
        foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)))
            Console.WriteLine("  text " + t.gameObject.name + ": \"" + t.text + "\"" + (t.enabled ? "" : " (off)") + " size " + t.fontSize);
        var room = PhotonNetwork.room;
        if (room != null)
            Console.WriteLine("  room " + room.name + ": players " + string.Join(", ", PhotonNetwork.playerList.Select(p => p.ID))
                + (PhotonNetwork.isMasterClient ? " (master)" : "") + "; " + string.Join(", ", room.customProperties.OrderBy(p => p.Key.ToString()).Select(p => p.Key + "=" + Format(p.Value))));
        foreach (Renderer r in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)))
        {
            var own = r.GetComponent<P_Stats>();
            var m = r.sharedMaterial;
            Console.WriteLine("  " + r.gameObject.name + " at " + r.transform.position + (r.transform.localScale == Vector3.one ? "" : " scale " + r.transform.localScale)
                + (r.enabled ? " shown " : " hidden ") + m.color + string.Concat(m.Floats.Select(p => " " + p.Key + "=" + Format(p.Value)))
                + string.Concat(m.Vectors.Select(p => " " + p.Key + "=" + p.Value))
                + (own != null && r.GetComponent<PhotonView>().isMine ? " (own) fuel " + Format(own.Fuel) + ", velocity " + r.GetComponent<Rigidbody>().velocity : ""));
        }
        if (Shader.Keywords.Count > 0) Console.WriteLine("  shader keywords: " + string.Join(", ", Shader.Keywords));
        if (Host.Sounds.Count > 0) Console.WriteLine("  sounds: " + string.Join(", ", Host.Sounds));
        Host.Sounds.Clear();
    }

    static string Format(object value) => value is float f ? f.ToString("0.00", CultureInfo.InvariantCulture) : value.ToString();
}
