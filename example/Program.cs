// The console host: plays Unity's part for the game's scripts. It registers the build list,
// fills the store's catalogue, then turns typed commands into taps, waits and trigger events,
// running one frame after each.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start must run before Execute, which finds objects in Host.objects and runs frames of Step
/// seconds through Host.Frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds in one frame: a power of two, so that a float countdown or Time.time adds it up exactly.
    /// </summary>
    public const float Step = 1f / 32f;

    /// <summary>
    /// The store console's prices, in the order of Scenes.ProductIds.
    /// </summary>
    static readonly string[] Prices =
        { "0.99 USD", "1.99 USD", "3.99 USD", "5.99 USD", "7.99 USD", "1.99 USD", "0.99 USD", "2.99 USD", "2.99 USD", "4.99 USD", "4.99 USD" };

    /// <summary>
    /// Reads commands until input ends or quit; the prefs path is the first argument, else the
    /// TRUCK_PREFS variable, which may be null.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("TRUCK_PREFS"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Execute(line)) break;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                // A non-numeric part of a comma vector, read by float.Parse, is reported here and
                // the loop goes on; other exception types leave Main.
                Console.WriteLine("Cannot run \"" + line + "\": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Loads the first scene. prefsFile, when given, keeps progress between starts.
    /// </summary>
    public static void Start(string prefsFile)
    {
        Host.Reset();
        if (prefsFile != null) PlayerPrefs.FilePath = prefsFile;
        // Skipped when the build list already holds scenes, so a second Start does not add them
        // again.
        if (Host.Scenes.Count == 0) Scenes.Register();
        // Prices and ProductIds pair by index, 11 entries each: no_ads, at index 5, costs 1.99
        // USD.
        for (int i = 0; i < Prices.Length; i++) UnityPurchasing.Catalogue[Scenes.ProductIds[i]] = Prices[i];
        SceneManager.LoadScene(0);
        // The first scene loads, hands on to the menu, and the menu starts.
        for (int i = 0; i < 3; i++) Host.Frame(Step);
    }

    /// <summary>
    /// Runs one command; false after quit.
    /// </summary>
    public static bool Execute(string line)
    {
        // Runs of spaces count as one; a blank line returns at once and runs no frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // All commands but wait, key and network take an object as their second word, and it is
        // looked up before the switch on the command word.
        bool named = words.Length > 1 && words[0] != "wait" && words[0] != "key" && words[0] != "network";
        GameObject target = named ? Find(words[1]) : null;
        if (named && !target)
        {
            Console.WriteLine("No object named " + words[1]);
            return true;
        }
        // A case whose when clause fails passes matching on to the next label, so "show" without a
        // target reaches the scene listing and a command failing every guard ends in default.
        switch (words[0])
        {
            case "show" when target:
                Console.WriteLine(target.name + (target.activeInHierarchy ? "" : " (inactive)"));
                foreach (var component in target.GetComponents()) Console.WriteLine("  " + Describe(component));
                for (int i = 0; i < target.transform.childCount; i++)
                {
                    if (target.transform.GetChild(i).gameObject.activeSelf) Print(target.transform.GetChild(i).gameObject, "  ");
                }
                break;
            case "show":
                Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
                foreach (var go in Host.objects.Where(g => g.activeInHierarchy && g.transform.parent is null)) Print(go, "");
                break;
            // Objects kept across loads sit in a scene with a negative build index; a tap on one
            // is refused and runs no frame.
            case "tap" when target && target.transform.root.gameObject.scene.buildIndex < 0:
                Console.WriteLine(words[1] + " is kept across scenes, not a button of this scene");
                return true;
            case "tap" when target && words.Length >= 3:
                Tap(target, words[2], words.Length > 3 ? words[3] : null);
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // wait 1 runs 1 / (1/32) = 32 frames; wait 0.01 rounds 0.32 to 0 and runs none. It
                // returns before the shared frame below.
                for (int frames = (int)Math.Round(seconds / Step); frames > 0; frames--) Host.Frame(Step);
                return true;
            case "network" when words.Length == 2 && (words[1] == "on" || words[1] == "off"):
                Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "enter" when target:
            case "exit" when target:
            case "hit" when target:
                Touch(words[0], target);
                break;
            // Matched case-insensitively, so "escape" gives KeyCode.Escape.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key):
                Input.keysUp.Add(key);
                break;
            case "quit":
                Application.Quit();
                return false;
            default:
                Console.WriteLine("Unknown command: " + line + " (show [OBJECT], tap OBJECT METHOD [ARG], wait SECONDS, enter|exit|hit OBJECT, key KEYCODE, network on|off, quit)");
                return true;
        }
        // Each command reaching here runs exactly one frame; printed gizmos are cleared so none is
        // printed twice.
        Host.Frame(Step);
        foreach (var drawn in Gizmos.drawn) Console.WriteLine("Gizmo: " + drawn);
        Gizmos.drawn.Clear();
        return true;
    }

    /// <summary>
    /// The named object, or the one at a path of names such as "ShopPage/CoinsText"; an active
    /// one first.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Each later name filters the direct children of the previous matches, so
        // "ShopPage/CoinsText" finds a CoinsText one level under a ShopPage, not deeper.
        var names = path.Split('/');
        var found = Host.objects.Where(g => g.name == names[0]);
        foreach (var name in names.Skip(1))
        {
            found = found.SelectMany(g => Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject))
                .Where(g => g.name == name);
        }
        // OrderBy is stable: the earliest active match wins, an inactive one only when no active
        // one exists, and null when none matches.
        return found.OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    /// <summary>
    /// The player's vehicle: the active object tagged Player.
    /// </summary>
    public static GameObject Player() => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.CompareTag("Player"));

    static void Tap(GameObject target, string method, string word)
    {
        object arg = word;
        // A word with commas becomes a Vector3, so "1,2.5,0" is passed as (1, 2.5, 0); other words
        // pass as strings.
        if (word != null && word.Contains(','))
        {
            var xyz = word.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            arg = new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        foreach (var component in target.GetComponents())
        {
            var result = Host.Call(component, method, arg, word != null);
            // NoMethod means this component lacks the method, so the next one is tried; the first
            // that has it ends the search.
            if (result == Host.NoMethod) continue;
            // Null and IEnumerator results print nothing.
            if (result != null && !(result is IEnumerator)) Console.WriteLine("-> " + Format(result));
            return;
        }
        Console.WriteLine("No method " + method + " on " + target.name);
    }

    /// <summary>
    /// The player drives into the object (enter), out of it (exit) or hits it; a trigger whose
    /// collider is off is not reached.
    /// </summary>
    static void Touch(string how, GameObject target)
    {
        var player = Player();
        if (!player)
        {
            Console.WriteLine("No player vehicle in this scene");
            return;
        }
        var collider = target.GetComponent<Collider>();
        // A disabled collider blocks enter and exit but not hit; a target with no collider still
        // gets the message.
        if (how != "hit" && collider != null && !collider.enabled)
        {
            Console.WriteLine(target.name + " is not a trigger now");
            return;
        }
        if (how == "hit")
        {
            target.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
            return;
        }
        if (how == "enter")
        {
            var offset = target.transform.position - player.transform.position;
            // A zero offset, the player already on the target, skips the turn and the division.
            // Offset (0, 0, 20) gives velocity (0, 0, 20) · 10/20 = (0, 0, 10), a speed of 10.
            if (offset.magnitude > 0)
            {
                player.transform.LookAt(target.transform);
                player.GetComponent<Rigidbody>().velocity = offset * (10f / offset.magnitude);
            }
            player.transform.position = target.transform.position;
        }
        // exit leaves the player in place; both trigger messages carry the player's collider.
        target.SendMessage(how == "enter" ? "OnTriggerEnter" : "OnTriggerExit", player.GetComponent<Collider>());
    }

    static void Print(GameObject go, string indent)
    {
        var line = indent + go.name;
        var text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        // The Image's sprite comes first; the SpriteRenderer's is used when there is no Image or
        // its sprite is null.
        var sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite != null) line += " [" + sprite.name + "]";
        if (go.GetComponent<Button>() is Button button && !button.interactable) line += " (not interactable)";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            var child = go.transform.GetChild(i).gameObject;
            // Only children switched on themselves are printed, so an inactive page and everything
            // under it are skipped.
            if (child.activeSelf) Print(child, indent + "  ");
        }
    }

    /// <summary>
    /// A component's inspector view: its public and serialized fields and its own properties.
    /// </summary>
    static string Describe(Component component)
    {
        if (component is Transform t) return "Transform: position=" + Format(t.position) + ", eulerAngles=" + Format(t.eulerAngles) + ", localScale=" + Format(t.localScale);
        var type = component.GetType();
        // DeclaredOnly keeps inherited members out, listing only the component's own class.
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // Fields as the inspector shows them: public, or private with SerializeField; properties
        // public only, without indexers, which GetValue could not read without arguments.
        var values = type.GetFields(flags)
            .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)))
            .Select(f => f.Name + "=" + Format(f.GetValue(component)))
            .Concat(type.GetProperties(flags & ~BindingFlags.NonPublic).Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => p.Name + "=" + Format(p.GetValue(component))));
        return type.Name + (component is Behaviour b && !b.enabled ? " (disabled)" : "") + ": " + string.Join(", ", values);
    }

    /// <summary>
    /// Floats keep up to three decimals with a dot, so 0.3f + 0.08f · 2 prints 0.46; collections
    /// show eight items then the total, e.g. ", ... 30 in all".
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        string s => s,
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        Vector3 v => "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")",
        ICollection list => "[" + string.Join(", ", list.Cast<object>().Take(8).Select(Format)) + (list.Count > 8 ? ", ... " + list.Count + " in all" : "") + "]",
        _ => value.ToString()
    };
}
