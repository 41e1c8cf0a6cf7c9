/*
 * Soldier asset holding base combat stats, cost, soul and diamond ratio fields, and skill text in
 * two languages; SkillDesc returns the text for the given language.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Soldier", menuName = "Data/Soldier Item", order = 10)]
public class SoldierItemBase : ScriptableObject
{
    public int id;
    public string m_name;
    public int baseHp;
    public int baseAtk;
    public int baseArmor;
    public float atkRange;
    public float rangeSkill;
    public float atkSpeed;
    public float moveSpeed;
    public float cdSkill;
    public int cost;
    public int baseSoul;
    public float ratioDiamond;
    public string skillDesc_VN;
    public string skillDesc_EN;

    public string SkillDesc(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return skillDesc_VN;
        }
        else if (lang == EnumID.Language.EN)
        {
            return skillDesc_EN;
        }
        // Any language value other than VN and EN yields an empty string.
        return string.Empty;
    }
}
