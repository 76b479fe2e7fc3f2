// The host's part: the build list, and commands on standard input that load scenes, run frames, pass
// input in, call and set what a button or the inspector would, and show what each active object shows.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs before the first use of Program, so tests that only call Run or Find still get the
    /// build list; a scene's build index is its position in Scenes.BuildList.
    /// </summary>
    static Program() => Host.Scenes.AddRange(Scenes.BuildList);

    public static void Main()
    {
        // Scene 0 is loaded before any input is read, so the first command already acts on a
        // scene.
        Run("load 0");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A failing command, such as an unknown object name or a method that is not found, is
            // printed and the loop goes on to the next line.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string rest = string.Join(' ', w[1..]);
        // value is the last word read as a number, and number says whether it was one: in "call
        // Main Camera Son" number is false and value is 0.
        bool number = float.TryParse(w[^1], CultureInfo.InvariantCulture, out float value);
        switch (w[0])
        {
            case "load":
                // A rest that reads as an int is a build index ("load 4"); anything else is looked
                // up as a scene name.
                if (int.TryParse(rest, out int index)) SceneManager.LoadScene(index);
                else SceneManager.LoadScene(rest);
                break;
            case "wait":
                // Each Host.Frame is 0.02 s, so seconds become a rounded frame count: "wait 2.1"
                // runs 105 frames, "wait 0.04" runs two, and a missing or negative number runs
                // none.
                for (int n = (int)Math.Round(value / 0.02f); n > 0; n--) Host.Frame();
                break;
            case "key":
                // Host clears pressed keys at the end of each frame, so running one frame lets the
                // key be seen exactly once.
                Host.Press(Enum.Parse<KeyCode>(rest));
                Host.Frame();
                break;
            case "click":
                Host.Click(Find(rest));
                Host.Frame();
                break;
            case "axis":
                // The axis name is every word between the command and the value, so "axis
                // Horizontal Turret 0" sets "Horizontal Turret"; no frame is run, and the value
                // stays until it is set again.
                Host.SetAxis(string.Join(' ', w[1..^1]), value);
                break;
            case "call":
                // The object name is the words between the command and the method name, and a
                // trailing number becomes the only argument: "call Main Camera Son" names object
                // "Main Camera" and method "Son".
                var target = Script(w[1..(number ? ^2 : ^1)]);
                target.GetType().GetMethod(w[number ? ^2 : ^1])
                    .Invoke(target, BindingFlags.DoNotWrapExceptions, null, number ? new object[] { value } : null, null);
                break;
            case "set":
                // The last word is the value and the word before it is a public field name; the
                // value is converted to the field's type with invariant culture.
                var script = Script(w[1..^2]);
                var field = script.GetType().GetField(w[^2]);
                field.SetValue(script, Convert.ChangeType(w[^1], field.FieldType, CultureInfo.InvariantCulture));
                break;
            case "pref":
                PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: load SCENE, wait SECONDS, key KEYCODE, click OBJECT, axis NAME VALUE, "
                    + "call OBJECT METHOD [NUMBER], set OBJECT FIELD VALUE, pref KEY VALUE, show");
                break;
        }
    }

    /// <summary>
    /// Active objects sort first, and OrderBy is stable, so an active object wins over an inactive
    /// one of the same name; inactive objects such as a hidden "Back" are still found.
    /// </summary>
    public static GameObject Find(string name) =>
        Host.Objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// Takes the object's first MonoBehaviour; Transform, AudioSource and the UI parts are not
    /// MonoBehaviours, so on the Memory scenes' camera this is the script added there.
    /// </summary>
    static MonoBehaviour Script(string[] name) => Find(string.Join(' ', name)).GetComponent<MonoBehaviour>();

    /// <summary>Degrees about the up axis, 0 to 360.</summary>
    public static float Turn(Transform t)
    {
        // Rotating forward (0, 0, 1) and taking atan2(x, z) gives the heading from +z toward +x;
        // adding 360 before % 360 maps atan2's -180..180 into 0..360, so a forward of (-1, 0, 0)
        // gives -90 + 360 = 270.
        var forward = t.rotation * new Vector3(0, 0, 1);
        return (MathF.Atan2(forward.x, forward.z) * Mathf.Rad2Deg + 360) % 360;
    }

    static void Show()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        Console.WriteLine($"scene {scene} {Host.Scenes[scene].name}");
        // Only objects active in the hierarchy are listed, in the order they were created.
        foreach (var g in Host.Objects.Where(g => g.activeInHierarchy))
        {
            // Invariant formatting keeps a decimal point in the position, and the turn shows at
            // most one decimal.
            string s = FormattableString.Invariant($"  {g.name} at {g.transform.position} turn {Turn(g.transform):0.#}");
            if (g.GetComponent<Text>() is Text text) s += $" text \"{text.text}\"" + Hidden(text);
            if (g.GetComponent<Image>() is Image image) s += $" image {image.sprite?.name}" + Hidden(image);
            if (g.GetComponent<Toggle>() is Toggle toggle) s += " toggle " + (toggle.isOn ? "on" : "off");
            if (g.GetComponent<Slider>() is Slider slider) s += " slider " + slider.value;
            if (g.GetComponent<AudioSource>() is AudioSource audio)
                s += $" sound{Hidden(audio)} played [{string.Join(' ', audio.played.Split(' ', StringSplitOptions.RemoveEmptyEntries).Distinct())}]";
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) s += " order " + sprite.sortingOrder;
            // The as Behaviour cast gives both sides of ?? a common type, so either collider kind
            // is found.
            if ((g.GetComponent<BoxCollider>() as Behaviour ?? g.GetComponent<BoxCollider2D>()) is Behaviour collider)
                s += " collider" + (collider.enabled ? "" : " off");
            // The property pattern matches only a particle system that is present and playing.
            if (g.GetComponent<ParticleSystem>() is { isPlaying: true }) s += " playing";
            Console.WriteLine(s);
        }
    }

    static string Hidden(Behaviour b) => b.enabled ? "" : " (off)";
}
