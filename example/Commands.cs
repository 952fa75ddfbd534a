/*
 * Reads one typed line as a command word and its space-separated arguments, drives Player with it,
 * and then runs one frame even when the command failed or was unknown. Send looks up a public
 * method by name on the named object's MonoBehaviours, calls the first match with its arguments
 * converted, and prints any return value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's typed commands; a frame runs after each.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        // An empty line splits into one empty word, so it falls to the default case and prints the
        // usage text.
        string[] words = line.Split(' ');
        try
        {
            switch (words[0])
            {
                case "click":
                    Player.Click(words[1]);
                    break;
                case "key":
                    Player.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "type":
                    // Splitting into at most three parts keeps the text's own spaces, so "type
                    // NameInput Ann Lee" sets "Ann Lee". A line with only a name sets an empty
                    // string.
                    Player.Type(words[1], line.Split(' ', 3).ElementAtOrDefault(2) ?? "");
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse as half a second whatever the
                    // machine's locale.
                    Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "send":
                    Send(words[1], words[2], words.Skip(3).ToArray());
                    break;
                case "show":
                    Console.Write(Player.Show());
                    break;
                default:
                    Console.WriteLine("Commands: click NAME | key Escape | type NAME TEXT | wait SECONDS | send NAME METHOD ARGS... | show");
                    break;
            }
        }
        catch (Exception e)
        {
            // Invoke wraps a called method's exception in another exception, so the inner message
            // is printed when there is one. A missing argument prints the index error's message.
            Console.WriteLine((e.InnerException ?? e).Message);
        }
        // Game time advances one step after every command, including show and unknown words.
        Player.Frame();
    }

    /// <summary>
    /// Calls a public method of a component on the named object, as a scenario command does, with the
    /// arguments converted to its parameter types, and prints what it returns.
    /// </summary>
    static void Send(string name, string method, string[] args)
    {
        foreach (MonoBehaviour component in Player.Find(name).GetComponents<MonoBehaviour>())
        {
            // GetMethod by name alone finds only public methods and throws when the name is
            // overloaded; Run's catch prints that error.
            MethodInfo target = component.GetType().GetMethod(method);
            if (target == null)
            {
                continue;
            }
            // Argument i is converted to parameter i's type; for example, "3" becomes the int 3.
            // Words beyond the parameter count are ignored. Parameters with no word take their
            // declared default value.
            object[] values = target.GetParameters().Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
            object result = target.Invoke(component, values);
            if (target.ReturnType != typeof(void))
            {
                Console.WriteLine(result ?? "null");
            }
            // Only the first component that has the method is called, even if later components
            // have one too.
            return;
        }
        Console.WriteLine($"No {method} on {name}");
    }
}
