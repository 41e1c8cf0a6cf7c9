/*
 * Serializable record of one PVP battle: the opponent's details, the user's rank, the victory and
 * isAttack flags stored as ints, and both formations.
 */
using UnityEngine;
using System;
[Serializable]
public class PVPHistory {
    public int idBattle;
    public int rankUser;
    public string avatarComperit;
    public string nameComperit;
    public int rankComperit;
    public string powerComperit;
    public string countryComperit;
    public int victory;
    public int isAttack;
    public PVPFormationHistory myTeam;
    public PVPFormationHistory yourTeam;

}
