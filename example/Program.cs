// The host's part: loads the menu, then runs the frames and feeds typed commands to the engine's stand-in.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var quit = false;
// Application.Quit raises this event, and the flag stops the read loop before the next command is
// read.
Application.quitting += () => quit = true;
Scenes.Register();
SceneManager.LoadScene(0);
// LoadScene only records the request, and this frame carries it out, so the menu exists before the
// first command arrives.
Engine.Frame();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var command = words.ElementAtOrDefault(0);
    var name = words.ElementAtOrDefault(1);
    // Enum.IsDefined rejects a numeric name that TryParse accepts. The third word must be down or
    // up; otherwise the line falls through to the unknown-command reply.
    if (command == "key" && Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key) && words.ElementAtOrDefault(2) is "down" or "up")
    {
        Engine.Key(key, words[2] == "down");
    }
    else if (command == "mouse" && Engine.Find(name) is GameObject pointed)
    {
        // Key, mouse and click lines only record input. Nothing reacts until a wait runs frames,
        // and the first of those frames consumes a click.
        Engine.pointed = pointed;
    }
    else if (command == "mouse")
    {
        Console.WriteLine("no object named " + name);
    }
    else if (command == "click")
    {
        Engine.clicked = true;
    }
    else if (command == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
    {
        // Seconds are turned into whole frames of 0.02 s each, so "wait 0.5" runs 25 frames.
        Engine.Wait(seconds);
    }
    else if (command == "look")
    {
        foreach (var o in Engine.objects.Where(o => o.activeSelf))
        {
            var text = o.GetComponent<TextMeshProUGUI>();
            var bar = o.GetComponent<Image>();
            var sprite = o.GetComponent<SpriteRenderer>();
            var renderer = o.GetComponent<Renderer>();
            Console.WriteLine(o.name + " " + o.transform.position + (text != null ? " text \"" + text.text + "\"" : "") + (bar != null ? " fill " + bar.fillAmount : "")
                + (sprite != null ? " alpha " + sprite.color.a : "") + (renderer != null ? " color " + renderer.material.color : ""));
        }
    }
    else if (command != null)
    {
        // An empty line has no first word, so the command is null and the line is skipped
        // silently.
        Console.WriteLine("unknown command: " + line);
    }
}
