/*
 * Runs the game without the Unity player, driven by text commands. Boot resets Engine and sets the
 * screen size. It hooks BuildLevelScene to every scene load and edits the loaded prefab assets
 * before anything is spawned. It then creates the camera, canvas, debug object and bootstrap, and
 * runs one frame. Run handles one command per call by simulating input or reachability, finding
 * live components by type name through reflection, sending physics and mouse messages, pressing
 * debug pages or printing the hierarchy. Most commands end with Engine.Frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Core.Debugging.Live;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part: builds the boot scene and every level scene from Resources placeholders,
/// gives the placeholders the state their prefabs would have, runs frames and carries out typed
/// commands.
/// </summary>
public static class GameHost
{
    /// <summary>A new launch on a screen of the given size; PlayerPrefs are read again.</summary>
    public static void Boot(bool mini = false, int width = 1125, int height = 2436)
    {
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        // The handler ignores the scene and mode, so each load of any scene adds a fresh cup,
        // player, star, hint line and obstacle.
        SceneManager.sceneLoaded += (scene, mode) => BuildLevelScene();
        // Must come before the first Spawn: the edits change the Resources assets themselves, and
        // Instantiate copies them into each clone.
        PreparePrefabs();

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        new GameObject("Canvas").AddComponent<Canvas>();
        Spawn("SpillzDropDebug");
        // The mini flag only picks which bootstrap prefab is spawned.
        Spawn(mini ? "MiniBootstrap" : "SpillzDropBootstrap");
        Engine.Frame();
    }

    /// <summary>What the prefabs hold beyond blank placeholders: hidden panels, sleeping player, pause button.</summary>
    static void PreparePrefabs()
    {
        GameObject gameplay = Prefab("Screens/GameplayScreen");
        // Child searches direct children only and returns null when no name matches, so a renamed
        // child makes SetActive throw NullReferenceException.
        Child(gameplay, "m_levelComplete").SetActive(false);
        Child(gameplay, "m_endflow").SetActive(false);
        GameObject player = Prefab("PlayerObject");
        player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Child(player, "m_awake").SetActive(false);
        Child(Prefab("Star"), "m_heartObject").SetActive(false);
        ((RectTransform)Child(Prefab("ObjectCreation"), "m_pauseButton").transform).rect = new Rect(0, Screen.height - 200, 200, 200);
    }

    static void BuildLevelScene()
    {
        Spawn("Level");
        // The cup sits below the player at (-2, 5) and the star at (2, 5).
        Spawn("TargetCup").transform.position = new Vector3(0, -6);
        Spawn("ObjectCreation");
        GameObject hint = Spawn("HintLine");
        // Adds exactly two LineRenderer children, Segment1 and Segment2, under the hint line.
        for (int i = 1; i <= 2; i++)
        {
            GameObject segment = new GameObject("Segment" + i);
            segment.AddComponent<LineRenderer>();
            segment.transform.SetParent(hint.transform);
        }
        GameObject obstacle = new GameObject("Obstacle");
        obstacle.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        GameObject player = Spawn("PlayerObject");
        // The tag is set on the clone only, after Spawn, so the prefab asset keeps its own tag.
        player.tag = "Player";
        player.transform.position = new Vector3(-2, 5);
        Spawn("Star").transform.position = new Vector3(2, 5);
    }

    static GameObject Prefab(string path) { return (GameObject)Resources.Load(path); }

    static GameObject Spawn(string name)
    {
        GameObject go = Object.Instantiate(Prefab(name));
        // Renames the clone to the exact resource path it came from, so its name matches what was
        // passed in.
        go.name = name;
        return go;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        // Returns the first direct child whose name matches exactly, in transform order.
        foreach (Transform t in parent.transform)
        {
            if (t.gameObject.name == name) return t.gameObject;
        }
        return null;
    }

    #region Commands

    /// <summary>Carries out one command, then runs at least one frame.</summary>
    public static void Run(string line)
    {
        // RemoveEmptyEntries lets repeated spaces pass: "collide  A   B" gives three words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The remaining words are rejoined with single spaces, so "debug Level  12" passes "Level
        // 12".
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "wait":
                // Returns without the closing frame. Missing or malformed arguments throw, and the
                // frame is skipped.
                Engine.RunFor(double.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "show":
                // Runs a frame first, so the printed tree includes changes from the last command.
                Engine.Frame();
                foreach (GameObject root in Engine.Roots) Show(root, 0);
                return;
            case "call":
                // Passes at most one argument, the fourth word. Any further words are dropped.
                Call(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "down":
            case "move":
            case "up":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                // "down" presses the button and "up" releases it. "move" only moves the pointer.
                if (words[0] != "move") Input.SetMouseButton(words[0] == "down");
                break;
            case "ball":
                GameObject ball = new GameObject("Ball") { tag = "Ball" };
                // TargetCup is found by component type, not by object name. "in" enters the
                // trigger and any other word exits it. The temporary tagged ball is destroyed
                // right after.
                Find("TargetCup").gameObject.SendMessage(words[1] == "in" ? "OnTriggerEnter2D" : "OnTriggerExit2D", ball.AddComponent<Collider2D>());
                Object.Destroy(ball);
                break;
            case "click":
                Find(words[1]).gameObject.SendMessage("OnMouseDown");
                break;
            case "collide":
                GameObject a = Find(words[1]).gameObject, b = Find(words[2]).gameObject;
                // A velocity applies only when both x and y are given; otherwise both sides get
                // zero. For "collide A B 1 2", A receives (1, 2) and B receives (-1, -2).
                Vector2 velocity = words.Length > 4 ? new Vector2(Number(words[3]), Number(words[4])) : Vector2.zero;
                a.SendMessage("OnCollisionEnter2D", new Collision2D(b, velocity));
                b.SendMessage("OnCollisionEnter2D", new Collision2D(a, -velocity));
                break;
            case "pause":
            case "resume":
                // Sends to every live MonoBehaviour, with true for pause and false for resume.
                foreach (MonoBehaviour behaviour in Object.FindObjectsOfType(typeof(MonoBehaviour)))
                    Engine.Call(behaviour, "OnApplicationPause", words[0] == "pause");
                break;
            case "online":
            case "offline":
                Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            case "debug":
                Debug(rest);
                break;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
        Engine.Frame();
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static Type TypeNamed(string name)
    {
        // Matches the simple Name across all public types and ignores namespaces. When two types
        // share a name, the first one found wins. Dynamic assemblies are skipped because
        // GetExportedTypes throws on them.
        return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
            .FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no type " + name);
    }

    /// <summary>The Nth live object of a type, from "TYPE" or "TYPE#N".</summary>
    public static Component Find(string spec)
    {
        // "Star#1" gives the second live Star, and "Star" gives the first.
        string[] parts = spec.Split('#');
        Object[] found = Object.FindObjectsOfType(TypeNamed(parts[0]));
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        if (index >= found.Length) throw new ArgumentException($"no live {spec}");
        return (Component)found[index];
    }

    static void Call(string spec, string methodName, string arg)
    {
        Type type = TypeNamed(spec.Split('#')[0]);
        // Picks the first method with that name whose parameter count is 1 when an argument is
        // given and 0 when not. Static and non-public methods count too.
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1)) ?? throw new ArgumentException($"no method {type.Name}.{methodName}");
        // A static method needs no live instance, so it can be called before any object of its
        // type exists.
        object target = method.IsStatic ? null : Find(spec);
        Type parameter = arg == null ? null : method.GetParameters()[0].ParameterType;
        // Enum arguments are parsed by member name. Everything else goes through
        // Convert.ChangeType with the invariant culture, so "2.5" becomes 2.5f for a float
        // parameter.
        object[] args = arg == null ? null : new[] { parameter.IsEnum ? Enum.Parse(parameter, arg) : Convert.ChangeType(arg, parameter, CultureInfo.InvariantCulture) };
        // DoNotWrapExceptions makes the method's own exception reach the caller instead of a
        // TargetInvocationException.
        object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        // Prints only when the method returns a value. Void methods stay silent.
        if (method.ReturnType != typeof(void)) Console.WriteLine($"{type.Name}.{methodName} = {result}");
    }

    static void Debug(string text)
    {
        int cut = text.LastIndexOf(' ');
        foreach (EllavioDebugPage page in Object.FindObjectsOfType(typeof(EllavioDebugPage)))
        {
            // First tries the whole text as a button label. It then splits at the last space into
            // field label and value, so "Level 12" enters "12" into the "Level" field. The first
            // page that accepts it wins.
            if (page.Use(text, null) || (cut > 0 && page.Use(text.Substring(0, cut), text.Substring(cut + 1)))) return;
        }
        throw new ArgumentException("no debug button or field " + text);
    }

    static void Show(GameObject go, int depth)
    {
        // Indents two spaces per depth level.
        var line = new List<string> { new string(' ', depth * 2) + go.name };
        // Uses activeSelf, so children of an inactive parent are not marked unless they are
        // themselves inactive.
        if (!go.activeSelf) line.Add("(inactive)");
        if (go.GetComponent<Text>() is Text text) line.Add($"\"{text.text}\"");
        if (go.GetComponent<TextMeshPro>() is TextMeshPro tmp) line.Add($"\"{tmp.text}\"");
        if (go.GetComponent<LineRenderer>() is LineRenderer renderer) line.Add($"[line {renderer.positionCount} points]");
        if (go.GetComponent<PolygonCollider2D>() is PolygonCollider2D collider) line.Add($"[collider {collider.points.Length} points]");
        Console.WriteLine(string.Join(" ", line));
        // Recurses depth-first, printing each object before its children.
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }

    #endregion Commands
}
