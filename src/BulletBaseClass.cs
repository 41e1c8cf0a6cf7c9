/*
 * Holds the per-shot id, damage and area radius that projectile subclasses read on impact.
 */
using UnityEngine;

public class BulletBaseClass : MonoBehaviour
{
    [HideInInspector] public int id;
    [HideInInspector] public float damage;
    [HideInInspector] public float radiusAoe;
}
