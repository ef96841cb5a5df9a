// Does the Unity engine's part for one panel: builds its scene, sends Start and then Update each
// frame, turns typed lines into key releases and button clicks, and prints the Texts.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

class Program
{
    // Each panel: the names of the Texts that it looks up, and how its component is added.
    static readonly Dictionary<string, (string[] Texts, Action<GameObject> Add)> panels =
        new Dictionary<string, (string[], Action<GameObject>)>
        {
            // Clock comes first, then three names a slot: i = 1 gives Button1Text, Button1Start,
            // Button1End, 28 names in all, in the order Draw prints them.
            ["UI"] = (new[] { "Clock" }.Concat(Enumerable.Range(1, 9).SelectMany(
                i => new[] { "Button" + i + "Text", "Button" + i + "Start", "Button" + i + "End" })).ToArray(),
                o => o.AddComponent<UI>()),
            ["UIlist"] = (new[] { "Clock", "List", "Time" }, o => o.AddComponent<UIlist>()),
        };

    static int Main(string[] args)
    {
        // Exactly one argument, naming a known panel, is required; anything else prints the usage
        // and exits with 1.
        if (args.Length != 1 || !panels.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- " + string.Join("|", panels.Keys));
            return 1;
        }
        (string[] names, Action<GameObject> add) = panels[args[0]];
        // Each Text gets its own GameObject named after it, created before the panel gets Start,
        // so a lookup by name already finds it.
        Text[] texts = names.Select(name => new GameObject(name).AddComponent<Text>()).ToArray();
        GameObject panel = new GameObject(args[0]);
        add(panel);

        BlockingCollection<string> lines = new BlockingCollection<string>();
        // ReadLine blocks, so a background thread feeds trimmed lines into the queue and the frame
        // loop never waits for input.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line.Trim());
            }
            // Once input ends and the queue is drained, IsCompleted turns true and the frame loop
            // stops.
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        panel.SendMessage("Start");
        Draw(names, texts);
        while (!lines.IsCompleted)
        {
            // Cleared every frame, so a key counts as released in one frame only.
            Input.keyUp = KeyCode.None;
            bool typed = lines.TryTake(out string typedLine);
            // "Keypad3" becomes a release of Keypad3; any other line, such as "ButtonPress1" or an
            // unparsable "Keypad10", is sent as a method name.
            if (typed && typedLine.StartsWith("Keypad") && Enum.TryParse(typedLine, out KeyCode key))
            {
                Input.keyUp = key;
            }
            else if (typed)
            {
                panel.SendMessage(typedLine);
            }
            // Update follows the input so it sees this frame's key.
            panel.SendMessage("Update");
            if (typed)
            {
                // Texts are reprinted only on frames with a typed line, so time-driven changes
                // show after the next line.
                Draw(names, texts);
            }
            Thread.Sleep(20);
        }
        return 0;
    }

    static void Draw(string[] names, Text[] texts)
    {
        for (int i = 0; i < names.Length; i++)
        {
            // texts[i] belongs to names[i] because both were built in the same order.
            Console.WriteLine(names[i] + ": " + texts[i].text);
        }
    }
}
