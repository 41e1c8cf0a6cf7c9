/*
 * Serializable record holding one team's soldier ids and soldier levels as two arrays.
 */
using UnityEngine;
using System;
[Serializable]
public class PVPFormationHistory {
	public string[] idSoldier;
	public int[] levelSoldier;
	public PVPFormationHistory (string[] _idSoldier, int[] _levelSoldier) {
		this.idSoldier = _idSoldier;
		this.levelSoldier = _levelSoldier;
	}

}
