/*
 * Shows one unit's icon and level in a history row, choosing the icon from arrIcon by the unit's
 * ID string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SoldierTeam : MonoBehaviour
{
    public Image avatar;

    public TextMeshProUGUI level;

    public Sprite[] arrIcon;

    int[] arrIDHero = { 90001, 90002, 90003, 90004, 90005, 90006, 90007 };

    int[] arrIDSoldier = { 61001, 61002, 61003, 61004, 61005, 62001, 62002, 62003, 62004, 62005, 62006, 62007, 62008, 63001, 63002, 63003, 63004, 63005 };

    private static Dictionary<string, int> mm;
    /// <summary>
    /// Hero IDs 90001 to 90007 take icons 0 to 6, then 61001 to 61005 take 7 to 11, 62001 to 62005
    /// take 12 to 16 and 63001 to 63005 take 17 to 21, so arrIcon must hold at least 22 sprites in
    /// that order. An ID not listed, such as 62006, keeps whatever sprite the prefab already had.
    /// </summary>
    public void SetupTeam(string idSoldier, int _level)
    {
        // Matching is exact on the string, so a differently formatted ID such as " 90001" or
        // "090001" falls to the default case.
        switch (idSoldier)
        {
            case "90001":
                avatar.sprite = arrIcon[0];
                break;

            case "90002":
                avatar.sprite = arrIcon[1];
                break;

            case "90003":
                avatar.sprite = arrIcon[2];
                break;

            case "90004":
                avatar.sprite = arrIcon[3];
                break;

            case "90005":
                avatar.sprite = arrIcon[4];
                break;

            case "90006":
                avatar.sprite = arrIcon[5];
                break;

            case "90007":
                avatar.sprite = arrIcon[6];
                break;

            case "61001":
                avatar.sprite = arrIcon[7];
                break;

            case "61002":
                avatar.sprite = arrIcon[8];
                break;

            case "61003":
                avatar.sprite = arrIcon[9];
                break;

            case "61004":
                avatar.sprite = arrIcon[10];
                break;

            case "61005":
                avatar.sprite = arrIcon[11];
                break;

            case "62001":
                avatar.sprite = arrIcon[12];
                break;

            case "62002":

                avatar.sprite = arrIcon[13];
                break;

            case "62003":
                avatar.sprite = arrIcon[14];
                break;

            case "62004":
                avatar.sprite = arrIcon[15];
                break;

            case "62005":
                avatar.sprite = arrIcon[16];
                break;

            case "63001":
                avatar.sprite = arrIcon[17];
                break;

            case "63002":

                avatar.sprite = arrIcon[18];
                break;

            case "63003":
                avatar.sprite = arrIcon[19];
                break;

            case "63004":
                avatar.sprite = arrIcon[20];
                break;

            case "63005":
                avatar.sprite = arrIcon[21];
                break;

            default:
            break;
        }

        // The level is set for every ID, matched or not; a level of 7 shows as "7".
        level.text = _level+"";
    }
}
