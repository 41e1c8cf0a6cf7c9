/*
 * Plays the monster's born animation via the inherited monster reference.
 */
using UnityEngine;

public class Controller11023 : MonsterAttackBase
{
    public void OnBornComplete()
    {
        monster.animator.SetTrigger("born");
    }
}
