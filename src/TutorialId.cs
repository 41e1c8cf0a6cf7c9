/// <summary>
/// The tutorial steps that have a name rather than a number at their callers: the way back to the map
/// after the first win (3), closing the summon unlock the first time (10) and the way back after the
/// tower-defence battle (22).
/// </summary>
public enum TutorialId
{
    CLICK_BACK_HOME_MAP = 3,
    UnlockCloseSummonFirstTime = 10,
    CLICK_BACK_HOME_MAP_TOWER_DEFENSE = 22
}
