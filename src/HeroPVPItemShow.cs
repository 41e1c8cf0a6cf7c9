/*
 * Fills one PVP hero entry, choosing the avatar sprite for the hero ID and writing the level text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroPVPItemShow : MonoBehaviour
{
    // Hero info show
    public Image _avatar;
    public TMPro.TextMeshProUGUI _level;
    public Sprite[] _heroesHead;

    /// <summary>
    /// Setting data to item
    /// </summary>
    public void SettingHeroItem(HeroPrefs heroInfo)
    {
        // The seven hero IDs map in order to _heroesHead indices 0–6, so the array needs at least
        // seven sprites. Any other ID keeps whatever sprite the Image already shows.
        switch (heroInfo.m_id)
        {
            case EnumID.PlayerID.ID_90001:
                _avatar.sprite = _heroesHead[0];
                break;
            case EnumID.PlayerID.ID_90002:
                _avatar.sprite = _heroesHead[1];
                break;
            case EnumID.PlayerID.ID_90003:
                _avatar.sprite = _heroesHead[2];
                break;
            case EnumID.PlayerID.ID_90004:
                _avatar.sprite = _heroesHead[3];
                break;
            case EnumID.PlayerID.ID_90005:
                _avatar.sprite = _heroesHead[4];
                break;
            case EnumID.PlayerID.ID_90006:
                _avatar.sprite = _heroesHead[5];
                break;
            case EnumID.PlayerID.ID_90007:
                _avatar.sprite = _heroesHead[6];
                break;
            default:
                break;
        }

        // For example, m_level 5 gives "Level: 5".
        _level.text = "Level: " + heroInfo.m_level + string.Empty;
    }
}
