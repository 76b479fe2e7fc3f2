/*
 * Base of the test classes: each test's constructor captures console output, clears saved settings
 * and zeroes both turret axes, and the helpers look objects up through Program.Find. Parallel runs
 * are off because Host, PlayerPrefs and the console are shared statics.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through its commands, from fresh saved settings.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new();

    protected Play()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        // The axis names are two words long, so the value must be the last word.
        Do("axis Horizontal Turret 0", "axis Vertical Turret 0");
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    protected static GameObject Get(string name) => Program.Find(name);
    protected static T Of<T>(string name) where T : class => Get(name).GetComponent<T>();
    protected static string Text(string name) => Of<Text>(name).text;
    protected static bool Shown(string name) => Get(name).activeInHierarchy;
    protected static float Turn(string name) => Program.Turn(Get(name).transform);
    protected static int Scene => SceneManager.GetActiveScene().buildIndex;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
