using UnityEngine;

public class TopRankPlayer : MonoBehaviour
{
    public static string[] namecountry = new string[0];
    public static string[] nameEndsprite = new string[0];

    public void SetupTopRank(PlayerInfomation info)
    {
    }
}
