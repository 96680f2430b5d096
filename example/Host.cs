// Example host: plays the engine's part for the scripts in src/. It builds the scene as the inspector
// would, calls Awake and Start, then at each physics step FixedUpdate and moves the body by its velocity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class Host
{
    public readonly GameObject character = new GameObject();
    public readonly MonoBehaviour script;

    // script: oneWayPoint or oneWayPoint1; player: x,y,z; rest: NAME=VALUE settings and x,y,z waypoints.
    public Host(string script, string player, params string[] rest)
    {
        new GameObject { tag = "Player" }.transform.position = Parse(player);
        character.AddComponent(typeof(Rigidbody));
        character.AddComponent(typeof(Animation));
        Type type = typeof(oneWayPoint).Assembly.GetType(script, true);
        this.script = (MonoBehaviour)character.AddComponent(type);
        var waypoints = new List<Transform> { null };  // slot 0 is Awake's
        foreach (string arg in rest)
        {
            string[] pair = arg.Split('=');
            if (pair.Length == 2)
            {
                FieldInfo field = type.GetField(pair[0]);
                field.SetValue(this.script, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
            }
            else
            {
                waypoints.Add(new GameObject().transform);
                waypoints[^1].position = Parse(arg);
            }
        }
        type.GetField("Waypoint").SetValue(this.script, waypoints.ToArray());
        Call("Awake");
        Call("Start");
    }

    // One physics step of 0.02 s.
    public void Step()
    {
        Call("FixedUpdate");
        character.transform.position += script.rigidbody.velocity * 0.02f;
    }

    void Call(string method)
    {
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
    }

    static Vector3 Parse(string xyz)
    {
        float[] v = Array.ConvertAll(xyz.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
        return new Vector3(v[0], v[1], v[2]);
    }

    // SCRIPT PLAYER STEPS [NAME=VALUE]... [WAYPOINT]...
    public static void Main(string[] args)
    {
        var host = new Host(args[0], args[1], args[3..]);
        for (int i = 1; i <= int.Parse(args[2]); i++)
        {
            host.Step();
            Transform t = host.character.transform;
            Console.WriteLine($"{i} {t.position} {t.forward} {host.script.animation.playing}");
        }
    }
}
