/*
 * Gives a melee monster a skill that dashes onto a soldier and holds it locked while damaging it
 * on a timer. Skill1 tweens the monster to the target. MakeDamage then starts the lock coroutine
 * and keeps its handle in ctLock, and DoUnlock ends it. Update watches ctLock and unlocks early if
 * the soldier dies or is lost.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Attack13017 : MonsterAttackBase
{
    private Coroutine ctLock;
    private Vector3 dashStart;

    /// <summary>
    /// The handle is cleared on enable because Unity stops a disabled object's coroutines, so an
    /// old handle would no longer refer to a running lock.
    /// </summary>
    private void OnEnable() {
        if(ctLock != null) {
            ctLock = null;
        }
    }

    private void Update() {
        // The check runs only while a lock is in progress.
        if(ctLock != null) {
            if(monster.soldierBase == null || monster.soldierBase.isDead) {
                DoUnlock();
            }
        }
    }

    public override void Attack1()
    {
        if (monster.target != null)
        {
            if (monster.soldierBase != null || monster.monsterBase != null)
            {
                var damage = UnityEngine.Random.Range(monster.atkMin, monster.atkMax);
                if (!monster.isHypnotize && monster.soldierBase != null)
                {
                    monster.soldierBase.iHealth.ApplyDamage(damage);
                }
                else if (monster.monsterBase != null)
                {
                    monster.monsterBase.iHealth.ApplyDamage(damage);
                }
            }
        }
    }

    public override void Skill1()
    {
        if(monster.target != null && monster.soldierBase != null && !monster.soldierBase.isTower) {
            dashStart = monster.selfTransform.position;
            var toPos = (Vector2)monster.target.transform.position;
            // With SetSpeedBased the 8 is a speed, so a 4-unit dash takes half a second. The end
            // point takes the target's x and y with z set to -1.
            transform.DOMove(new Vector3(toPos.x, toPos.y, -1), 8).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(MakeDamage);
        } else {
            // A missing target, a missing soldier or a tower target cancels the skill at once
            // through DoUnlock.
            DoUnlock();
        }
    }

    private void MakeDamage() {
        if(monster.target != null && monster.soldierBase != null && !monster.soldierBase.isDead) {
            // The soldier is locked for 5. Blink(5, 1, ...) runs the first delegate on its ticks,
            // dealing atk each time or unlocking if the soldier is gone, and runs the second
            // delegate when it ends.
            monster.soldierBase.iEffect.Lock(5);
            ctLock = StartCoroutine(CoroutineUtils.Blink(5, 1, delegate(bool bValue)
            {
                if(monster.soldierBase == null || monster.soldierBase.isDead) {
                    DoUnlock();
                } else {
                    monster.soldierBase.iHealth.ApplyDamage(monster.atk);
                }
            }, delegate ()
            {
                DoUnlock();
            }));
        }
        else {
            DoUnlock();
        }
    }

    /// <summary>
    /// This stops the lock's ticks and returns the monster to its normal animation and state loop.
    /// It can be called more than once per lock.
    /// </summary>
    public void DoUnlock() {
        if(ctLock != null) { StopCoroutine(ctLock); ctLock = null; }
        monster.OnAnimationEnd();
        monster.animator.Play("stand");
    }
}
