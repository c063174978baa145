// The engine's part for the game's scripts: loads the scene's inspector values (lines of
// Component.field=value), puts each script on a GameObject of its own, runs Awake and Start, then
// takes one click a line from standard input: Component.Method [argument].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var txtInfo = new Text();
var scene = new Dictionary<string, List<(string, object)>>
{
    ["Ads"] = new List<(string, object)>(),
    ["ElriDexHelper"] = new List<(string, object)>(),
    ["TestAds"] = new List<(string, object)> { ("txtInfo", txtInfo) },
};
foreach (var line in File.ReadAllLines(args[0]))
{
    int dot = line.IndexOf('.'), equals = line.IndexOf('=');
    if (dot > 0 && equals > dot)
        scene[line[..dot]].Add((line[(dot + 1)..equals], line[(equals + 1)..]));
}

var components = new Dictionary<string, MonoBehaviour>();
foreach (var (name, fields) in scene)
    components[name] = Engine.Load(typeof(Ads).Assembly.GetType(name), fields.ToArray());
string shown = Settle(null);

string click;
while ((click = Console.ReadLine()) != null)
{
    var words = click.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    var target = words[0].Split('.');
    if (target.Length != 2 || !components.TryGetValue(target[0], out var component))
    {
        Console.WriteLine("Unknown component: " + words[0]);
        continue;
    }
    var method = component.GetType().GetMethod(target[1]);
    if (method == null)
    {
        Console.WriteLine("Unknown method: " + words[0]);
        continue;
    }
    // As a button's OnClick: at most one argument, optional parameters take their defaults.
    var arguments = method.GetParameters().Select((parameter, i) => i == 0 && words.Length > 1
        ? (parameter.ParameterType.IsEnum ? Enum.Parse(parameter.ParameterType, words[1]) : Convert.ChangeType(words[1], parameter.ParameterType))
        : parameter.DefaultValue);
    method.Invoke(component, arguments.ToArray());
    shown = Settle(shown);
}

// Runs frames until no Start, Invoke or coroutine is pending (a minute of engine time at most),
// then prints txtInfo when it has changed.
string Settle(string before)
{
    for (int frame = 0; Engine.Busy && frame < 60 / Engine.FrameTime; frame++)
        Engine.Frame();
    if (txtInfo.text != before)
        Console.WriteLine("txtInfo: " + txtInfo.text);
    return txtInfo.text;
}
