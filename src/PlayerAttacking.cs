/*
 * Implements IPlayerAttack for the player: Skill1 and Skill2 spawn skill prefabs around the
 * player, and the other four methods are empty.
 */
using UnityEngine;

public class PlayerAttacking : MonoBehaviour, IPlayerAttack
{
    public GameObject skill1Prefab;
    public GameObject skill2Prefab;

    public void Attack1()
    {
        
    }
    
    public void Attack2()
    {
        
    }

    public void Skill1()
    {
        Instantiate(skill1Prefab, transform.TransformPoint(0, 0.25f, 0), Quaternion.identity);
    }

    public void Skill2()
    {
        for (int i = 0; i < 5; i++)
        {
            // Adding a Vector2 offset drops z, so each of the five copies lands within 0.75 units
            // of the player at z = 0.
            Vector3 pos = (Vector2)transform.position + Random.insideUnitCircle * 0.75f;
            Instantiate(skill2Prefab, pos, Quaternion.identity);
        }

    }

    public void Skill3()
    {

    }

    public void Skill4()
    {
        
    }
}
