/*
 * Holds the game's shared constants in one static place: animator parameter names, tag and layer
 * names, parameter-type keys, sound effect names, colour codes, a base turn time and stage
 * thresholds. Other classes read these by name, so each string value must match exactly, including
 * case, the name set up in the animators, in the project's tag and layer settings, or the name the
 * sound manager is given. Only timeTurnBase is a mutable static field. Every other member is
 * const, so its value is copied into the calling code when that code is compiled.
 */
using UnityEngine;

/// <summary>
/// There are no instance members, so callers read everything through the type, as in
/// Constant.SFX_CLICK_BUTTON.
/// </summary>
public class Constant
{
    //cac animator trigger
    public const string CONDITIONAL = "ENABLE_LOG;DEBUG_RAYS";
    public const string DOLLA_CHAR = "$";
    /// <summary>
    /// These are animator parameter names. Each must equal a parameter in the animator controllers
    /// that use it, or the animator will not find it.
    /// </summary>
    public const string STAND_ANIMATOR_TRIGGER = "stand";
    /// <summary>
    /// This one is named as a bool parameter, unlike its neighbours, which are named as triggers,
    /// so it is set on and off rather than fired once.
    /// </summary>
    public const string RUN_ANIMATOR_BOOL = "run";
    public const string ATK1_ANIMATOR_TRIGGER = "atk1";
    public const string ATK2_ANIMATOR_TRIGGER = "atk2";
    public const string ATK3_ANIMATOR_TRIGGER = "atk3";
    public const string SKILL1_ANIMATOR_TRIGGER = "skill1";
    public const string SKILL2_ANIMATOR_TRIGGER = "skill2";
    public const string SKILL3_ANIMATOR_TRIGGER = "skill3";
    public const string SKILL4_ANIMATOR_TRIGGER = "skill4";
    public const string SKILL4_WOLF_ANIMATOR_TRIGGER = "skill4_wolf";
    public const string DEAD_ANIMATOR_TRIGGER = "dead";

    //cac tag and layer
    public const string DEFAULT_LAYER = "Default";
    /// <summary>
    /// Tags and layers are separate namespaces, so Player names a tag while Player_Layer names a
    /// layer. Each is matched as an exact string against the project's settings.
    /// </summary>
    public const string PLAYER_TAG = "Player";
    public const string PLAYER_LAYER = "Player_Layer";
    public const string MONSTER_TAG = "Monster";
    public const string MONSTER_LAYER = "Monster_Layer";
    public const string SOLDIER_TAG = "Soldier";
    public const string SOLDIER_LAYER = "Soldier_Layer";
    public const string CAMPA_TAG = "CampA";
    public const string CAMPB_TAG = "CampB";
    public const string OBSTACLE_TAG = "Obstacle";



    //parameter key
    public const string PARAM_KEY_STRING = "string";
    /// <summary>
    /// Together with the string key just above, these short type names are all distinct, so any of
    /// them can serve as a lookup key without colliding with another.
    /// </summary>
    public const string PARAM_KEY_INTEGER = "int";
    public const string PARAM_KEY_FLOAT = "float";
    public const string PARAM_KEY_BOOLEAN = "bool";
    public const string PARAM_KEY_OBJECT = "object";
    public const string PARAM_KEY_ENUM = "enum";
    public const string PARAM_KEY_ACTION = "action";
    public const string PARAM_KEY_POSITION = "position";


    /// <summary>
    /// Sound effect names are passed to SoundManager.Play, as Dialog_Achievement and Dialog_Battle
    /// do on button clicks. Each must match the name the sound manager knows the clip by.
    /// </summary>
    public const string SFX_LOADING = "LoadingSFX";
    public const string SFX_CLICK_BUTTON = "ButtonClickSFX";
    public const string SFX_CLICK_BUTTON_2 = "ButtonClickSFX2";
    public const string SFX_BUY = "BuySFX";
    public const string SFX_CoinDrop = "CoinDropSFX";
    public const string SFX_DiamondDrop = "DiamondDropSFX";
    public const string SFX_ENEMY_TURN_NEW = "EnemyTurnNewSFX";
    public const string SFX_BOSS_TURN = "BossTurnSFX";
    public const string SFX_TOWER_UPGRADE = "TowerUpgradeSFX";
    public const string SFX_VICTORY = "VictorySFX";
    public const string SFX_DEFEAT = "DefeatSFX";


    public const string SFX_MELEE_ATTACK = "MeleeAttackSFX";
    public const string SFX_DEAD = "DeadSFX";
    public const string SFX_ATTACK_TOWER = "AttackTowerSFX";
    //ARROW ATTACK SFX
    public const string SFX_ARROW_ATTACK = "ArrowAttackSFX";

    //Support Fire Sfx
    public const string SFX_SKILL_SUPPORT_FIRE_FLY = "SkillSupportFireFlySFX";
    public const string SFX_SKILL_SUPPORT_FIRE_BUM = "SkillSupportFireBumSFX";


    //===========================90002 phan-cung-tam====================
    public const string SFX_SKILL1_90002 = "90002Skill1SFX";
    /// <summary>
    /// Per-character effects put the five-digit id first in the value, even though the id comes
    /// last in the constant's name.
    /// </summary>
    public const string SFX_SKILL2_90002 = "90002Skill2SFX";
    public const string SFX_SKILL3_90002 = "90002Skill3SFX";
    public const string SFX_SKILL4_90002 = "90002Skill4SFX";

