/*
 * Arena soldier. It marches on the first entry of the opposing camp list. On death it unregisters
 * from the manager's list and the minimap, fires a per-type event and is removed with
 * PhotonNetwork.Destroy instead of being pooled. SetUpTagPVP sets its layer masks for its side.
 */
using Firebase.Analytics;
using System.Linq;
using UnityEngine;

public class SoldierControllerArena : SoldierController
{
    public override event System.Action OnKilled;

    public override void TargetFinding()
    {
        // A new target is picked only when there is none and no animation is running, always the
        // opposing camp's first list entry. Lists built by local spawning have the hero first,
        // since SpawnPlayer runs before SpawnUnit; lists rebuilt from the network hold only
        // soldiers.
        if (!hasTarget && !isAnimationRunning)
        {
            if (isEnemy)
            {
                if (gameManager.listCampA != null && gameManager.listCampA.Count > 0 && gameManager.listCampA[0] != null)
                {
                    target = gameManager.listCampA[0];
                    goal = gameManager.listCampA[0].transform.position;
                }
            }
            else
            {
                if (gameManager.listCampB != null && gameManager.listCampB.Count > 0 && gameManager.listCampB[0] != null)
                {
                    target = gameManager.listCampB[0];
                    goal = gameManager.listCampB[0].transform.position;
                }
            }
        }
        // Both lines run on every call, even when no target was found or one already existed.
        typeTarget = 1;
        currentState = State.Chasing;

        Debug.Log(gameManager.listCampB.Count + "ss");
    }

    public override void Dead()
    {
        SoundManager.Play("DeadSFX");

        // isDead is set and target and monsterBase are cleared before the unit leaves the camp
        // lists.
        isDead = true;
        target = null;
        monsterBase = null;
        // Remove collider from designated monster - Base
        boxCollider.enabled = false;

        animator.SetTrigger("dead");

        // Make monster not move anymore
        navAgent.SetDestination(selfTransform.position);

        // The unit is removed from its own side's list, chosen by isEnemy. The manager's view-ID
        // lists are untouched here; receivers skip IDs that no longer resolve.
        if (!isEnemy)
        {
            gameManager.listCampA.Remove(gameObject);
        }
        else
        {
            gameManager.listCampB.Remove(gameObject);
        }

        // Clear self object when dead in minimap
        gameManager.minimapController.RemoveObjectInMap(gameObject);

        // Track in Achievement
        if (OnKilled != null)
            OnKilled();

        // Each listed SoldierID triggers the event keyed by that same ID; any other ID triggers
        // nothing.
        ResetAllEffect();
        // Trigger Tasking Event
        switch (selfID)
        {
            case EnumID.SoldierID.ID_61001:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_61001);
                break;
            case EnumID.SoldierID.ID_61002:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_61002);
                break;
            case EnumID.SoldierID.ID_61003:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_61003);
                break;
            case EnumID.SoldierID.ID_61004:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_61004);
                break;
            case EnumID.SoldierID.ID_61005:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_61005);
                break;
            case EnumID.SoldierID.ID_62001:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_62001);
                break;
            case EnumID.SoldierID.ID_62002:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_62002);
                break;
            case EnumID.SoldierID.ID_62003:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_62003);
                break;
            case EnumID.SoldierID.ID_62004:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_62004);
                break;
            case EnumID.SoldierID.ID_62005:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_62005);
                break;
            case EnumID.SoldierID.ID_63001:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_63001);
                break;
            case EnumID.SoldierID.ID_63002:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_63002);
                break;
            case EnumID.SoldierID.ID_63003:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_63003);
                break;
            case EnumID.SoldierID.ID_63004:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_63004);
                break;
            case EnumID.SoldierID.ID_63005:
                EventManager.TriggerEvent(EnumID.SoldierID.ID_63005);
                break;
        }
    }
    /// <summary>
    /// _nameLayerMask names the opposing layer, and selfLayerMask is the bit for the unit's own
    /// layer. For example, a layer index of 9 gives 1 &lt;&lt; 9 = 512. A non-enemy keeps its
    /// existing tag and layer.
    /// </summary>
    public override void SetUpTagPVP()
    {
        if (isEnemy)
        {
            gameObject.tag = "Monster";
            gameObject.layer = LayerMask.NameToLayer("Monster_Layer");
            _nameLayerMask = "Soldier_Layer";
            selfLayerMask = 1 << LayerMask.NameToLayer("Monster_Layer");
        }
        else
        {
            _nameLayerMask = "Monster_Layer";
            selfLayerMask = 1 << LayerMask.NameToLayer("Soldier_Layer");
        }

    }


    /// <summary>
    /// hasPool is ignored; PhotonNetwork.Destroy removes the object on all clients.
    /// </summary>
    protected override void EventDeadComplete(int hasPool)
    {
        PhotonNetwork.Destroy(gameObject);
    }

}
