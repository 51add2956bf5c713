// The start: loads the game's scenes, then reads commands from standard input and prints what
// changed on screen after each one; "look [PATH]" prints what is on screen there.
//   dotnet run --project examples/Scene -- [--sdk AD|IAP] [--channel NAME] [--init]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

SDKType sdk = SDKType.AD;
string channel = GameScene.DefaultChannel;
bool init = false;
// --sdk and --channel take the following word as their value, and unknown words are skipped; the
// SDK name is parsed case-insensitively, so "iap" works.
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--sdk")
        sdk = Enum.Parse<SDKType>(args[++i], true);
    else if (args[i] == "--channel")
        channel = args[++i];
    else if (args[i] == "--init")
        init = true;
}

string prefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameScene", "PlayerPrefs.json");
Console.WriteLine($"Loading the scene ({sdk}, channel {channel}{(init ? ", wiping the save" : "")}); saves in {prefsFile}");
GameScene.Load(sdk, channel, init, prefsFile);
// Prints every event logged during loading, counting from the first one.
PrintEvents(0);
Console.WriteLine("Commands: OBJECT METHOD [ARGS] | wait SECONDS | key KEYCODE | look [PATH] | quit");

string line;
// The loop ends on "quit", at the end of input, or once the engine reports that the game has quit.
while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    if (words[0] == "quit")
        break;
    // Both the screen and the event count are captured before the command, so only the lines this
    // command changed and the events it added are printed.
    Dictionary<string, string> before = Snapshot();
    int eventsBefore = EngineHost.Events.Count;
    try
    {
        // Any other input of two or more words is taken as OBJECT METHOD ARGS; "IapManager
        // BuyNoADS", for example, calls that method with no arguments and then runs one frame.
        if (words[0] == "wait" && words.Length == 2)
            EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "key" && words.Length == 2)
            EngineHost.PressKey(Enum.Parse<KeyCode>(words[1], true));
        else if (words[0] == "look" && words.Length <= 2)
            Look(before, words.Length == 2 ? words[1] : null);
        else if (words.Length >= 2)
        {
            Click(words[0], words[1], words.Skip(2).ToArray());
            EngineHost.Frame();
        }
        else
            Console.WriteLine("? OBJECT METHOD [ARGS] | wait SECONDS | key KEYCODE | look [PATH] | quit");
    }
    catch (Exception e)
    {
        // Reflection wraps an exception thrown inside the called method in
        // TargetInvocationException, so the inner message is shown; the loop then goes on and
        // still prints what changed.
        Console.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e).Message);
    }
    PrintChanges(before, Snapshot());
    PrintEvents(eventsBefore);
}

// Calls the public method of that name on the object or one of its components, as a button does.
static void Click(string objectName, string methodName, string[] values)
{
    // If several objects share the name, the first one in Objects is used.
    GameObject target = EngineHost.Objects.FirstOrDefault(o => o.name == objectName)
        ?? throw new ArgumentException("no object " + objectName);
    // The GameObject itself is searched before its components, and the first owner with a match
    // wins.
    foreach (object owner in target.GetComponents<Component>().Cast<object>().Prepend(target))
    {
        // Methods are matched only by name and number of parameters, so when there are overloads
        // the first one with that count is called.
        MethodInfo method = owner.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == values.Length);
        if (method is null)
            continue;
        ParameterInfo[] parameters = method.GetParameters();
        // Enum arguments are parsed by name, ignoring case; all others go through
        // Convert.ChangeType with the invariant culture, so "2.5" becomes the float 2.5.
        object[] arguments = values.Select((value, i) => parameters[i].ParameterType.IsEnum
            ? Enum.Parse(parameters[i].ParameterType, value, true)
            : Convert.ChangeType(value, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(owner, arguments);
        return;
    }
    throw new ArgumentException($"no method {methodName} with {values.Length} argument(s) on {objectName}");
}

// What is on screen: each object shown or hidden, and the texts and sprites of the shown ones.
static Dictionary<string, string> Snapshot()
{
    var screen = new Dictionary<string, string>();
    foreach (GameObject go in EngineHost.Objects)
    {
        string path = PathOf(go.transform);
        // A path that is already taken gets a prime added, so a second "Store/Text" is stored as
        // "Store/Text'"; which object gets the prime depends on the order of Objects.
        while (screen.ContainsKey(path))
            path += "'";
        // A hidden object contributes only its state; text and sprite entries are recorded only
        // for objects active in the hierarchy.
        screen[path] = go.activeInHierarchy ? "shown" : "hidden";
        if (!go.activeInHierarchy)
            continue;
        if (go.GetComponent<Text>() is Text text)
            screen[path + " text"] = '"' + text.text + '"';
        // An Image's sprite takes precedence, and a SpriteRenderer's is used only when there is no
        // Image or it has no sprite.
        Sprite sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite)
            screen[path + " sprite"] = sprite.name;
    }
    return screen;
}

// A root object is its own name; any other object is its parent's path, then "/", then its name.
static string PathOf(Transform t) => t.parent is null ? t.name : PathOf(t.parent) + "/" + t.name;

static void PrintChanges(Dictionary<string, string> before, Dictionary<string, string> after)
{
    foreach (var (key, value) in after)
    {
        before.TryGetValue(key, out string old);
        // For "Store/Text text" the parent key is "Store", so a text line is judged against its
        // object's parent.
        string parent = key.Contains('/') ? key[..key.LastIndexOf('/')] : null;
        bool parentChanged = parent is not null && before.GetValueOrDefault(parent) != after.GetValueOrDefault(parent);
        // Lines that did not change are skipped, and so are the shown or hidden lines of objects
        // whose parent changed state, so opening a panel prints one line and not one for each
        // child.
        if (old == value || parentChanged && value is "shown" or "hidden")
            continue;
        Console.WriteLine(Line(key, value));
    }
    // A key that vanished is reported only if it was shown before.
    foreach (string key in before.Keys.Where(k => !after.ContainsKey(k) && before[k] == "shown"))
        Console.WriteLine("gone " + key);
}

// Everything on screen at the object at that path and under it; without a path, the whole screen.
static void Look(Dictionary<string, string> screen, string path)
{
    // Matches the path itself, everything under it ("path/"), and its own text and sprite entries
    // ("path "), sorted ordinally.
    var lines = screen.Where(e => path is null || e.Key == path || e.Key.StartsWith(path + "/") || e.Key.StartsWith(path + " "))
        .OrderBy(e => e.Key, StringComparer.Ordinal);
    // An unknown path throws, and the command loop prints that as "! no object PATH".
    if (!lines.Any())
        throw new ArgumentException("no object " + path);
    foreach (var (key, value) in lines)
        Console.WriteLine(Line(key, value));
}

// Shown or hidden entries print as "shown Store"; text and sprite entries print as "KEY: VALUE".
static string Line(string key, string value) => value is "shown" or "hidden" ? $"{value} {key}" : $"{key}: {value}";

static void PrintEvents(int from)
{
    foreach (string e in EngineHost.Events.Skip(from))
        Console.WriteLine("> " + e);
}
