/*
 * Rune asset storing name, description and property text in VN and EN versions; Name, Description
 * and Property each return the field that matches the given EnumID.Language.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Rune", menuName = "Data/Rune Item", order = 18)]
public class RuneItemBase : ScriptableObject
{
    public string name_vn;
    public string name_en;
    public string desc_vn;
    public string desc_en;
    public string property_vn;
    public string property_en;

    /// <summary>
    /// Every accessor here follows one pattern: VN and EN map to their fields, and any other
    /// language value falls through to an empty string rather than null.
    /// </summary>
    public string Name(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return name_vn;
        }
        else if (lang == EnumID.Language.EN)
        {
            return name_en;
        }
        return string.Empty;
    }
    public string Description(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return desc_vn;
        }
        else if (lang == EnumID.Language.EN)
        {
            return desc_en;
        }
        return string.Empty;
    }
    public string Property(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return property_vn;
        }
        else if (lang == EnumID.Language.EN)
        {
            return property_en;
        }
        return string.Empty;
    }
}
