/*
 * Controls one hero skill button identified by type. Picking it swaps the frame and broadcasts
 * Player.SKILL_PICKED so another picked skill button cancels. It then sends Player.SKILL with the
 * skill number and a callback; once called back with a cooldown, the button blocks itself and
 * drains its mask before unblocking. Player ACTIVE and DEAD events reset or disable the button,
 * and on ACTIVE, missions in stage mode 2 or 3 can block this skill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnSkill : MonoBehaviour
{
    [SerializeField]
    private int type;
   [SerializeField]
    private Button button;
   [SerializeField]
    private Image frame;
   [SerializeField]
    private Image mask;
   [SerializeField]
    private Sprite normalFrame;
   [SerializeField]
    private Sprite pressFrame;

    private bool isPicked;
    /// <summary>
    /// Handle of the running cooldown drain, kept so a player death can stop it; null when no
    /// cooldown runs.
    /// </summary>
    private Coroutine ctCooldown;

    private void OnEnable()
    {
        EventManager.RegisterListener(EventID.Player.SKILL_PICKED, OnTriggerClickSkill);
        EventManager.RegisterListener(EventID.Player.SKILL_BLOCK, OnTriggerBlockSkill);
        EventManager.RegisterListener(EventID.Player.SKILL_UNBLOCK, OnTriggerUnblockSkill);
        EventManager.RegisterListener(EventID.Player.ACTIVE, OnTriggerPlayerActive);
        EventManager.RegisterListener(EventID.Player.DEAD, OnTriggerPlayerDead);

        // Only the type 1 button schedules tutorial 21, four seconds after each enable, pointing
        // at itself and calling OnClickSkill1.
        if (type == 1)
        {
            StartCoroutine(CoroutineUtils.WaitSeconds(4, () =>
            {
                GameManager.Instance.tutorials.GetTutorial(21).Show(OnClickSkill1,
                    button.transform.position, new Vector2(80, 80));
            }));
        }
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.Player.SKILL_PICKED, OnTriggerClickSkill);
        EventManager.RemoveListener(EventID.Player.SKILL_BLOCK, OnTriggerBlockSkill);
        EventManager.RemoveListener(EventID.Player.SKILL_UNBLOCK, OnTriggerUnblockSkill);
        EventManager.RemoveListener(EventID.Player.ACTIVE, OnTriggerPlayerActive);
        EventManager.RemoveListener(EventID.Player.DEAD, OnTriggerPlayerDead);
    }

    
    /// <summary>
    /// Blocks this skill when type appears in package1.SkillHeroArray: it fills the mask and raises
    /// SKILL_BLOCK with this object, which this button's own listener turns into interactable =
    /// false.
    /// </summary>
    private void DetectMission1(BaseMissionType package1)
    {
        for (int i = 0; i < package1.SkillHeroArray.Length; i++)
        {
            if (type == package1.SkillHeroArray[i])
            {
                mask.fillAmount = 1;
                EventManager.TriggerEvent(EventID.Player.SKILL_BLOCK, gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// Same check across every package, skipping null or empty arrays. The break leaves only the
    /// inner loop, so a type listed in several packages raises SKILL_BLOCK once per package.
    /// </summary>
    private void DetectMission2(BaseMissionType[] package2)
    {
        for (int i = 0; i < package2.Length; i++)
        {
            if (package2[i].SkillHeroArray != null && package2[i].SkillHeroArray.Length > 0)
            {
                for (int j = 0; j < package2[i].SkillHeroArray.Length; j++)
                {
                    if (type == package2[i].SkillHeroArray[j])
                    {
                        mask.fillAmount = 1;
                        EventManager.TriggerEvent(EventID.Player.SKILL_BLOCK, gameObject);
                        break;
                    }
                }
            }
        }
    }

    private void OnTriggerPlayerActive(EventParam param)
    {
        frame.sprite = normalFrame;
        mask.fillAmount = 0;

        button.interactable = true;

        // Mission restrictions apply only while mission 19's status is false; mode 2 reads a
        // single package, mode 3 an array of them.
        if (!GameManager.Instance.GetMissionStatus(19))
        {
            var mission = GameManager.Instance.GetMissionType(GameStatic.curStageNum);
            if (GameStatic.curStageMode == 2)
            {
                DetectMission1(mission.Package1);
            }
            else if (GameStatic.curStageMode == 3)
            {
                DetectMission2(mission.Package2);
            }
        }
    }

    private void OnTriggerPlayerDead(EventParam param)
    {
        // Only a running cooldown is stopped and its isPicked cleared; the mask is then filled and
        // the button disabled either way.
        if (ctCooldown != null)
        {
            StopCoroutine(ctCooldown);
            ctCooldown = null;
            isPicked = false;
        }

        frame.sprite = normalFrame;
        mask.fillAmount = 1;

        button.interactable = false;
    }

    private void OnTriggerBlockSkill(EventParam param)
    {
        // Data naming another object is ignored; null data blocks every listening skill button.
        if (param.data != null)
        {
            if ((GameObject)param.data == gameObject)
            {
                button.interactable = false;
            }
        }
        else
        {
            button.interactable = false;
        }
    }

    private void OnTriggerUnblockSkill(EventParam param)
    {
        if (param.data != null)
        {
            if ((GameObject)param.data == gameObject)
            {
                button.interactable = true;
            }
        }
        else
        {
            button.interactable = true;
        }
    }

    #region 处理事件

    public void OnTriggerClickSkill(EventParam param)
    {
        // A button whose cooldown is running also answers here, because isPicked stays true until
        // the cooldown ends.
        if (param != null && (GameObject)param.data != gameObject && isPicked)
        {
            OnClickSkill(-1);
        }
    }

    public void OnClickSkill(int typeSkill)
    {
        // Clicks do nothing until mission 12's status is true.
        if (GameManager.Instance.GetMissionStatus(12))
        {
            if (!isPicked)
            {
                isPicked = true;
                frame.sprite = pressFrame;

                var param = new Dictionary<string, object>();
                param.Add("int", typeSkill);
                // Invoked by the Player.SKILL handler with a cooldown value. Until then the button
                // stays picked with the pressed frame, and it stays picked through the cooldown
                // until the drain's completion callback.
                param.Add("action", (Action<int>)((cooldown) =>
                {
                    frame.sprite = normalFrame;

                    // Each Blink step removes blinkRate / cooldown, which is 1/100 of the mask;
                    // e.g. cooldown 5 gives blinkRate 0.05 and steps of 0.01.
                    float blinkRate = cooldown / 100f;
                    mask.fillAmount = 1;

                    EventManager.TriggerEvent(EventID.Player.SKILL_BLOCK, gameObject);
                    ctCooldown = StartCoroutine(CoroutineUtils.Blink(cooldown, blinkRate, (resultBool) => mask.fillAmount -= blinkRate / cooldown, () =>
                    {
                        EventManager.TriggerEvent(EventID.Player.SKILL_UNBLOCK, gameObject);
                        isPicked = false;
                    }));
                }));

                // SKILL_PICKED is raised before SKILL so that other picked skill buttons are told
                // to cancel before this selection is announced.
                EventManager.TriggerEvent(EventID.Player.SKILL_PICKED, gameObject);
                EventManager.TriggerEvent(EventID.Player.SKILL, param);
            }
            else
            {
                isPicked = false;
                frame.sprite = normalFrame;

                EventManager.TriggerEvent(EventID.Player.SKILL, null);
            }
        }
    }

    /// <summary>
    /// Parameterless wrapper used as tutorial 21's callback, picking skill number 1.
    /// </summary>
    public void OnClickSkill1()
    {
        OnClickSkill(1);
    }
    #endregion
}
