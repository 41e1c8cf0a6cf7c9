/*
 * Provides a global publish-subscribe hub keyed by arbitrary objects. It relies on one
 * EventManager in the scene, found lazily, that maps each key to a UnityEventCustom. Registering
 * creates the event the first time a key is seen. Triggering wraps the key and optional data in a
 * fresh EventParam and invokes the listeners for that key; a key with no registration is ignored.
 * An instance must exist before RegisterListener, which reaches the dictionary through Instance
 * without a null check.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class EventManager : MonoBehaviour
{
    private Dictionary<object, UnityEventCustom> eventDictionary;
    /// <summary>
    /// This is the cached scene instance. Unity's overloaded null check also treats a destroyed
    /// instance as missing, so Instance searches the scene again.
    /// </summary>
    private static EventManager eventManager;
    public static EventManager Instance
    {
        get
        {
            if (!eventManager)
            {
                eventManager = FindObjectOfType(typeof(EventManager)) as EventManager;
                if (!eventManager)
                {
                    DebugLog.Error("There needs to be one active EventManger script on a GameObject in your scene.");
                }
                else
                {
                    // Init keeps any existing dictionary, so an instance that is found again keeps
                    // its listeners.
                    eventManager.Init();
                }
            }
            return eventManager;
        }
    }

    void Init()
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<object, UnityEventCustom>();
        }
    }
    
    /// <summary>
    /// Register listener.
    /// </summary>
    /// <param name="key">Event's key.</param>
    /// <param name="listener">Listener.</param>
    public static void RegisterListener(object key, UnityAction<EventParam> listener)
    {
        UnityEventCustom thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(key, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEventCustom();
            thisEvent.AddListener(listener);
            Instance.eventDictionary.Add(key, thisEvent);
        }
    }
    
    /// <summary>
    /// Remove listener.
    /// </summary>
    /// <param name="key">Event's key.</param>
    /// <param name="listener">Listener.</param>
    public static void RemoveListener(object key, UnityAction<EventParam> listener)
    {
        // Returns early when no instance is cached, so removing a listener never starts the scene
        // search or its error log.
        if (eventManager == null)
        {
            return;
        }

        UnityEventCustom thisEvent = null;
        if (Instance.eventDictionary.TryGetValue(key, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Triggers event.
    /// </summary>
    /// <param name="key">Event's key.</param>
    /// <param name="param">Event's parameters.</param>
    public static void TriggerEvent(object key, object param = null)
    {
        UnityEventCustom thisEvent = null;
        EventParam eventParam = new EventParam();
        eventParam.data = param;
        eventParam.key = key;

        // Checking Instance first means a missing manager drops the event instead of throwing.
        if (Instance != null && Instance.eventDictionary.TryGetValue(key, out thisEvent))
        {
            thisEvent.Invoke(eventParam);
        }
    }
}
