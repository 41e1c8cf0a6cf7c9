/*
 * Networked hero controller for the arena. Only the owning client runs the base update logic.
 * Target choice differs between PVP, arena and other modes, and isEnemy and the animation flag are
 * synced through Photon.
 */
using Firebase.Analytics;
using UnityEngine;

public class PlayerControllerArena : PlayerController, IPunObservable
{
    protected override void Update()
    {
        // Remote copies return before base.Update, so their movement and AI logic run only on the
        // owning client.
        if (photonView != null && !photonView.isMine)
        {
            return;
        }
        base.Update();
    }

    public override void TargetFinding()
    {
        if (!isAnimationRunning)
        {
            target = gameManager.FindClosestEnemyWithRange(gameObject, lookRange, isEnemy);
            if (target != null)
            {
                TargetableObject(target);

                // PVP always uses typeTarget 0. In arena mode, a tower of either camp gives
                // typeTarget 1 with an offset goal; in other modes only a CampB tower does.
                if (GameStatic.isPVPMode == true)
                    typeTarget = 0;
                else
                if (GameStatic.isArenaMode == true)
                {
                    if (target.CompareTag("CampB") || target.CompareTag("CampA"))
                    {
                        typeTarget = 1;
                        // The goal is 1 unit left of the tower, with a random vertical offset
                        // between -1 and 0.4. For example, a tower at (10, 2) and a roll of -0.5
                        // gives (9, 1.5).
                        goal = target.transform.position + new Vector3(-1f, Random.Range(-1f, 0.4f));
                    }
                    else
                        typeTarget = 0;
                }
                else
                {
                    if (target.CompareTag("CampB"))
                    {
                        typeTarget = 1;
                        goal = target.transform.position + new Vector3(-1f, Random.Range(-1f, 0.4f));
                    }
                    else
                        typeTarget = 0;
                }
                currentState = State.Chasing;
            }
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo infor)
    {
        if (stream.isWriting)
        {
            // The reader below must take these two values in the same order they are written.
            stream.SendNext(isEnemy);
            stream.SendNext(isAnimationRunning);
        }
        else
        {
            isEnemy = (bool)stream.ReceiveNext();
            isAnimationRunning = (bool)stream.ReceiveNext();
        }

    }
}
