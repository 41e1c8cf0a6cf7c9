using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install: its own PlayerPrefs file, no objects, the game's static state
/// at its defaults.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static readonly Dictionary<FieldInfo, object> initial = Snapshot();
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    private GameServer server;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsFile);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        NewProcess();
    }

    /// <summary>
    /// Starts over as a new run of the program does: the objects are gone and every static field of the
    /// game is back to its initial value; the PlayerPrefs file stays.
    /// </summary>
    protected static void NewProcess()
    {
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in initial)
        {
            field.Key.SetValue(null, Copy(field.Value));
        }
        UnityEngine.Random.InitState(1);
    }

    private static Dictionary<FieldInfo, object> Snapshot()
    {
        var fields = new Dictionary<FieldInfo, object>();
        foreach (Type type in typeof(GameStatic).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    fields[f] = Copy(f.GetValue(null));
                }
            }
        }
        return fields;
    }

    /// <summary>
    /// A deep copy of a value the game keeps in a static field: arrays, lists and its own records.
    /// </summary>
    private static object Copy(object value)
    {
        if (value == null || value is string || value is UnityEngine.Object || value is Delegate || value.GetType().IsPrimitive || value.GetType().IsEnum)
        {
            return value;
        }
        if (value is Array array)
        {
            Array copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
            {
                copy.SetValue(Copy(array.GetValue(i)), i);
            }
            return copy;
        }
        if (value is IList list)
        {
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
            {
                copy.Add(Copy(item));
            }
            return copy;
        }
        object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
        foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            f.SetValue(clone, Copy(f.GetValue(value)));
        }
        return clone;
    }

    /// <summary>
    /// Starts the game-server stand-in on a free port and points the game's hosts at it.
    /// </summary>
    protected GameServer StartServer()
    {
        server = new GameServer();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Start());
        return server;
    }

    public void Dispose()
    {
        Engine.Reset();
        server?.Stop();
        File.Delete(prefsFile);
    }
}
