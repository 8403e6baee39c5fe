/*
 * Drives a scene from text commands. Main sends Engine reports to the console, registers the scene
 * builders, loads args[0] or "Game", and then reads lines until input ends. Each non-blank line is
 * echoed with "> " and split into words for run. Any exception is printed as "error:" and the loop
 * goes on. click uses reflection to find a live component and its button, then invokes the named
 * method.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the host's part. It loads the scene named by its argument, then reads
/// commands from standard input until it ends, and prints what a player would see or hear change.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.Report = Console.WriteLine;
        Scenes.register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Game");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Errors thrown inside a reflected call arrive wrapped in
                // TargetInvocationException, so the inner message is shown instead.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    static void run(string[] words)
    {
        // words[0] always exists because blank lines are skipped and empty entries are removed. A
        // missing second word throws IndexOutOfRangeException, which Main reports.
        switch (words[0])
        {
            case "wait":
                // InvariantCulture makes "0.5" parse the same on any machine locale.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                click(words[1], words.Length > 2 ? words[2] : null);
                // One frame runs after a click or key so its effects show before the next command.
                Engine.Frame();
                break;
            case "key":
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Frame();
                break;
            case "load":
                SceneManager.LoadScene(words[1]);
                break;
            case "show":
                Console.Write(Engine.Describe());
                break;
            default:
                Console.WriteLine("commands: wait S, click [Name/]Type.method [arg], key Escape, load Scene, show");
                break;
        }
    }

    // Calls a public method of the scene's live component of that type, as its button would;
    // "Name/Type.method" picks the live object of that name. A disabled button wired to that
    // method calls nothing.
    public static void click(string typeAndMethod, string arg)
    {
        string[] parts = typeAndMethod.Split('.');
        string[] named = parts[0].Split('/');
        // The last name segment must be a type's full name in the assembly that holds Config.
        Type type = typeof(Config).Assembly.GetType(named[named.Length - 1]);
        if (type == null) throw new Exception("no type " + parts[0]);
        // Without a name, any object of the type is used. With "Name/Type", the first active
        // object of that name that has the component is used.
        object target = named.Length == 1
            ? typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null)
            : Engine.Live().Where(g => g.name == named[0] && g.activeInHierarchy)
                .Select(g => typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(g, null))
                .FirstOrDefault(c => c != null);
        if (target == null) throw new Exception("no live " + parts[0]);
        // The button is found by its onClick delegate: same target object and the same method
        // name. A method with no such button is called directly.
        Button button = Engine.Live().Select(g => g.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.onClick != null && b.onClick.Target == target && b.onClick.Method.Name == parts[1]);
        if (button != null && !button.interactable)
        {
            Console.WriteLine("button " + button.name + " is disabled");
            return;
        }
        // This picks the first public instance method of that name with at most one parameter.
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .First(m => m.Name == parts[1] && m.GetParameters().Length <= 1);
        object[] values = new object[method.GetParameters().Length];
        if (values.Length == 1)
        {
            Type argType = method.GetParameters()[0].ParameterType;
            // A missing arg uses the declared default, and int parameters are parsed. Any other
            // parameter type gets the string as is.
            values[0] = arg == null ? method.GetParameters()[0].DefaultValue : argType == typeof(int) ? int.Parse(arg) : (object)arg;
        }
        method.Invoke(target, values);
    }
}
