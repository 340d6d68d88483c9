// Console host: loads the game scene and plays it from commands typed one a line on standard
// input: wait S, down, up, click NAME, background, foreground. After each command it prints the
// visible texts as "name: text".
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    static void Main() {
        CannonHeroScene.Load();
        // A single frame runs before the first print, so the first screen shown is the one after
        // that frame.
        EngineHost.Frame();
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            if (line.Length == 0) continue;
            // The command is echoed so the output reads as a transcript, with each block of texts
            // following the command that produced it.
            Console.WriteLine("> " + line);
            Do(line);
            PrintScreen();
        }
    }

    /// <summary>Carries out one command line.</summary>
    public static void Do(string line) {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        // For "click Play Button" the command is "click" and the arg is "Play Button". A line with
        // no space gets an empty arg, so a bare "wait" prints its usage.
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command) {
            case "wait":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale
                // is.
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) EngineHost.Run(seconds);
                else Console.WriteLine("wait needs seconds");
                break;
            case "down":
            case "up":
                // activeInHierarchy is false when the touch area or any of its parents is
                // inactive, so touches are refused then.
                if (!CH.Game.touchArea.activeInHierarchy) Console.WriteLine("the touch area is not active");
                else if (command == "down") CH.Game.OnTouchDown();
                else CH.Game.OnTouchUp();
                break;
            case "click":
                Button button = UnityEngine.Object.FindObjectsOfType<Button>()
                    .FirstOrDefault(b => b.enabled && b.interactable && b.name.Trim() == arg);
                if (button == null) Console.WriteLine("no button named " + arg + " is visible");
                else button.onClick.Invoke();
                break;
            case "background":
                EngineHost.Broadcast("OnApplicationPause", true);
                break;
            case "foreground":
                EngineHost.Broadcast("OnApplicationPause", false);
                break;
            default:
                Console.WriteLine("commands: wait S, down, up, click NAME, background, foreground");
                break;
        }
    }

    /// <summary>Each active, visible, non-empty Text as "name: text" on one line.</summary>
    public static void PrintScreen() {
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) {
            // Texts built with alpha 0, such as PlusTagText and the info texts, are skipped until
            // something makes them visible.
            if (!t.enabled || t.color.a <= 0 || string.IsNullOrEmpty(t.text)) continue;
            StringBuilder text = new StringBuilder();
            foreach (char c in t.text) {
                // Newlines become spaces and other control characters are dropped, so each Text
                // prints on one line.
                if (c == '\n') text.Append(' ');
                else if (!char.IsControl(c)) text.Append(c);
            }
            Console.WriteLine(t.name + ": " + text.ToString().Trim());
        }
    }
}
