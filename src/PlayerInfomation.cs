/// <summary>
/// Serializable record of one PVP player, holding identity, rank and profile strings, flag-like
/// string fields, and nested save and team formation data.
/// </summary>
[System.Serializable]
public class PlayerInfomation
{
    public string id, rank, idUser, name, avatar, country, power;
    public UserSavePVPData infoPlayer;
    public TeamFormation infoPVP;
    public string teamFormation;
    public string isReward;
    public string pvpHistory;
    public string rankReward;
    public string timeZone;
    public string competitor;
    public string energy;
    public string isBoss;
    public string isBlock;
    public string version;
}
