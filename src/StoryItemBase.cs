/*
 * Story asset holding a header and story body in VN and EN; Story and Header each return the field
 * that matches the given language.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "story", menuName = "Data/Story Item", order = 16)]
public class StoryItemBase : ScriptableObject
{
    public string story_vn;
    public string story_en;
    public string header_vn;
    public string header_en;

    public string Story(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return story_vn;
        }
        else if (lang == EnumID.Language.EN)
        {
            return story_en;
        }
        // Only a language other than VN and EN reaches here, so callers get an empty string, not
        // null.
        return string.Empty;
    }

    public string Header(EnumID.Language lang)
    {
        if (lang == EnumID.Language.VN)
        {
            return header_vn;
        }
        else if (lang == EnumID.Language.EN)
        {
            return header_en;
        }
        return string.Empty;
    }
}
