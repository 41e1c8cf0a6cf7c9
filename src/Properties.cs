/*
 * Exposes the assigned ScriptableObject through DataMapping, which returns the data field
 * unchanged.
 */
using UnityEngine;

public class Properties : MonoBehaviour
{
    public ScriptableObject data;

    public ScriptableObject DataMapping()
    {
        return data;
    }
}
