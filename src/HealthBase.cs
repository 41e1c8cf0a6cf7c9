/*
 * Unity component implementing IHealth whose healing and damage methods are all empty virtuals for
 * subclasses to override.
 */
using UnityEngine;

public class HealthBase : MonoBehaviour, IHealth
{
    public virtual void AdditionHealth(int hp) {
    }

    public virtual void ApplyDamage(float damage) {
    }

    public virtual void ApplyDamage(int id, float damage) {
    }

    public virtual void ApplyDamageToNeighbourOject(float damage, float radius) {
    }

    public virtual void ApplyDamageToNeighbourOject(int id, float damage, float radius) {
    }
}
