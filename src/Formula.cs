/*
 * Static stat formulas that scale a base value exponentially by level and round to the nearest
 * int. Soldier and hero formulas use lvl - 1, so level 1 returns the base. Monster, unit, skill
 * and tower formulas use lvl, so level 0 returns the base. Min and max attack variants apply a 0.9
 * or 1.1 factor before rounding.
 */
using UnityEngine;

public class Formula : MonoBehaviour
{
    //hp = baseHp * 1.06 ^ (tường-1)
    //dmg = baseDmg * 1.06 ^ (tường-1)
    public static int CalcHpSoldier(int baseHp, int lvl)
    {
        // Example: base 100 at level 3 gives 100 * 1.06^2 = 112.36, rounded to 112.
        return Mathf.RoundToInt(baseHp * Mathf.Pow(1.06f, lvl - 1));
    }

    public static int CalcAtkSoldier(int baseDmg, int lvl)
    {
        return Mathf.RoundToInt(baseDmg * Mathf.Pow(1.06f, lvl - 1));
    }

    public static int CalcMinAtkSoldier(int baseDmg, int lvl)
    {
        // The 0.9 factor is applied before rounding, so the result can differ from 0.9 times the
        // rounded attack; base 100 at level 1 gives 90.
        return Mathf.RoundToInt(baseDmg * Mathf.Pow(1.06f, lvl - 1) * 0.9f);
    }

    public static int CalcMaxAtkSoldier(int baseDmg, int lvl)
    {
        return Mathf.RoundToInt(baseDmg * Mathf.Pow(1.06f, lvl - 1) * 1.1f);
    }

    //armor = baseArmor * 1.03^(levelTuong-1)
    public static int CalcArmorSoldier(int baseArmor, int lvl)
    {
        return Mathf.RoundToInt(baseArmor * Mathf.Pow(1.03f, lvl - 1));
    }

    //dmg = baseDmg * x.^ (__level hero-1)
    public static int CalcHpHero(int baseHp, float ratio, int lvl)
    {
        // The growth ratio comes from the caller; a ratio of 1 keeps the stat flat at every level.
        return Mathf.RoundToInt(baseHp * Mathf.Pow(ratio, lvl - 1));
    }

    public static int CalcAtkHero(int baseDmg, float ratio, int lvl)
    {
        return Mathf.RoundToInt(baseDmg * Mathf.Pow(ratio, lvl - 1));
    }

    public static int CalcAtkMinHero(int baseDmg, float ratio, int lvl)
    {
        return Mathf.RoundToInt(baseDmg * Mathf.Pow(ratio, lvl - 1) * 0.9f);
    }

    public static int CalcAtkMaxHero(int baseDmg, float ratio, int lvl)
    {
        return Mathf.RoundToInt(baseDmg * Mathf.Pow(ratio, lvl - 1) * 1.1f);
    }

    public static int CalcArmorHero(int baseArmor, int lvl)
    {
        return Mathf.RoundToInt(baseArmor * Mathf.Pow(1.03f, lvl - 1));
    }

    public static int CalcHpMonster(int baseHp, int lvl)
    {
        // Example: base 100 at level 2 gives 100 * 1.05^2 = 110.25, rounded to 110.
        return Mathf.RoundToInt(baseHp * Mathf.Pow(1.05f, lvl));
    }

    public static int CalcAtkMonster(int baseAtk, int lvl)
    {
        return Mathf.RoundToInt(baseAtk * Mathf.Pow(1.05f, lvl));
    }

    public static int CalcAtkMinMonster(int baseAtk, int lvl)
    {
        return Mathf.RoundToInt(baseAtk * Mathf.Pow(1.05f, lvl) * 0.9f);
    }

    public static int CalcAtkMaxMonster(int baseAtk, int lvl)
    {
        return Mathf.RoundToInt(baseAtk * Mathf.Pow(1.05f, lvl) * 1.1f);
    }

    public static int CalcArmorMonster(int baseArmor, int lvl)
    {
        return Mathf.RoundToInt(baseArmor * Mathf.Pow(1.03f, lvl));
    }

    public static int CalcHpUnit(int baseHp, int lvl)
    {
        // Units grow at 3% per level for hp and attack alike, slower than monsters at 5%.
        return Mathf.RoundToInt(baseHp * Mathf.Pow(1.03f, lvl));
    }

    public static int CalcAtkUnit(int baseAtk, int lvl)
    {
        return Mathf.RoundToInt(baseAtk * Mathf.Pow(1.03f, lvl));
    }

    public static int CalcAtkMinUnit(int baseAtk, int lvl)
    {
        return Mathf.RoundToInt(baseAtk * Mathf.Pow(1.03f, lvl) * 0.9f);
    }

    public static int CalcAtkMaxUnit(int baseAtk, int lvl)
    {
        return Mathf.RoundToInt(baseAtk * Mathf.Pow(1.03f, lvl) * 1.1f);
    }

    public static int CalcArmorUnit(int baseArmor, int lvl)
    {
        return Mathf.RoundToInt(baseArmor * Mathf.Pow(1.03f, lvl));
    }

    public static int CalcStatSkill(int baseStat, int lvl)
    {
        return Mathf.RoundToInt(baseStat * Mathf.Pow(1.06f, lvl));
    }

    public static int CalcPotionSkill(int lvl)
    {
        // The base cost is fixed at 30 here, so level 0 gives 30 and level 1 gives 31.8, rounded
        // to 32.
        return Mathf.RoundToInt(30 * Mathf.Pow(1.06f, lvl));
    }

    public static int CalcDiamondSkill(int lvl)
    {
        return Mathf.RoundToInt(600 * Mathf.Pow(1.06f, lvl));
    }

    public static int CalcHpTowerA(int lvl)
    {
        // Level 0 returns exactly 2121; each level adds 6%.
        return Mathf.RoundToInt(2121 * Mathf.Pow(1.06f, lvl));
    }

    public static int CalcHpTowerB(int lvlStage)
    {
        // Grows by stage rather than by level, 4% per stage from 2000 at stage 0.
        return Mathf.RoundToInt(2000 * Mathf.Pow(1.04f, lvlStage));
    }

    public static int CalcMaxGoldInGame(int lvlStage)
    {
        // Linear rather than exponential: stage 4 gives 3000 + 2000 = 5000.
        return Mathf.RoundToInt(3000 + 500 * lvlStage);
    }
}
