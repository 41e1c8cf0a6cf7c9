/*
 * Serializable, so Unity stores this sprite array inside inspector fields.
 */
using UnityEngine;

[System.Serializable]
public class SpriteIconSKill
{
    public Sprite[] arrSprite;
}
