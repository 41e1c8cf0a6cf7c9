/*
 * Drives the stage briefing dialog. When enabled, it slides in and fills itself from the selected
 * stage's saved preferences: difficulty stars and lock icons from that stage's level, the stage's
 * mini map, and its localized title and story. The mode buttons change GameStatic.curStageMode
 * only when the saved level allows that mode. The battle button loads the game scene through the
 * loading dialog. _stagePref is read once per opening in Init and then gates the mode buttons
 * until the next opening.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Dialog_Battle : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;
    [SerializeField]
    private Image mask;
    [SerializeField]
    private Transform root;
    [SerializeField]
    private Color color;
    [SerializeField]
    private Vector2 end;
    [SerializeField]
    private GameObject start, reward;
    [SerializeField]
    private Transform btnUpgrade;

    [SerializeField]
    private Image img_star_1, img_star_2, img_star_3;
    [SerializeField]
    private Image img_ico_1, img_ico_2, img_ico_3;
    [SerializeField]
    private Sprite ui_star_on, ui_star_off, ui_ico_lock, ui_ico_unlock;
    [SerializeField]
    private Text txtStory, txtHeader;
    [SerializeField]
    private Image imgMiniMap;
    [SerializeField]
    private StoryItemBase[] stories;
    [SerializeField]
    private Sprite[] miniMapSprites;

    /// <summary>
    /// Set in Init from GameStatic.curStageNum and its StagePrefs entry. The mode handlers and the
    /// SetMode methods read _stagePref.level.
    /// </summary>
    int _numStageSelected;
    StagePrefs _stagePref;

    void OpenDialog()

    {
        // Uses the same vertical slide as the other dialogs: x is pinned to the camera, and the
        // tween runs From end.y to the resting y.
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        mask.color = color;
        root.DOMove(end, 0.5f).From().SetEase(Ease.OutBack).OnComplete(() =>
        {
            ShortcutExtensions46.DOFade(mask, 0.5f, 0.5f);
            // After the slide, tutorials 1, 8, 20 and 32 are each asked to show, pointing at
            // btnUpgrade with a 200 by 100 area and with OnClickBattle as the callback.
            SceneWidget.Instance.tutorials.GetTutorial(1).Show(OnClickBattle, btnUpgrade.position, new Vector2(200, 100));
            SceneWidget.Instance.tutorials.GetTutorial(8).Show(OnClickBattle, btnUpgrade.position, new Vector2(200, 100));
            SceneWidget.Instance.tutorials.GetTutorial(20).Show(OnClickBattle, btnUpgrade.position, new Vector2(200, 100));
            SceneWidget.Instance.tutorials.GetTutorial(32).Show(OnClickBattle, btnUpgrade.position, new Vector2(200, 100));
        });
    }

    void CloseDialog()
    {
        // Reverses OpenDialog: slides out, resets root, fades the mask, then deactivates the
        // dialog.
        root.DOMove(end, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            ShortcutExtensions46.DOFade(mask, 0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        });
    }

    void Init()
    {
        _numStageSelected = GameStatic.curStageNum;
        _stagePref = GameStatic.StagePrefs[_numStageSelected];
        // Stages below index 9, the value of Constant.StageNum.STAGE9, hide the difficulty row and
        // the reward, but the mini map and story below are still set.
        if (_numStageSelected < 9)
        {
            start.SetActive(false);
            reward.SetActive(false);
        }
        else
        {
            start.SetActive(true);
            reward.SetActive(true);

            // Levels 0 to 2 select the matching star through the SetMode methods. Level 3 turns on
            // only the third star, shows the first two icons unlocked and hides the third. Any
            // other level leaves the stars and icons as a previous opening left them.
            if (_stagePref.level == 0)
            {
                SetMode1(true); SetMode2(false); SetMode3(false);
            }
            else if (_stagePref.level == 1)
            {
                SetMode1(false); SetMode2(true); SetMode3(false);
            }
            else if (_stagePref.level == 2)
            {
                SetMode1(false); SetMode2(false); SetMode3(true);
            }
            else if (_stagePref.level == 3)
            {
                img_star_1.sprite = ui_star_off;
                img_star_2.sprite = ui_star_off;
                img_star_3.sprite = ui_star_on;
                img_star_1.SetNativeSize();
                img_star_2.SetNativeSize();
                img_star_3.SetNativeSize();

                img_ico_1.gameObject.SetActive(true);
                img_ico_2.gameObject.SetActive(true);
                img_ico_3.gameObject.SetActive(false);
                img_ico_1.sprite = ui_ico_unlock;
                img_ico_2.sprite = ui_ico_unlock;
            }
        }


        // story va map
        imgMiniMap.sprite = miniMapSprites[_numStageSelected];

        // miniMapSprites, indexed just above, needs an entry for every stage index that can be
        // selected. Localization keys are 1-based, so stage index 0 reads title1 and story1. From
        // index 60 on, the header and story are not set and keep their previous text.
        if (_numStageSelected < 60)
        {
            //story
            string _header = I2.Loc.ScriptLocalization.Get("title" + (_numStageSelected + 1));
            string _story = I2.Loc.ScriptLocalization.Get("story" + (_numStageSelected + 1));
            txtHeader.text = _header;
            txtStory.text = newLineReplace(_story);
        }
    }

    string newLineReplace(string InText)
    {
        bool All = true;
        while (All)
        {
            // Finds the two-character sequence of a backslash followed by n and swaps it for a
            // real newline. For example, A, backslash, n, B becomes A, a line break, B. Each pass
            // removes one match, and the inserted newline cannot form a new one, so the loop ends.
            int NewLine = InText.IndexOf(@"\n");
            if (NewLine == -1)
                All = false;
            else
            {
                InText = InText.Remove(NewLine, 2);
                InText = InText.Insert(NewLine, "\n");
            }
        }
        return InText;
    }

    void SetMode1(bool status)
    {
        if (status)
        {
            img_star_1.sprite = ui_star_on;
            img_ico_1.gameObject.SetActive(false);
        }
        else
        {
            img_star_1.sprite = ui_star_off;
            // Icon k counts as unlocked once level reaches k-1: here level > -1, in SetMode2 level
            // > 0, and in SetMode3 level > 1. With level 1, modes 1 and 2 show unlocked and mode 3
            // shows locked.
            if (_stagePref.level > -1)
            {
                img_ico_1.gameObject.SetActive(true);
                img_ico_1.sprite = ui_ico_unlock;
            }
            else
            {
                img_ico_1.gameObject.SetActive(true);
                img_ico_1.sprite = ui_ico_lock;
            }
        }
        // Resizes the image to whichever star sprite was just set.
        img_star_1.SetNativeSize();
    }

    void SetMode2(bool status)
    {
        if (status)
        {
            img_star_2.sprite = ui_star_on;
            img_ico_2.gameObject.SetActive(false);
        }
        else
        {
            img_star_2.sprite = ui_star_off;
            if (_stagePref.level > 0)
            {
                img_ico_2.gameObject.SetActive(true);
                img_ico_2.sprite = ui_ico_unlock;
            }
            else
            {
                img_ico_2.gameObject.SetActive(true);
                img_ico_2.sprite = ui_ico_lock;
            }

        }
        img_star_2.SetNativeSize();
    }

    void SetMode3(bool status)
    {
        if (status)
        {
            img_star_3.sprite = ui_star_on;
            img_ico_3.gameObject.SetActive(false);
        }
        else
        {
            img_star_3.sprite = ui_star_off;
            if (_stagePref.level > 1)
            {
                img_ico_3.gameObject.SetActive(true);
                img_ico_3.sprite = ui_ico_unlock;
            }
            else
            {
                img_ico_3.gameObject.SetActive(true);
                img_ico_3.sprite = ui_ico_lock;
            }
        }
        img_star_3.SetNativeSize();
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        OpenDialog();
        Init();
    }

    public void OnClickExit()
    {
        SoundManager.Play(Constant.SFX_CLICK_BUTTON);
        CloseDialog();
    }

    public void OnClickBattle()
    {
        SoundManager.Play(Constant.SFX_CLICK_BUTTON);
        // PrepareLoad(1) is called first, then DoLoadIn loads the scene named game with no
        // callback.
        GameObject loadPrefab = Resources.Load<GameObject>("ui/loading");
        GameObject load = Instantiate(loadPrefab);
        load.GetComponent<Dialog_Loading>().PrepareLoad(1);
        load.GetComponent<Dialog_Loading>().DoLoadIn("game", null);
    }

    public void OnClickMode1()
    {
        // Uses the same thresholds as the icons in SetMode, so a click on a locked mode does
        // nothing.
        if (_stagePref.level >= 0)
        {
            // Only these handlers change curStageMode. Init shows the star for the saved level
            // without setting it.
            GameStatic.curStageMode = GameStatic.Mode.Normal;
            SetMode1(true); SetMode2(false); SetMode3(false);
        }
    }

    public void OnClickMode2()
    {
        if (_stagePref.level >= 1)
        {
            GameStatic.curStageMode = GameStatic.Mode.Hard;
            SetMode1(false); SetMode2(true); SetMode3(false);
        }
    }

    public void OnClickMode3()
    {
        if (_stagePref.level >= 2)
        {
            GameStatic.curStageMode = GameStatic.Mode.Impossible;
            SetMode1(false); SetMode2(false); SetMode3(true);
        }
    }
}
