// Stand-in for Mobile Native Popups (MNPopup): a shown popup is printed and kept as the last one shown; no one presses its buttons.
using System;
using StandIn;
using UnityEngine;

public class MNPopup
{
    static MNPopup()
    {
        Engine.Resetting += () => Last = null;
    }

    public MNPopup(string title, string message)
    {
        Title = title;
        Message = message;
    }

    /// <summary>
    /// The popup shown last since the engine was reset, or null.
    /// </summary>
    public static MNPopup Last { get; private set; }

    public string Title { get; }

    public string Message { get; }

    public void AddAction(string title, Action callback)
    {
    }

    public void AddDismissListener(Action callback)
    {
    }

    public void Show()
    {
        Debug.Log("[MNPopup] " + Title + ": " + Message);
        Last = this;
    }
}
