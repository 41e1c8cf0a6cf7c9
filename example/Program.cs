using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using StandIn;
using UnityEngine;

/// <summary>
/// The start: the engine's part. Makes the first scene's objects as the scene holds them, makes each scene
/// the game loads through its builder, delivers the taps that come as lines on standard input, runs the
/// loop for a while, then quits. Without GAME_SERVER_URL it starts the game-server stand-in here.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
        GameServer server = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
        {
            server = new GameServer();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
        }
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.In.ReadLine()) != null;)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        FirstScene.RegisterScenes();
        UnityEngine.SceneManagement.SceneManager.LoadScene("loadingFirst");
        float end = Time.unscaledTime + seconds, resume = 0f;
        while (Time.unscaledTime < end)
        {
            if (Time.unscaledTime >= resume && lines.TryTake(out string line, Console.IsInputRedirected ? Timeout.Infinite : 0))
            {
                resume = Time.unscaledTime + Do(line);
            }
            else
            {
                Engine.Run(0f);
            }
        }
        Application.Quit();
        server?.Stop();
    }

    /// <summary>
    /// Delivers one line as the touch screen would: <c>&lt;object&gt;.&lt;handler&gt; [value]</c> calls that
    /// public handler on a component of the active object of that name (<c>name#n</c>: the n-th of several), as a
    /// Button's On Click entry does (a parameter left without a value gets its default);
    /// <c>tap &lt;x&gt; &lt;y&gt;</c> presses and releases the mouse at that screen point; <c>drag &lt;x1&gt; &lt;y1&gt;
    /// &lt;x2&gt; &lt;y2&gt;</c> presses at the first, moves to the second and releases; <c>wait &lt;seconds&gt;</c>
    /// gives the seconds to run before the next line, which it returns.
    /// </summary>
    public static float Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return 0f;
        }
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float wait))
        {
            return wait;
        }
        float[] points = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float p) ? p : float.NaN).ToArray();
        if (words.Length == 3 && words[0] == "tap" && !points.Any(float.IsNaN))
        {
            Press(points[0], points[1], points[0], points[1]);
            return 0f;
        }
        if (words.Length == 5 && words[0] == "drag" && !points.Any(float.IsNaN))
        {
            Press(points[0], points[1], points[2], points[3]);
            return 0f;
        }
        int dot = line.IndexOf('.');
        string[] call = dot > 0 ? line.Substring(dot + 1).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries) : new string[0];
        GameObject target = dot > 0 ? Find(line.Substring(0, dot).Trim()) : null;
        var handlers = target == null || call.Length == 0 ? Enumerable.Empty<(Component, MethodInfo)>()
            : target.GetComponents<Component>().SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == call[0] && m.GetParameters().Length == 1 || m.Name == call[0] && call.Length == 1 && m.GetParameters().Length == 0)
                .Select(m => (c, m))).OrderBy(h => h.m.GetParameters().Length);
        foreach ((Component component, MethodInfo handler) in handlers)
        {
            try
            {
                Type type = handler.GetParameters().Length > 0 ? handler.GetParameters()[0].ParameterType : null;
                object[] value = type == null ? new object[0]
                    : new[] { call.Length == 1 ? (type.IsValueType ? Activator.CreateInstance(type) : null)
                        : type.IsEnum ? Enum.Parse(type, call[1]) : Convert.ChangeType(call[1], type, CultureInfo.InvariantCulture) };
                handler.Invoke(component, value);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                continue;
            }
            return 0f;
        }
        Console.WriteLine("Skipped: " + line);
        return 0f;
    }

    /// <summary>
    /// Presses the mouse at the first screen point, moves the held press to the second over a few frames,
    /// then releases it, as a finger does; a tap when the two points are one.
    /// </summary>
    private static void Press(float x1, float y1, float x2, float y2)
    {
        const int Frames = 10;
        Input.mousePosition = new Vector3(x1, y1, 0f);
        Input.SetMouseButton(0, true);
        Engine.Run(0f);
        for (int i = 1; i <= Frames && (x1 != x2 || y1 != y2); i++)
        {
            Input.mousePosition = new Vector3(Mathf.Lerp(x1, x2, i / (float)Frames), Mathf.Lerp(y1, y2, i / (float)Frames), 0f);
            Engine.Run(0f);
        }
        Input.SetMouseButton(0, false);
        Engine.Run(0f);
    }

    /// <summary>
    /// The active object of that name; <c>name#n</c> the n-th of those that share it (from 1), in the order
    /// the scene holds them.
    /// </summary>
    private static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#');
        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out int n))
        {
            return GameObject.Find(name);
        }
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .Where(g => g.name == name.Substring(0, hash)).ElementAtOrDefault(n - 1);
    }
}

/// <summary>
/// The scene the player starts in: the event manager, the services that live across scenes, and the loading
/// screen; and the builders of the scenes the game loads by name.
/// </summary>
public static class FirstScene
{
    public static void Build()
    {
        Make<EventManager>();
        Services();
        GameObject transition = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ui/loading"));
        Make<LoadingMenu>(menu => menu.SceneTranstion = transition);
    }

    /// <summary>
    /// Makes each scene through its builder when the game loads it, as Unity's scene files do.
    /// </summary>
    public static void RegisterScenes()
    {
        Engine.RegisterScene("loadingFirst", Build);
        Engine.RegisterScene("menu", () => MenuScene.Build());
        Engine.RegisterScene("map", () => MapScene.Build());
        Engine.RegisterScene("game", () => BattleScene.Build());
        Engine.RegisterScene("PVPMode", () => PVPScene.Build());
    }

    /// <summary>
    /// The services that live across scenes (DataManager, InappController, AdsController): the first scene
    /// holds them; a later scene's builder makes them only when a test builds it without the boot.
    /// </summary>
    public static void Services()
    {
        if (DataManager.Instance == null)
        {
            Make<DataManager>();
            Make<InappController>();
            Make<AdsController>();
        }
    }

    /// <summary>
    /// Adds a component to a new object as a scene holds it: fields set, art left blank, then awake.
    /// </summary>
    public static T Make<T>(Action<T> setup = null) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        Assets.FillPlaceholders(component);
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }
}
