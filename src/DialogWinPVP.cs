/*
 * Shows the PVP victory dialog. Each time it is enabled, it shows a full-screen ad and saves the
 * game. SetStar always shows all three stars, and each star tweens up from scale zero over 0.25 s.
 * The back button starts locked and only unlocks when AnimationEnded is called. Clicking back
 * creates a loading dialog that loads the map.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogWinPVP : MonoBehaviour {
    [SerializeField]
    UIManager uiManager;
    [SerializeField]
    GameObject star_1, star_2, star_3;
    [SerializeField]
    Button btnBack;
    /// <summary>
    /// Start runs once per object, so showing the dialog again never re-locks the button.
    /// </summary>
    void Start() {
        btnBack.interactable = false;
    }
    /// <summary>
    /// OnEnable runs on every activation, so each showing repeats the ad and the save.
    /// </summary>
    void OnEnable () {
        CheckAds();
    }
    private void CheckAds(){
        AdsController.ShowAdFull();	
		DataManager.Instance.SaveGame();
    }
    public void SetStar () {
        ThreeStar();
    }
    public void AnimationEnded () {
        btnBack.interactable = true;
    }
    void OneStar () {
        star_1.SetActive (true);
        star_2.SetActive (false);
        star_3.SetActive (false);

        // From() reverses the tween, animating from scale 0 to the star's current scale.
        star_1.transform.DOScale (0, 0.25f).From ().SetEase (Ease.Linear);
    }
    void TwoStar () {
        star_1.SetActive (true);
        star_2.SetActive (true);
        star_3.SetActive (false);

        star_1.transform.DOScale (0, 0.25f).From ().SetEase (Ease.Linear);
        star_2.transform.DOScale (0, 0.25f).From ().SetEase (Ease.Linear);
    }
    void ThreeStar () {
        star_1.SetActive (true);
        star_2.SetActive (true);
        star_3.SetActive (true);

        star_1.transform.DOScale (0, 0.25f).From ().SetEase (Ease.Linear);
        star_2.transform.DOScale (0, 0.25f).From ().SetEase (Ease.Linear);
        star_3.transform.DOScale (0, 0.25f).From ().SetEase (Ease.Linear);
    }
    public void OnClickBackMap(){
        // A new loading dialog is created from Resources on every click.
        GameObject dialogLoadingPrefab = (GameObject)Resources.Load("ui/loading");
		GameObject loadingGO = Instantiate(dialogLoadingPrefab);
		loadingGO.GetComponent<Dialog_Loading>().PrepareLoad(1);
		loadingGO.GetComponent<Dialog_Loading>().DoLoadIn("map",null);
    }
}
