using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as play/ does: loads the scene through CannonHeroScene with its own save folder
/// and a fixed seed, then carries out the host's commands and reads what the host prints.
/// </summary>
static class Session {
    static readonly StringWriter output = new StringWriter();
    public static string Data { get; private set; }

    /// <summary>Starts the game; a null folder means a new player.</summary>
    public static string Start(string data = null, int seed = 7) {
        Data = data ?? Path.Combine(Path.GetTempPath(), "cannonhero-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("CANNONHERO_DATA", Data);
        Console.SetOut(output);
        output.GetStringBuilder().Clear();
        UnityEngine.Random.InitState(seed);
        CannonHeroScene.Load();
        EngineHost.Frame();
        Program.PrintScreen();
        return Take();
    }

    /// <summary>Carries out the commands; returns what the host printed, screen included.</summary>
    public static string Do(params string[] commands) {
        foreach (string command in commands) Program.Do(command);
        Program.PrintScreen();
        return Take();
    }

    static string Take() {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    public static GameDb Db => OG.Datastore.GameDb;

    /// <summary>From the home screen into a round, standing in IDLE before the first enemy.</summary>
    public static void Play() => Do("wait 1", "click PlayButton", "wait 1");

    /// <summary>Holds the touch for that many frames, releases, and reads the screen a second later.</summary>
    public static string Shoot(int frames) => Do("down", "wait " + (frames / 60f).ToString(System.Globalization.CultureInfo.InvariantCulture), "up", "wait 1");

    /// <summary>The save file as it stands on disk.</summary>
    public static GameDb Saved() {
        using (FileStream file = File.OpenRead(Path.Combine(Data, "GameDb.xml")))
            return (GameDb)new System.Xml.Serialization.XmlSerializer(typeof(GameDb)).Deserialize(file);
    }

    /// <summary>A new player whose save already owns and selects the hero, on the home screen.</summary>
    public static void StartWithHero(int hero, int seed = 7) {
        Start(null, seed);
        foreach (CharacterDb c in Db.charactersForCoin) c.isLocked = false;
        Db.lastCharacterIdSelected = hero;
        OG.Datastore.SaveGameDbToDisk();
        Start(Data, seed);
    }
}
