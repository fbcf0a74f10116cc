// The start: does the engine host's part on the stand-in engine. Loads Splash, then reads commands from
// stdin, one a line, and prints the screen as text after each. See README.md for the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// Numbers are typed and printed with a dot; the UI culture still gives the device's language.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
bool quit = false;
Application.quitting += () => quit = true;
Host.RegisterScenes();
Engine.Start("Splash");
Print();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    string scene = SceneManager.GetActiveScene().name;
    bool done;
    try { done = Run(words); }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { done = false; }
    // A new scene is shown once its scripts have started, one frame on.
    if (done && scene != SceneManager.GetActiveScene().name) Engine.Frame();
    if (done) Print();
    else Console.WriteLine("unknown command, skipped: " + line);
}

static bool Run(string[] words)
{
    switch (words[0])
    {
        case "wait": Engine.Run(float.Parse(words[1])); return true;
        case "tap": Host.Tap(); return true;
        case "hold": Host.Hold(float.Parse(words[1])); return true;
        case "escape": Host.Escape(); return true;
        case "press": return Host.Press(words[1]);
        case "click": Engine.Click(float.Parse(words[1]), float.Parse(words[2])); Engine.Frame(); return true;
        default: return false;
    }
}

static void Print()
{
    Console.WriteLine("== " + SceneManager.GetActiveScene().name);
    foreach (var text in Object.FindObjectsOfType<Text>())
        Console.WriteLine($"text {text.gameObject.tag}: \"{text.text}\" alpha {Engine.Alpha(text):0.00}");
    foreach (var image in Object.FindObjectsOfType<Image>())
        Console.WriteLine($"image {image.sprite?.name} alpha {Engine.Alpha(image):0.00} at {image.transform.position}");
    foreach (var label in Engine.labels)
        Console.WriteLine($"label \"{label.text}\" at {label.rect.x:0}, {label.rect.y:0}");
    foreach (var player in Object.FindObjectsOfType<Player>())
        Console.WriteLine($"player {player.GetComponent<SpriteRenderer>().sprite.name} at {player.transform.position}");
    var tags = Object.FindObjectsOfType<Transform>().GroupBy(t => t.gameObject.tag).Where(g => g.Key != "Untagged");
    Console.WriteLine("tags: " + string.Join(", ", tags.Select(g => g.Key + " " + g.Count())));
    Console.WriteLine("music: " + (Object.FindObjectsOfType<AudioSource>().Any(a => a.isPlaying) ? "playing" : "off"));
}
