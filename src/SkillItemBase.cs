/*
 * Skill asset storing a name and description in VN and EN, plus an args string and an integer
 * cooldown; Name and Desc pick the text for the given language.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Skill", menuName = "Data/Skill Item", order = 14)]
public class SkillItemBase : ScriptableObject
{
    public string m_name;
    public string m_name_en;
    public string desc;
    public string desc_en;
    public string args;
    /// <summary>
    /// Stored as a whole number.
    /// </summary>
    public int cooldown;

    public string Name(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return m_name;
        }
        else if (lang == EnumID.Language.EN)
        {
            return m_name_en;
        }
        // Only a language other than VN and EN reaches here.
        return string.Empty;
    }
    public string Desc(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return desc;
        }
        else if (lang == EnumID.Language.EN)
        {
            return desc_en;
        }
        return string.Empty;
    }
}
