using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a new scene from the example, its own PlayerPrefs file, a fixed seed and a log.
static class Play
{
    static StringWriter log;

    public static Game New(params string[] prefs)
    {
        string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(path, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", path);
        UnityEngine.Random.InitState(1);
        Advertisement.showResult = ShowResult.Finished;
        UnityPurchasing.storePays = false;
        Console.SetOut(log = new StringWriter());
        return Game.Load();
    }

    public static string Log { get { return log.ToString(); } }

    public static int Count(string text)
    {
        // Splitting on the text gives one more piece than it has matches, so "a x a" split on "a"
        // gives three pieces and a count of 2.
        return Log.Split(text).Length - 1;
    }

    public static void Until(Func<bool> done, float seconds = 30)
    {
        for (int frames = 0; !done(); frames++)
        {
            // The check runs before each step, so a condition already true passes with no frame
            // stepped, and a run of frames past the given game time fails.
            Assert.True(frames * Engine.frameTime < seconds, "not within " + seconds + " s");
            Engine.Step();
        }
    }

    public static void Cast(Game game, float angle)
    {
        game.bar.transform.rotation = Quaternion.Euler(0, 0, angle);
        game.taps["cast"]();
    }

    public static string MinutesAgo(double minutes)
    {
        // ToBinary keeps the local-time kind, and the value goes into the prefs file as the
        // OfflineTime line.
        return "OfflineTime=" + DateTime.Now.AddMinutes(-minutes).ToBinary();
    }
}
