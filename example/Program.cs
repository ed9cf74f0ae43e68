// The host's part: a Unity scene and player loop.
using System;
using System.Linq;
using UnityEngine;

// Both scenes are built from the same script name, each with its own DontDestroyOnLoadHelper on
// the player. The count shows how many players (index 2) do not compare equal to null after every
// Awake has run.
var scenes = new[] { Scene(args[0]), Scene(args[0]) };
Console.WriteLine("players alive: " + scenes.Count(scene => scene[2] != null));
// Holds the first scene with a live player, indexed 0 head, 1 body, 2 player, 3 root.
var objects = scenes.First(scene => scene[2] != null);
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ');
    // The first word of each input line is the head's local yaw in degrees, and the rest are the
    // buttons held. For example, "90 lookback" holds lookback for one 0.25 s frame.
    objects[0].transform.localRotation = Quaternion.Euler(0, float.Parse(words[0]), 0);
    PlayerLoop.Frame(0.25f, words[1..]);
    Console.WriteLine($"head {Yaw(0)} body {Yaw(1)} player {Yaw(2)} root {Yaw(3)}");
}

string Yaw(int index) => objects[index].transform.eulerAngles.y.ToString("0.##");

// The centre eye (head) under the rig (root) under the player, which carries the script.
static GameObject[] Scene(string script)
{
    GameObject head = new(), body = new(), player = new(), root = new();
    player.AddComponent<DontDestroyOnLoadHelper>();
    root.transform.parent = player.transform;
    head.transform.parent = root.transform;
    var rig = root.AddComponent<OVRCameraRig>();
    rig.centerEyeAnchor = head.transform;
    var component = player.AddComponent(Type.GetType(script));
    // Public fields named camera, body, player, root or rig get this scene's objects. Any other
    // field is written back with its own value, so it keeps what its initializer or Awake gave it.
    foreach (var field in component.GetType().GetFields())
        field.SetValue(component, field.Name switch
        {
            "camera" => head.transform, "body" => body.transform, "player" => player.transform, "root" => root.transform, "rig" => rig,
            _ => field.GetValue(component)
        });
    return new[] { head, body, player, root };
}
