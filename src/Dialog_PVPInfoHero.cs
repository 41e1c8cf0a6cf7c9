/*
 * Each time the object is enabled, builds a fixed team of three heroes and four soldiers from id
 * strings, serializes it to JSON and sends it through the scene's DataManager with the login user
 * id and the app version. Nothing is sent when no DataManager exists.
 */
using UnityEngine;

public class Dialog_PVPInfoHero : MonoBehaviour
{
    public GameObject _heroInfo;
    public GameObject _soldierInfo;

    public Transform _heroListPos;
    public Transform _soldierListPos;

    private void OnEnable()
    {
        TeamFormation team = new TeamFormation();
        // JSON arrays keep element order, so slot order follows this list.
        HeroFormation[] heroes = new HeroFormation[3]
        {
            new HeroFormation("90001"),
            new HeroFormation("90003"),
            new HeroFormation("90004"),
        }; team.heroFormation = heroes;

        SoldierFormation[] soldiers = new SoldierFormation[4]
        {
            new SoldierFormation("62004"),
            new SoldierFormation("62003"),
            new SoldierFormation("62002"),
            new SoldierFormation("63001"),
        }; team.soldierFormation = soldiers;

        if (GameObject.FindObjectOfType<DataManager>() != null)
        {
            var dataManager = GameObject.FindObjectOfType<DataManager>().GetComponent<DataManager>();
            dataManager.SetFormationTeam(JsonUtility.ToJson(team), SocialLoginController._userID, Application.version);
        }
    }

}
