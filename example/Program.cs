// The game's start. It does Unity's part: builds the scenes, loads the splash, runs frames and
// passes on the player's commands, read from standard input one a line (see the README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Engine.Load("splash");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1]));
                break;
            case "click":
                Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                break;
            case "trigger":
                Find(words[1]).SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
                break;
            case "collide":
                Find(words[1]).SendMessage("OnCollisionEnter", new Collision(Find(words[2])));
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                break;
            case "show":
                Console.WriteLine("scene " + Engine.loadedScene);
                foreach (var g in Engine.objects.Where(g => g.transform.parent is null).ToArray()) Show(g, "  ");
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
    }
}

static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no active object named " + name);

// what a button's On Click does: a public method of the object's components or of the object itself
static void Click(GameObject target, string method, string arg)
{
    foreach (object receiver in target.GetComponents<Component>().Append<object>(target))
    {
        var m = receiver.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) continue;
        m.Invoke(receiver, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType) });
        return;
    }
    throw new Exception(target.name + " has no public method " + method);
}

// an active object and its active children, with what the player would see or hear of them
static void Show(GameObject g, string indent)
{
    if (!g.activeSelf) return;
    Console.WriteLine(indent + g.name
        + (g.transform.position.Equals(new Vector3()) ? "" : " at " + g.transform.position)
        + (g.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : "")
        + (g.GetComponent<Slider>() is Slider slider ? " value " + slider.value : "")
        + (g.GetComponent<Button>() is Button button ? " interactable " + button.interactable : "")
        + (g.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying ? " plays " + audio.clip.name + (audio.mute ? " (muted)" : "") : ""));
    for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, indent + "  ");
}
