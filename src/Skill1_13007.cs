/*
 * MakeDamage applies the fixed damage field to every Soldier-tagged collider with an IHealth
 * within 1.2 units of this object on targetLayerMark. Every hit takes the same amount, with no
 * roll.
 */
using UnityEngine;

public class Skill1_13007 : MonoBehaviour
{
    public LayerMask targetLayerMark;
    public float damage;
    public void MakeDamage()
    {
        Collider2D[] hitTargets = Physics2D.OverlapCircleAll(transform.position, 1.2f, targetLayerMark.value);

        for (int i = 0; i < hitTargets.Length; i++)
        {
            if (hitTargets[i].gameObject.CompareTag("Soldier")
                && hitTargets[i].gameObject.GetComponent<IHealth>() != null)
            {
                hitTargets[i].gameObject.GetComponent<IHealth>().ApplyDamage(damage);
            }
        }
    }

}
