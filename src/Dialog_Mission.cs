/*
 * Fills parent with mission goal UI for the current stage, taken from GameManager's mission for
 * that stage number: either Package1 alone or each entry of Package2. The Begin methods call Init
 * before building their UI, while the End methods build end UI without calling Init.
 * OnClickStartGame hides the dialog, removes the built UI and continues according to the game
 * result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Dialog_Mission : MonoBehaviour
{
    [SerializeField]
    private Dialog_GameWin dialogGameWin;
    [SerializeField]
    private Transform parent;
    public void ShowBegin1()
    {
        BaseMission mission = GameManager.Instance.GetMissionType((int)GameStatic.curStageNum);
        mission.Package1.Init();
        mission.Package1.CreateBeginUI(parent);
    }

    public void ShowBegin2()
    {
        BaseMission mission = GameManager.Instance.GetMissionType((int)GameStatic.curStageNum);
        for (int i = 0; i < mission.Package2.Length; i++)
        {
            mission.Package2[i].Init();
            mission.Package2[i].CreateBeginUI(parent);
        }
    }

    void ClearAll()
    {
        foreach (Transform child in parent)
        {
            Destroy(child.gameObject);
        }
    }

    public void OnClickStartGame()
    {
        this.gameObject.SetActive(false);
        ClearAll();
        // A value of -1 means there is no result yet, so the game starts. A win opens the reward
        // dialog, and any other result only closes this dialog.
        if (GameStatic.IsWinOrLose == -1)
        {
            EventManager.TriggerEvent(EventID.GameState.START, null);
        }
        else if(GameStatic.IsWinOrLose == (int)WIN_LOSE_TYPE.win)
        {
            dialogGameWin.ShowDialogReward();
        }
    }

    public void ShowEnd1()
    {
        BaseMission mission = GameManager.Instance.GetMissionType((int)GameStatic.curStageNum);
        mission.Package1.CreateEndUI(parent);
    }

    public void ShowEnd2()
    {
        BaseMission mission = GameManager.Instance.GetMissionType((int)GameStatic.curStageNum);
        for (int i = 0; i < mission.Package2.Length; i++)
        {
            mission.Package2[i].CreateEndUI(parent);
        }
    }
}
