/*
 * Shows a player's PVP team, its power score and name, and sends the current formation to the
 * server each time the dialog is enabled. MakeContentDialog fills it from a player's stored
 * formation JSON and keeps the hero and soldier IDs in static arrays, which the hero selection
 * dialog overwrites before reopening this one. RefreshData redraws from those arrays, and
 * UploadTeamInfo, run from OnEnable, hands the same arrays to Dialog_PVP and DataManager. Power is
 * always the same sum: for each unit, HP plus 22 times armor plus 8 times attack, with the
 * selected seed's bonus added per unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogPlayerTeamInfo : MonoBehaviour
{
	 public GameObject _heroInfo;
    public GameObject _soldierInfo;
    public Transform _heroListPos;
    public Transform _soldierListPos;
    public GameObject _heroSelectionDialog;
    public GameObject _soldierSelectionDialog;

    public Dialog_PVP _dialogPVP;

    /// <summary>
    /// Set only by MakeContentDialog from the player's stored JSON and passed to the selection
    /// dialogs as their starting selection; UploadTeamInfo builds its own separate object.
    /// </summary>
    TeamFormation teamFormation;

    /// <summary>
    /// Static so the hero selection dialog can write a new choice without a reference to this
    /// instance; it stays null until first filled, which OnEnable checks.
    /// </summary>
    public static HeroFormation[] heroFormation;

    /// <summary>
    /// Paired with heroFormation; both must be filled before RefreshData, SetTextPlayer or
    /// UploadTeamInfo run, since they read their Length directly.
    /// </summary>
    public static SoldierFormation[] soldierFormation;

    /// <summary>
    /// Written by UploadTeamInfo; SetTextPlayer sums into its own local of the same name and leaves
    /// this field alone.
    /// </summary>
    int power;

    public Text powerTXT;

    public Text nameTxt;

    /// <summary>
    /// Base stat tables searched by id when working out power; every hero and soldier in a
    /// formation needs a matching entry here.
    /// </summary>
    public HeroItemBase[] datableHeroes;

    public SoldierItemBase[] datableSoldieres;

    public void MakeContentDialog(PlayerInfomation _playerInfo)
    {
        // Destroy is deferred to the end of the frame, so the old entries go away then while the
        // new ones are added below; the same holds in RefreshData.
        foreach (Transform child in _heroListPos)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in _soldierListPos)
        {
            Destroy(child.gameObject);
        }

        // The formation arrives as JSON text inside the player info and is parsed into the field
        // that the selection dialogs later receive.
        teamFormation = JsonUtility.FromJson<TeamFormation>(_playerInfo.teamFormation);
 
        var heroes = new System.Collections.Generic.List<HeroFormation>();
        var soldiers = new System.Collections.Generic.List<SoldierFormation>();

        for (int i = 0; i < teamFormation.heroFormation.Length; i++)
        {
            heroes.Add(new HeroFormation(teamFormation.heroFormation[i].m_ID));

            var heroItem = Instantiate(_heroInfo, Vector3.zero, this.transform.rotation);
            // Assigning parent keeps the world transform, so the scale is reset to one afterwards
            // to fit the list.
            heroItem.transform.parent = _heroListPos;
            heroItem.transform.localScale = Vector3.one;
            heroItem.GetComponent<HeroPVPItemShow>().SettingHeroItem(GameStatic.getHeroPref(teamFormation.heroFormation[i].m_ID));
        }

        for (int i = 0; i < teamFormation.soldierFormation.Length; i++)
        {
            soldiers.Add(new SoldierFormation(teamFormation.soldierFormation[i].m_ID));

            var soldierItem = Instantiate(_soldierInfo, Vector3.zero, this.transform.rotation);
            soldierItem.transform.parent = _soldierListPos;
            soldierItem.transform.localScale = Vector3.one;
            soldierItem.GetComponent<SoldierPVPItemShow>().SettingSoldierItem(GameStatic.getSoldierPref(teamFormation.soldierFormation[i].m_ID));
        }

        // Replaces any choice left in the static arrays by a selection dialog with the IDs just
        // read from the player info.
        heroFormation = heroes.ToArray();
        soldierFormation = soldiers.ToArray();

        SetTextPlayer();
    }

    /// <summary>
    /// Works out power from the static arrays, not from teamFormation, so after a selection it
    /// reflects the new team. Example: a hero with HP 500, armor 10, attack 30 and a soldier with
    /// HP 200, armor 5, attack 20 give 960 + 470 = 1430.
    /// </summary>
    void SetTextPlayer()
    {
        int power = 0;
        for (int i = 0; i < heroFormation.Length; i++)
        {
            HeroItemBase heroData = null;
            // Linear search by id; the first match is taken and the search stops.
            for (int j = 0; j < datableHeroes.Length; j++)
            {
                if(heroFormation[i].m_ID == datableHeroes[j].id)
                {
                    heroData = datableHeroes[j];
                    break;
                }
            }

            int totalHp = Formula.CalcHpHero(heroData.baseHp,
                   heroData.baseHpRatio, GameStatic.getHeroPref(heroFormation[i].m_ID).Level);

            int totalArmor = Formula.CalcArmorHero(heroData.baseArmor, GameStatic.getHeroPref(heroFormation[i].m_ID).Level);
            int totalAtk = Formula.CalcAtkHero(heroData.baseAtk, heroData.baseAtkRatio,
                GameStatic.getHeroPref(heroFormation[i].m_ID).Level);

            // The same seed bonus is added to every unit, so a type 2 seed at level 5 adds 120
            // power per hero and again per soldier.
            var _seedPref = GameStatic.GetSeedPrefSelected();

            if (_seedPref != null)
            {
                switch (_seedPref.type)
                {
                    case 0:
                        totalAtk += _seedPref.level * 2;
                        break;
                    case 1:
                        totalArmor += _seedPref.level;
                        break;
                    case 2:
                        totalHp += _seedPref.level * 24;
                        break;
                }
            }

            power += totalHp;
            power += (totalArmor * 22);
            power += (totalAtk * 8);
        }
        for (int i = 0; i < soldierFormation.Length; i++)
        {
            SoldierItemBase soldierData = null;
            for (int j = 0; j < datableSoldieres.Length; j++)
            {
                if (soldierFormation[i].m_ID == datableSoldieres[j].id)
                {
                    soldierData = datableSoldieres[j];
                    break;
                }
            }
            int totalHp = Formula.CalcHpSoldier(soldierData.baseHp, GameStatic.getSoldierPref(soldierFormation[i].m_ID).Level);
            int totalAtk = Formula.CalcAtkSoldier(soldierData.baseAtk, GameStatic.getSoldierPref(soldierFormation[i].m_ID).Level);
            int totalArmor = Formula.CalcArmorSoldier(soldierData.baseArmor, GameStatic.getSoldierPref(soldierFormation[i].m_ID).Level);

            var _seedPref = GameStatic.GetSeedPrefSelected();

            if (_seedPref != null)
            {
                switch (_seedPref.type)
                {

                    case 0:
                        totalAtk += _seedPref.level * 2;
                        break;
                    case 1:
                        totalArmor += _seedPref.level;
                        break;
                    case 2:
                        totalHp += _seedPref.level * 24;
                        break;
                }
            }

            power += totalHp;
            power += (totalArmor * 22);
            power += (totalAtk * 8);
        }

        this.powerTXT.text = power + "";

        // The name shown comes from Dialog_PVP's current player info, not from the player info
        // passed to MakeContentDialog.
        nameTxt.text = Dialog_PVP._playerInfoPVP.name;
    }

    /// <summary>
    /// Redraws both lists from the static arrays without reparsing JSON; the hero selection dialog
    /// calls this after writing its choice.
    /// </summary>
    public void RefreshData()
    {
        foreach (Transform child in _heroListPos)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in _soldierListPos)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < heroFormation.Length; i++)
        {
            var heroItem = Instantiate(_heroInfo, Vector3.zero, this.transform.rotation);
            heroItem.transform.parent = _heroListPos;
            heroItem.transform.localScale = Vector3.one;
            heroItem.GetComponent<HeroPVPItemShow>().SettingHeroItem(GameStatic.getHeroPref(heroFormation[i].m_ID));
        }

        for (int i = 0; i < soldierFormation.Length; i++)
        {

            var soldierItem = Instantiate(_soldierInfo, Vector3.zero, this.transform.rotation);
            soldierItem.transform.parent = _soldierListPos;
            soldierItem.transform.localScale = Vector3.one;
            soldierItem.GetComponent<SoldierPVPItemShow>().SettingSoldierItem(GameStatic.getSoldierPref(soldierFormation[i].m_ID));
        }

        SetTextPlayer();
    }

    public void OpenHeroSelection()
    {
        SoundManager.Play("ButtonClickSFX");
        // Hands over the formation parsed by MakeContentDialog as the starting selection, then
        // hides this dialog; reopening it later runs OnEnable and an upload.
        _heroSelectionDialog.GetComponent<DialogHeroSelectPVPController>()._team = teamFormation;
        _heroSelectionDialog.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void OpenSoldierSelection()
    {
        SoundManager.Play("ButtonClickSFX");
        _soldierSelectionDialog.GetComponent<DialogSoldierSelectPVPController>()._team = teamFormation;
        _soldierSelectionDialog.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void CloseDialog()
    {
        SoundManager.Play("ButtonClickSFX");
        gameObject.SetActive(false);
        _dialogPVP.gameObject.SetActive(true);
    }


    private void OnEnable()
    {
        // On an enable before any formation is known the array is null and nothing is uploaded;
        // once it is set, every re-enable uploads the current formation.
        if (heroFormation != null) UploadTeamInfo();
    }

    /// <summary>
    /// Publishes the current static formation: it becomes Dialog_PVP._myTeamFormation, the power
    /// field and text are recomputed, and if a DataManager is in the scene it receives the
    /// formation JSON, power, user ID and app version. Without a DataManager the local state still
    /// updates.
    /// </summary>
    public void UploadTeamInfo()
    {
        // A local object separate from the teamFormation field, which keeps the JSON parsed in
        // MakeContentDialog.
        var teamFormation = new TeamFormation();

        teamFormation.heroFormation = heroFormation;

        teamFormation.soldierFormation = soldierFormation;

        Dialog_PVP._myTeamFormation = teamFormation;

        power = 0;
        for (int i = 0; i < heroFormation.Length; i++)
        {
            HeroItemBase heroData = null;
            for (int j = 0; j < datableHeroes.Length; j++)
            {
                if (heroFormation[i].m_ID == datableHeroes[j].id)
                {
                    heroData = datableHeroes[j];
                    break;
                }
            }

            int totalHp = Formula.CalcHpHero(heroData.baseHp,
                   heroData.baseHpRatio, GameStatic.getHeroPref(heroFormation[i].m_ID).Level);

            int totalArmor = Formula.CalcArmorHero(heroData.baseArmor, GameStatic.getHeroPref(heroFormation[i].m_ID).Level);
            int totalAtk = Formula.CalcAtkHero(heroData.baseAtk, heroData.baseAtkRatio,
                GameStatic.getHeroPref(heroFormation[i].m_ID).Level);

            var _seedPref = GameStatic.GetSeedPrefSelected();

            if (_seedPref != null)
            {
                switch (_seedPref.type)
                {
                    case 0:
                        totalAtk += _seedPref.level * 2;
                        break;
                    case 1:
                        totalArmor += _seedPref.level;
                        break;
                    case 2:
                        totalHp += _seedPref.level * 24;
                        break;
                }
            }

            power += totalHp;
            power += (totalArmor * 22);
            power += (totalAtk * 8);
        }
        for (int i = 0; i < soldierFormation.Length; i++)
        {
            SoldierItemBase soldierData = null;
            for (int j = 0; j < datableSoldieres.Length; j++)
            {
                if (soldierFormation[i].m_ID == datableSoldieres[j].id)
                {
                    soldierData = datableSoldieres[j];
                    break;
                }
            }
            int totalHp = Formula.CalcHpSoldier(soldierData.baseHp, GameStatic.getSoldierPref(soldierFormation[i].m_ID).Level);
            int totalAtk = Formula.CalcAtkSoldier(soldierData.baseAtk, GameStatic.getSoldierPref(soldierFormation[i].m_ID).Level);
            int totalArmor = Formula.CalcArmorSoldier(soldierData.baseArmor, GameStatic.getSoldierPref(soldierFormation[i].m_ID).Level);


            var _seedPref = GameStatic.GetSeedPrefSelected();

            if (_seedPref != null)
            {
                switch (_seedPref.type)
                {

                    case 0:
                        totalAtk += _seedPref.level * 2;
                        break;
                    case 1:
                        totalArmor += _seedPref.level;
                        break;
                    case 2:
                        totalHp += _seedPref.level * 24;
                        break;
                }
            }

            power += totalHp;
            power += (totalArmor * 22);
            power += (totalAtk * 8);
        }

        this.powerTXT.text = power + "";
        if (FindObjectOfType<DataManager>() != null)
            FindObjectOfType<DataManager>().GetComponent<DataManager>().SetFormationTeam(JsonUtility.ToJson(teamFormation), power, SocialLoginController._userID, Application.version);

    }

}
