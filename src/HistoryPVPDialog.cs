/*
 * Lists the player's PVP battles once, when the dialog first starts, with one PVPHistoryItem per
 * entry in Dialog_PVP._pvpHistory; with no history the list stays empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryPVPDialog : MonoBehaviour
{
    public GameObject _pvpHistoryBattle;

    public Transform _contentTransform;

    public GameObject _pvpDialog;

    // Use this for initialization
    void Start()
    {

        if (Dialog_PVP._pvpHistory == null) return;

        // Walks the array backwards, so its last entry appears first in the list.
        for (int i = Dialog_PVP._pvpHistory.PVPHistory.Length-1; i >= 0; i--)
        {
            var historyItem = Instantiate(_pvpHistoryBattle);
            historyItem.transform.parent = _contentTransform;
            historyItem.GetComponent<PVPHistoryItem>().SetUpDialog(Dialog_PVP._pvpHistory.PVPHistory[i]);
            historyItem.transform.localScale = Vector3.one;
        }
    }

    public void CloseDialog()
    {
        SoundManager.Play("ButtonClickSFX");
        this.gameObject.SetActive(false);
        _pvpDialog.SetActive(true);
    }
}