    public const string SFX_DEAD_90001 = "90001DeadSFX";
    public const string SFX_DEAD_90002 = "90002DeadSFX";
    public const string SFX_DEAD_90003 = "90003DeadSFX";
    public const string SFX_DEAD_90004 = "90004DeadSFX";
    public const string SFX_DEAD_90005 = "90005DeadSFX";
    public const string SFX_DEAD_90006 = "90006DeadSFX";
    public const string SFX_DEAD_90007 = "90007DeadSFX";

    public const string SFX_Voice_90001 = "90001Voice";
    public const string SFX_Voice_90002 = "90002Voice";
    public const string SFX_Voice_90003 = "90003Voice";
    public const string SFX_Voice_90004 = "90004Voice";
    public const string SFX_Voice_90005 = "90005Voice";
    public const string SFX_Voice_90006 = "90006Voice";
    public const string SFX_Voice_90007 = "90007Voice";

    public const string SFX_SKILL1_90001 = "90001Skill1SFX";
    public const string SFX_SKILL2_90001 = "90001Skill2SFX";
    public const string SFX_SKILL3_90001 = "90001Skill3SFX";
    public const string SFX_SKILL4_90001 = "90001Skill4SFX";

    public const string SFX_SKILL1_90003 = "90003Skill1SFX";
    public const string SFX_SKILL2_90003 = "90003Skill2SFX";
    public const string SFX_SKILL3_90003 = "90003Skill3SFX";
    public const string SFX_SKILL4_90003 = "90003Skill4SFX";

    public const string SFX_SKILL1_90004 = "90004Skill1SFX";
    public const string SFX_SKILL2_90004 = "90004Skill2SFX";
    public const string SFX_SKILL3_90004 = "90004Skill3SFX";
    public const string SFX_SKILL4_90004 = "90004Skill4SFX";

    public const string SFX_SKILL1_90005 = "90005Skill1SFX";
    public const string SFX_SKILL2_90005 = "90005Skill2SFX";
    public const string SFX_SKILL3_90005 = "90005Skill2SFX";
    public const string SFX_SKILL4_90005 = "90005Skill2SFX";

    //90006
    public const string SFX_ATTACK_90006 = "90006AttackSFX";
    public const string SFX_ATTACK_90006Child = "90006AttackSFXChild";
    public const string SFX_BOOM_90006 = "90006BoomSFX";
    public const string SFX_SKILL4_90006 = "90006Skill4SFX";
    public const string SFX_SKILL3_90006 = "90006Skill3SFX";
    public const string SFX_SKILL2_90006 = "90006Skill2SFX";
    public const string SFX_SKILL1_90006 = "90006Skill1SFX";

    //90007
    public const string SFX_SKILL4_90007 = "90007Skill4SFX";
    public const string SFX_SKILL3_90007 = "90007Skill3SFX";
    public const string SFX_SKILL2_90007 = "90007Skill2SFX";
    public const string SFX_SKILL1_90007 = "90007Skill1SFX";
    public const string SFX_ATTACK_90007Dragon = "90007AttackSFXDragon";


    // mau sac
    public const string COLOR_AQUA = "#00ffffff";
    /// <summary>
    /// Colours are written as #RRGGBBAA hex strings with an ff alpha, so every one is fully opaque,
    /// the form Unity rich-text colour tags and ColorUtility.TryParseHtmlString accept. Aqua and
    /// cyan share one value, as do fuchsia and magenta, matching the standard web colour names.
    /// </summary>
    public const string COLOR_BLACK = "#000000ff";
    public const string COLOR_BLUE = "#0000ffff";
    public const string COLOR_BROWN = "#a52a2aff";
    public const string COLOR_CYAN = "#00ffffff";
    public const string COLOR_DARKBLUE = "#0000a0ff";
    public const string COLOR_FUCHSIA = "#ff00ffff";
    public const string COLOR_GREEN = "#008000ff";
    public const string COLOR_GREY = "#808080ff";
    public const string COLOR_LIGHTBLUE = "#add8e6ff";
    public const string COLOR_LIME = "#00ff00ff";
    public const string COLOR_MAGENTA = "#ff00ffff";
    public const string COLOR_MAROON = "#800000ff";
    public const string COLOR_NAVY = "#000080ff";
    public const string COLOR_OLIVE = "#808000ff";
    public const string COLOR_ORANGE = "#ffa500ff";
    public const string COLOR_PURPLE = "#800080ff";
    public const string COLOR_RED = "#ff0000ff";
    public const string COLOR_SILVER = "#c0c0c0ff";
    public const string COLOR_TEAL = "#008080ff";
    public const string COLOR_WHITE = "#ffffffff";
    public const string COLOR_YELLOW = "#ffff00ff";

    /// <summary>
    /// This field is static rather than const, so it can be changed at run time and every reader
    /// then sees the new value. It starts at 20.
    /// </summary>
    public static int timeTurnBase = 20;

    /// <summary>
    /// Stage indexes (0-based, as curStageNum) from which the ads and the missions apply.
    /// </summary>
    public static class StageNum
    {
        /// <summary>
        /// These are compared against the 0-based curStageNum, so STAGE5 is the sixth stage.
        /// Dialog_Battle's check for stages below 9 uses the same value as STAGE9.
        /// </summary>
        public const int STAGE5 = 5;
        public const int STAGE9 = 9;
        public const int STAGE10 = 10;
    }

    /// <summary>
    /// The empty public constructor creates an instance with no state of its own, because every
    /// member is const or static.
    /// </summary>
    public Constant()
    {
    }
}
