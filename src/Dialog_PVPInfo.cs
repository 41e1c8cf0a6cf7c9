/*
 * Fills a PVP info dialog from a PlayerInfomation by storing it statically, clearing both item
 * lists and creating one item per formation slot. StartBattlePVP marks PVP mode and loads the PVP
 * scene.
 */
using UnityEngine;

public class Dialog_PVPInfo : MonoBehaviour
{
    public GameObject _heroInfo;
    public GameObject _soldierInfo;

    public Transform _heroListPos;
    public Transform _soldierListPos;

    /// <summary>
    /// Static, so the last shown player stays readable after this dialog is destroyed.
    /// </summary>
    public static PlayerInfomation _playerInfoPVP;

    public void MakeContentDialog(PlayerInfomation _playerInfo)
    {
        _playerInfoPVP = _playerInfo;

        // Destroy is deferred to the end of the frame, so old items remain as children while the
        // new ones are added.
        foreach (Transform child in _heroListPos)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in _soldierListPos)
        {
            Destroy(child.gameObject);
        }

        // The count comes from heroFormation, but each item reads HeroPrefs[i], so HeroPrefs needs
        // at least that many entries; three slots read HeroPrefs[0] to [2].
        for (int i = 0; i < _playerInfo.infoPVP.heroFormation.Length; i++)
        {
            var _info = Instantiate(_heroInfo, Vector3.zero, this.transform.rotation);
            // Assigning parent keeps the world scale, so local scale is reset to one afterwards.
            _info.transform.parent = _heroListPos;
            _info.transform.localScale = Vector3.one;

            _info.GetComponent<HeroPVPItemShow>().SettingHeroItem(_playerInfo.infoPlayer.HeroPrefs[i]);
        }

        // Same pairing as for heroes: SoldierPrefs must be at least as long as soldierFormation.
        for (int i = 0; i < _playerInfo.infoPVP.soldierFormation.Length; i++)
        {
            var _info = Instantiate(_soldierInfo, Vector3.zero, this.transform.rotation);
            _info.transform.parent = _soldierListPos;
            _info.transform.localScale = Vector3.one;

            _info.GetComponent<SoldierPVPItemShow>().SettingSoldierItem(_playerInfo.infoPlayer.SoldierPrefs[i]);
        }
    }

    public void StartBattlePVP()
    {
        // A static value survives the scene load, so the flag is already true when "PVPMode"
        // starts.
        GameStatic.isPVPMode = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene("PVPMode");
    }

}
