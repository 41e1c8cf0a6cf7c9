/*
 * Support item asset with a name and a description in VN and EN; Name and Description each return
 * the field for the given language.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Support", menuName = "Data/Support Item", order = 17)]
public class SupportItemBase : ScriptableObject
{
    public string name_vn;
    public string name_en;
    public string desc_vn;
    public string desc_en;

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
        // Only a language other than VN and EN reaches here, so callers get an empty string.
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
}
