/*
 * Same pick, cancel, callback and cooldown-drain flow as the hero skill buttons, but on the
 * EventID.Support events and gated by mission 14. It keeps no coroutine handle and does not react
 * to player activation or death.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnSkillMap : MonoBehaviour
{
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

    /// <summary>
    /// Stays true from the pick until the drain's completion callback or a cancel.
    /// </summary>
    private bool isPicked;

    private void OnEnable()
    {
        EventManager.RegisterListener(EventID.Support.SKILL_PICKED, OnTriggerClickSkill);
        EventManager.RegisterListener(EventID.Support.SKILL_BLOCK, OnTriggerBlockSkill);
        EventManager.RegisterListener(EventID.Support.SKILL_UNBLOCK, OnTriggerUnblockSkill);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.Support.SKILL_PICKED, OnTriggerClickSkill);
        EventManager.RemoveListener(EventID.Support.SKILL_BLOCK, OnTriggerBlockSkill);
        EventManager.RemoveListener(EventID.Support.SKILL_UNBLOCK, OnTriggerUnblockSkill);
    }

    private void OnTriggerBlockSkill(EventParam param)
    {
        // A null param, or data naming another object, is ignored, so block and unblock only ever
        // target one button.
        if (param != null && (GameObject)param.data == gameObject)
        {
            button.interactable = false;
        }
    }

    private void OnTriggerUnblockSkill(EventParam param)
    {
        if (param != null && (GameObject)param.data == gameObject)
        {
            button.interactable = true;
        }
    }

    #region 处理事件
    public void OnTriggerClickSkill(EventParam param)
    {
        // Cancels this button when another Support skill button is picked while this one is still
        // picked.
        if (param != null && (GameObject)param.data != gameObject && isPicked)
        {
            OnClickSkill(-1);
        }
    }

    public void OnClickSkill(int typeSkill)
    {
        if (GameManager.Instance.GetMissionStatus(14))
        {
            if (!isPicked)
            {
                isPicked = true;
                frame.sprite = pressFrame;

                var param = new Dictionary<string, object>();
                param.Add("int", typeSkill);
                // Called back with a cooldown by the Support.SKILL handler. It blocks this button
                // and drains the mask; e.g. cooldown 8 gives blinkRate 0.08 and steps of 0.01.
                param.Add("action", (Action<int>)((cooldown) =>
                {
                    frame.sprite = normalFrame;

                    // Steps of blinkRate / cooldown empty the mask in 100 steps.
                    float blinkRate = cooldown / 100f;
                    mask.fillAmount = 1;

                    EventManager.TriggerEvent(EventID.Support.SKILL_BLOCK, gameObject);
                    StartCoroutine(CoroutineUtils.Blink(cooldown, blinkRate, (resultBool) => mask.fillAmount -= blinkRate / cooldown, () =>
                    {
                        EventManager.TriggerEvent(EventID.Support.SKILL_UNBLOCK, gameObject);
                        isPicked = false;
                    }));
                }));

                // Other picked Support buttons are told to cancel before this pick is announced.
                EventManager.TriggerEvent(EventID.Support.SKILL_PICKED, gameObject);
                EventManager.TriggerEvent(EventID.Support.SKILL, param);
            }
            else
            {
                // A second click while picked cancels the pick and sends Support.SKILL with null.
                isPicked = false;
                frame.sprite = normalFrame;

                EventManager.TriggerEvent(EventID.Support.SKILL, null);
            }
        }
    }
    #endregion
}
