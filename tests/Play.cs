/*
 * Gives every test class a freshly reset game and short helpers to drive it and read it. xUnit
 * builds a new instance for each test, so the constructor resets the shared static state before
 * every test: the preferences file, the time scale, the host flags, the held keys and the random
 * seed. Because all tests share that state, the assembly attribute turns off parallel runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh game with no saved preferences and drives it as a player would.</summary>
public abstract class Play
{
    protected Play()
    {
        // Preferences go to one fixed file in the temp folder, which is emptied at once, so no
        // test sees another test's saves.
        PlayerPrefs.File = Path.Combine(Path.GetTempPath(), "gaze-shooter-tests.txt");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Host.Quitting = false;
        Host.Platform = RuntimePlatform.LinuxPlayer;
        Host.HeldKeys.Clear();
        // A fixed seed gives the same random textures, spawns and payouts on every run, which the
        // exact expectations depend on.
        Random.InitState(11);
    }

    protected static void Start(string scene, params (string key, float value)[] prefs)
    {
        // Keys that start with PLY are saved as floats, so ("PLYFOOD", 3.5f) keeps 3.5. Every
        // other key is cast to an int, so ("LV", 2) stores 2, and a fractional value would be cut
        // off.
        foreach (var (key, value) in prefs)
            if (key.StartsWith("PLY")) PlayerPrefs.SetFloat(key, value); else PlayerPrefs.SetInt(key, (int)value);
        // Preferences are written before the scene loads, so its scripts read the seeded values.
        Game.Start(scene);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Game.Do(line);
    }

    /// <summary>
    /// An object counts as shown only if GameObject.Find returns it, which stands for active here.
    /// </summary>
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// First throws if no Text has that name, so a missing label fails the test instead of reading
    /// as empty.
    /// </summary>
    protected static string Text(string name) => Object.FindObjectsOfType<Text>().First(t => t.name == name).text;
    protected static float Fill(string name) => Object.FindObjectsOfType<Image>().First(i => i.name == name).fillAmount;
    /// <summary>
    /// Counts transforms by exact name, so spawned copies are matched as "name(Clone)".
    /// </summary>
    protected static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    protected static int Int(string key) => PlayerPrefs.GetInt(key);
    protected static float Float(string key) => PlayerPrefs.GetFloat(key);
}
