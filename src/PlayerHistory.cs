/*
 * Serializable wrapper whose only field is an array of PVPHistory battle records.
 */
using UnityEngine;
[System.Serializable]
public class PlayerHistory {
    public PVPHistory[] PVPHistory;
}
