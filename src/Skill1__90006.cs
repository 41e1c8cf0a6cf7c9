/*
 * Pooled poison zone that hides itself 10 seconds after each reuse. While active, OnTriggerEnter2D
 * calls Poison(damage) on entering units chosen by mode and side.
 */
using UnityEngine;

public class Skill1__90006 : MonoBehaviour, IReusable
{
    public float damage;
    public PlayerController _player;
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        // Invoke finds Destroy by name, and the 10 second timer only starts when OnObjectReuse is
        // called.
        Invoke("Destroy", 10f);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (GameStatic.isPVPMode)
        {
            // In PVP an enemy player's zone poisons Soldier-tagged units and the other side's zone
            // poisons Monster-tagged ones. Both need SoldierController.
            if (_player.isEnemy)
            {
                if (collision.CompareTag("Soldier") && collision.gameObject.GetComponent<SoldierController>() != null)
                {
                    collision.gameObject.GetComponent<IEffect>().Poison(damage);
                }
            }
            else
            {
                if (collision.CompareTag("Monster") && collision.gameObject.GetComponent<SoldierController>() != null)
                {
                    collision.gameObject.GetComponent<IEffect>().Poison(damage);
                }
            }
        }
        else 
        {
            // Outside PVP only Monster-tagged units with a non-tower MonsterController are
            // poisoned.
            if (collision.CompareTag("Monster") && collision.gameObject.GetComponent<MonsterController>() != null && !collision.gameObject.GetComponent<MonsterController>().isTower)
            {
                collision.gameObject.GetComponent<IEffect>().Poison(damage);
            }
        }
        
    }
}
