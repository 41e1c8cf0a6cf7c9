/*
 * Applies its public damage to the iHealth of its public monsterBase when AttackTrigger is called;
 * Destroy only deactivates the object.
 */
using UnityEngine;

public class Controller__90001_Ghost : MonoBehaviour, IReusable
{
    [HideInInspector]
    public MonsterBase monsterBase;
    [HideInInspector]
    public float damage;


    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {

    }

    public void AttackTrigger()
    {
        monsterBase.iHealth.ApplyDamage(damage);
    }
}
