// The host's part: starts the game, then reads commands from standard input, one a line, until
// quit or the end of input, and saves the prefs on the way out.
//   wait SECONDS | click PATH | drag PATH DX DY | show [PATH] | quit
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

MyScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "quit") break;
    // A path may hold spaces ("Scroll View"); a drag's last two words are DX and DY.
    var arg = words.Length < 2 ? null : string.Join(" ", words.Skip(1).Take(words.Length - (words[0] == "drag" ? 3 : 1)));
    switch (words[0])
    {
        case "wait":
            Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
            break;
        case "click":
        case "drag":
            var go = Find(arg ?? "");
            if (go == null) Console.WriteLine("not found: " + arg);
            else if (words[0] == "click") Engine.Click(go);
            else Engine.Drag(go, float.Parse(words[^2], CultureInfo.InvariantCulture), float.Parse(words[^1], CultureInfo.InvariantCulture));
            break;
        case "show":
            Show(arg);
            break;
        default:
            Console.WriteLine("commands: wait SECONDS, click PATH, drag PATH DX DY, show [PATH], quit");
            break;
    }
}
PlayerPrefs.Save();

// GameObject.Find, where a part that names no child and is a whole number N stands for the N-th child.
static GameObject Find(string path)
{
    var go = GameObject.Find(path);
    int cut = path.LastIndexOf('/');
    var parent = go != null || cut < 0 ? null : Find(path[..cut]);
    if (parent == null) return go;
    var children = Engine.SceneObjects().Where(c => c.transform.parent == parent.transform).ToList();
    string part = path[(cut + 1)..];
    go = children.FirstOrDefault(c => c.name == part && c.activeInHierarchy);
    return go ?? (int.TryParse(part, out int n) && n >= 0 && n < children.Count && children[n].activeInHierarchy ? children[n] : null);
}

// Each active object that no CanvasGroup hides: its text where it has one, a world object's position.
static void Show(string path)
{
    var top = path == null ? null : Find(path);
    if (path != null && top == null) { Console.WriteLine("not found: " + path); return; }
    foreach (var go in Engine.SceneObjects())
    {
        string name = go.name;
        bool hidden = !go.activeInHierarchy, under = top == null, world = true;
        for (var p = go.transform; p != null; p = p.parent)
        {
            if (p.gameObject.TryGetComponent(out CanvasGroup cg) && cg.alpha == 0) hidden = true;
            if (p.gameObject == top) under = true;
            if (p.parent != null) name = p.parent.name + "/" + name;
            else world = p.name != "Canvas";
        }
        if (hidden || !under) continue;
        string text = go.TryGetComponent(out TMP_Text tmp) ? tmp.text : go.TryGetComponent(out Text label) ? label.text : null;
        bool off = go.TryGetComponent(out Button button) && !button.interactable;
        Console.WriteLine(name + (text != null ? ": " + text : world ? " " + go.transform.position : "") + (off ? " [disabled]" : ""));
    }
}
