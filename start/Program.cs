// The start: does Unity's part for the game. It registers the scenes, loads the first one, then
// runs frames from commands typed on standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Commands are read until standard input ends; an argument names the first scene, else the
    /// title screen loads.
    /// </summary>
    public static void Main(string[] args)
    {
        // Numbers printed by Show use a dot as the decimal mark on any machine; Execute's parsing
        // passes the invariant culture itself.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "Scenes/TitleScreen");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// wait SECONDS, tap X [X ...], key NAME, call OBJECT METHOD [NUMBER], load SCENE or show.
    /// </summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless and a blank line is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Every word that reads as a number is collected, the command word too, and the guards
        // compare counts: "tap 120 980" has three words and two numbers and passes, while "tap 120
        // left" falls to the default.
        List<float> numbers = new List<float>();
        foreach (string word in words)
        {
            if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
            {
                numbers.Add(number);
            }
        }

        switch (words[0])
        {
            case "wait" when words.Length == 2 && numbers.Count == 1 && numbers[0] >= 0:
                // Seconds become whole frames: wait 0.5 divides by 1/60 to 30 frames, wait 0.01
                // rounds 0.6 up to one, and wait 0.005 runs none.
                for (int frame = 0; frame < Math.Round(numbers[0] / Engine.frameTime); frame++)
                {
                    Engine.Frame();
                }
                break;
            case "tap" when words.Length > 1 && numbers.Count == words.Length - 1:
                // Queued touches begin in the coming frame and are cleared at its end, so a tap
                // lasts one frame.
                Input.Tap(numbers.ToArray());
                Engine.Frame();
                break;
            // The key name ignores case; None is refused because GetKeyDown never reports it.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key) && key != KeyCode.None:
                Input.Press(key);
                Engine.Frame();
                break;
            case "call" when words.Length == 3 || (words.Length == 4 && numbers.Count == 1):
                Call(words[1], words[2], numbers.ConvertAll(n => (object)n).ToArray());
                break;
            case "load" when words.Length == 2:
                Engine.Load(words[1]);
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            default:
                Console.WriteLine($"cannot use '{line}': try wait SECONDS, tap X [X ...], key escape, call OBJECT METHOD [NUMBER], load SCENE or show");
                break;
        }
    }

    /// <summary>
    /// Calls a public method of the named object's scripts in one frame, as a UI button or an
    /// animation event would.
    /// </summary>
    static void Call(string objectName, string methodName, object[] arguments)
    {
        GameObject target = GameObject.Find(objectName);
        List<Action> calls = new List<Action>();
        foreach (Component component in target?.components ?? new List<Component>())
        {
            // Only scripts' public instance methods count, inherited ones included; Text,
            // Collider2D and other components are passed over.
            MethodInfo method = component is MonoBehaviour ? component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance) : null;
            ParameterInfo[] parameters = method?.GetParameters();
            // With one number the method must take a single float; with none it must take no
            // parameters.
            if (parameters != null && parameters.Length == arguments.Length && (arguments.Length == 0 || parameters[0].ParameterType == typeof(float)))
            {
                // DoNotWrapExceptions lets a script's exception reach the caller as itself, not
                // inside a TargetInvocationException.
                calls.Add(() => method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null));
            }
        }
        if (calls.Count == 0)
        {
            Console.WriteLine(target == null ? $"no active object named '{objectName}'" : $"no script on '{objectName}' has a public {methodName} taking {arguments.Length} number(s)");
            return;
        }
        // Every match runs inside one frame, after Start and before Update, where Engine.Frame
        // places beforeUpdate, as a button click would.
        Engine.Frame(() => calls.ForEach(call => call()));
    }

    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}");
        foreach (GameObject o in Engine.objects)
        {
            if (!o.activeSelf)
            {
                continue;
            }
            // The 0.## format prints up to two decimals and drops trailing zeros, so x 0 prints as
            // 0 and x -5.86 as -5.86.
            string shown = $"  {o.name} ({o.transform.position.x:0.##}, {o.transform.position.y:0.##})";
            foreach (Component component in o.components)
            {
                shown += component switch
                {
                    Camera camera => $" camera size {camera.orthographicSize:0.##}",
                    SpriteRenderer renderer => $" sprite {renderer.sprite?.name ?? "none"}",
                    Text text => $" text '{text.text}' alpha {text.color.a}",
                    AudioSource audio => $" volume {audio.volume} pitch {audio.pitch:0.##}",
                    _ => "",
                };
            }
            Console.WriteLine(shown);
        }
    }
}
