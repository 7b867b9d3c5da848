// The start: does Unity's part and no more. It builds the game's scenes (Scenes.cs), opens
// Splash, then runs frames and takes typed commands, one a line, until its input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of game time per frame that a wait command runs, so "wait 1" rounds 1 / 0.02 to 50
    /// frames.
    /// </summary>
    const float Step = 0.02f;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // When commands come from a file, each one is echoed so the output reads as a
            // transcript of input and results.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (FormatException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>A clean engine with the game's scenes, Splash open.</summary>
    public static void Start()
    {
        // The builders must be in Engine.Scenes before Load looks up "Splash"; Reset comes
        // between, so the scene opens with empty prefs and normal time and volume.
        Scenes.Register();
        Engine.Reset();
        Engine.Load("Splash");
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                // The seconds are turned into whole frames, so "wait 1.96" runs 98 frames, and a
                // value under half a step runs none.
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Step); i > 0; i--) Engine.Frame(Step);
                break;
            case "click":
                // Each word after the method name is parsed as an int and boxed for reflection;
                // "click M 3" passes the single argument 3, and "click M" passes an empty array.
                Click(arg, words.Skip(2).Select(int.Parse).Cast<object>().ToArray());
                break;
            case "hit":
            case "enter":
            case "exit":
                Touch(words[0], arg);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: wait S, click METHOD [N], hit TAG, enter TAG, exit TAG, show");
                break;
        }
        // A scene asked for by a click or a message loads here, before the next command, rather
        // than waiting for the next frame.
        Engine.Flush();
    }

    /// <summary>As a UI button: the public method of the first active script that has it.</summary>
    static void Click(string method, object[] args)
    {
        // DeclaredOnly limits matches to methods the script's own class declares, so inherited
        // public members such as Invoke or print never answer a click.
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        // Objects are scanned in creation order with inactive ones skipped, so when two scripts
        // declare the same method, the earlier object's script wins.
        var script = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(m => m.GetType().GetMethod(method, flags) != null);
        if (script == null)
        {
            Console.WriteLine("no active script has " + method);
            return;
        }
        try
        {
            script.GetType().GetMethod(method, flags).Invoke(script, args);
        }
        catch (TargetInvocationException e)
        {
            // The script's own exception is unwrapped and printed, and the command loop carries
            // on.
            Console.WriteLine($"exception in {script.GetType().Name}.{method}: {e.InnerException}");
        }
    }

    /// <summary>The car (tagged Player) runs into, or drives into or out of, the object tagged TAG.</summary>
    static void Touch(string how, string tag)
    {
        // FindWithTag only searches active objects, so an inactive car or target gives the "no
        // active" message.
        var car = GameObject.FindWithTag("Player");
        var other = GameObject.FindWithTag(tag);
        if (car == null || other == null)
        {
            Console.WriteLine("no active car or object tagged " + tag);
            return;
        }
        // A hit passes a Collision that carries the other object, while the trigger messages pass
        // the other object's Collider component.
        if (how == "hit") Engine.Send(car, "OnCollisionEnter", new Collision(other));
        else Engine.Send(car, how == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>());
    }

    static void Show()
    {
        Console.WriteLine($"scene {Engine.Scene}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
        foreach (var pref in Engine.Prefs) Console.WriteLine($"pref {pref.Key} = {pref.Value}");
        foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var t = g.transform;
            var line = $"{g.name} at {t.position}, y {t.eulerAngles.y:0.#}, x scale {t.localScale.x:0.##}";
            if (g.GetComponent<Text>() is Text text) line += $", text \"{text.text}\"";
            if (g.GetComponent<Image>() is Image image) line += $", fill {image.fillAmount:0.##}";
            if (g.GetComponent<MeshRenderer>() is MeshRenderer renderer) line += $", colour {renderer.material.color}";
            // Lists by type name each Behaviour on the object that is switched off, such as a
            // Camera that starts disabled.
            var off = g.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToList();
            if (off.Count > 0) line += ", disabled " + string.Join(" ", off);
            Console.WriteLine(line);
        }
    }
}
