using UnityEngine;

/// <summary>
/// A reward's icon and the object shown for it, found by the reward's name.
/// </summary>
[System.Serializable]
public class IconReward
{
    public string name;
    public Sprite icon;
    public GameObject gui;
}
