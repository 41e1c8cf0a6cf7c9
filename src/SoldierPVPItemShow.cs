/*
 * Fills one PVP soldier entry with an avatar sprite and level text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierPVPItemShow : MonoBehaviour
{
    // Hero info show
    public Image _avatar;
    public TMPro.TextMeshProUGUI _level;
    public Sprite[] _heroesHead;

    /// <summary>
    /// Setting data to item
    /// </summary>
    public void SettingSoldierItem(SoldierPrefs soldierInfo)
    {
        // Only ID 60001 is mapped, to index 0; any other ID keeps the current sprite.
        switch (soldierInfo.m_id)
        {
            case 60001:
                _avatar.sprite = _heroesHead[0];
                break;
            default:
                break;
        }

        // For example, m_level 3 gives "Level: 3".
        _level.text = "Level: " + soldierInfo.m_level + string.Empty;
    }
}
