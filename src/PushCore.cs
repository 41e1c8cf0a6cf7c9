/*
 * EventParam carries an untyped key and payload; UnityEventCustom is a serializable UnityEvent
 * passing one EventParam to its listeners.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class EventParam
{
    public object key;
    public object data;

    public EventParam()
    {
        this.key = null;
        this.data = null;
    }
}

[Serializable]
public class UnityEventCustom : UnityEvent<EventParam>
{

}
