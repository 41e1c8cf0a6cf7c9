/*
 * Groups the game's event identifiers into nested enums by source, such as game state, currency,
 * player, bag, support, scene widget, CampA and notification.
 */
using UnityEngine;

/// <summary>
/// Dinh nghia tat ca cac event
/// </summary>
public class EventID
{
    public enum GameState
    {
        /// <summary>
        /// GameState and Currency pin explicit numbers, so their values stay fixed even if members
        /// are reordered.
        /// </summary>
        START = 0,
        END = 1,
        LAST_WAVE = 2,
    }
    public enum Currency
    {
        gold = 0,
        diamond = 1,
        star = 2,
    }
    public enum Player
    {
        /// <summary>
        /// Values here are implicit, ACTIVE = 0 through RE_SKIN = 9; inserting or moving a member
        /// renumbers every member after it.
        /// </summary>
        ACTIVE,
        DEAD,
        SKILL,
        SKILL_PICKED,
        SKILL_BLOCK,
        SKILL_UNBLOCK,
        SHOW,
        HIDE,
        HP_CHANGED,
        RE_SKIN
    }
    public enum Bag
    {
        PICK,
        UNPICK,
        ACTION
    }
    public enum Support
    {
        SKILL,
        SKILL_PICKED,
        SKILL_BLOCK,
        SKILL_UNBLOCK,
    }
    public enum SceneWidget
    {
        OnFlag,
        OnClickFlag,
    }
    public enum CampA
    {
        OPEN_UI,
        CLOSE_UI,
        UPGRADE_SUCCESS,
        HP_CHANGED,
        CURRENT_HP_CHANGED
    }
    /// <summary>
    /// Event Notification
    /// </summary>
    public enum Notification
    {
        Hero,
        Soldier,
        Skill,
        Achievement
    }
}
