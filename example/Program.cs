using System;
using StandIn;
using UnityEngine;

/// <summary>
/// The start: the engine's part. Makes the first scene's objects as the scene holds them, runs the
/// loop for a while, then quits. Without GAME_SERVER_URL it starts the game-server stand-in here.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 5f;
        GameServer server = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
        {
            server = new GameServer();
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
        }
        FirstScene.Build();
        Engine.Run(seconds);
        Application.Quit();
        server?.Stop();
    }
}

/// <summary>
/// The scene the player starts in: the loading screen and the services that live across scenes.
/// </summary>
public static class FirstScene
{
    public static void Build()
    {
        Make<DataManager>();
        Make<InappController>();
        Make<AdsController>();
        GameObject transition = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ui/loading"));
        Make<LoadingMenu>(menu => menu.SceneTranstion = transition);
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
