/*
 * Hero picker for the PVP team. On first start it marks each hero button selected or not by the
 * IDs in _team. On close it turns listHeroesSelected into HeroFormation entries, stores them in
 * DialogPlayerTeamInfo's shared static array and reopens that dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogHeroSelectPVPController : MonoBehaviour
{
    public TeamFormation _team;

    public HeroPVPSelect[] listHeroes;

    public DialogPlayerTeamInfo _dialogPlayTeam;

    public List<HeroPVPSelect> listHeroesSelected = new List<HeroPVPSelect>();

    // Use this for initialization
    void Start()
    {
        var listHeroIDSelected = new List<int>();

        for (int i = 0; i < _team.heroFormation.Length; i++)
        {
            listHeroIDSelected.Add(_team.heroFormation[i].m_ID);
        }

        for (int i = 0; i < listHeroes.Length; i++)
        {
            if (listHeroIDSelected.Contains(listHeroes[i].idHero))
            {
                listHeroes[i].SelectHero();
            }
            else
                listHeroes[i].Deselect();

        }
    }

    public void CloseDialog()
    {
        SoundManager.Play("ButtonClickSFX");

        this.gameObject.SetActive(false);

        var heroes = new List<HeroFormation>();

        foreach (var item in listHeroesSelected)
        {
            heroes.Add(new HeroFormation(item.idHero));
        }

        DialogPlayerTeamInfo.heroFormation = heroes.ToArray();

        // Activating the team dialog first runs its OnEnable upload with the new heroes;
        // RefreshData then rebuilds its lists.
        _dialogPlayTeam.gameObject.SetActive(true);
        _dialogPlayTeam.RefreshData();

    }
}
