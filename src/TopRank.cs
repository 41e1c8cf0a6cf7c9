/*
 * Serializable container holding an array of PlayerInfomation entries in topRank.
 */
using UnityEngine;

[System.Serializable]
public class TopRank
{
    public PlayerInfomation[] topRank;
}
