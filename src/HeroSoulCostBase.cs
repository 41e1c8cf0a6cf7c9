/*
 * Asset type holding one integer array of upgrade costs.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Hero Soul Cost", menuName = "Data/Player/Hero Soul Cost", order = 0)]
public class HeroSoulCostBase : ScriptableObject
{
    public int[] upgradeCost;
}
