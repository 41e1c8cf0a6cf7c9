/*
 * Runs the achievements panel. When enabled, it slides in, builds fresh Achievements and
 * DailyAchievements containers, refreshes and sorts their entries, and spawns one row per entry;
 * when disabled, it drops those containers and destroys the rows. While the panel is open, Update
 * refreshes the daily entries every frame and pushes them into their rows, so daily progress shows
 * live while the main list stays as built. OnNotificationAchievement can be called while the panel
 * is closed, to ask whether any entry is Locked() but not Earned(). The lookup helpers map names
 * to the sprites and reward objects that rows and reward popups display.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Achievement : MonoBehaviour
{
    [SerializeField]
    private Transform canvas;
    [SerializeField]
    private Image panel;
    [SerializeField]
    private Transform root;
    /// <summary>
    /// Only end.y is kept from the inspector, because OpenDialog replaces end.x with the camera's x
    /// each time it runs.
    /// </summary>
    [SerializeField]
    private Vector2 end;
    [SerializeField]
    private Color color;
    [SerializeField]
    private Transform parentAchievement, parentDailyAchievement;
    [SerializeField]
    private ScrollRect scroll;
    [SerializeField]
    private IconReward[] rewardIconSprites;
    [SerializeField]
    private Sprite[] achievementIconSprites;
    [SerializeField]
    GameObject achievementPrefab, dailyAchievementPrefab;

    /// <summary>
    /// These hold the rows spawned by Init, in the same order as achievementList and
    /// dailyAchievementList. OnDisable destroys them.
    /// </summary>
    List<GameObject> listItems, listDailyItems;

    private Achievements _achievement;
    private DailyAchievements _dailyAchievement;
    List<BaseAchievement> achievementList = new List<BaseAchievement>();
    List<BaseAchievementDaily> dailyAchievementList = new List<BaseAchievementDaily>();

    public GameObject[] scrollMissions;
    public Image[] btnMissions;
    public Sprite[] spriteButton; // on, off

    public DailyAchievements GetDailyAchievement
    {
        get { return _dailyAchievement; }
    }

    void OpenDialog()
    {
        // root is first moved to end.x and then tweened From end, so the panel slides only
        // vertically, from end.y to its resting y, centred on the camera.
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        // The panel takes the inspector colour at once, then fades to half alpha after the slide
        // finishes.
        panel.color = color;
        root.DOMove(end, 0.5f).From().SetEase(Ease.OutBack).OnComplete(() =>
        {
            ShortcutExtensions46.DOFade(panel, 0.5f, 0.5f);
        });
    }


    public void ClickMissionDaily()
    {
        // Index 1 of scrollMissions is the daily list and index 0 is the main one. The two tab
        // sprites are swapped between the buttons.
        btnMissions[0].sprite = spriteButton[0];
        btnMissions[1].sprite = spriteButton[1];
        scrollMissions[0].SetActive(false);
        scrollMissions[1].SetActive(true);
    }

    public void ClickMissionMain()
    {
        btnMissions[0].sprite = spriteButton[1];
        btnMissions[1].sprite = spriteButton[0];

        scrollMissions[1].SetActive(false);
        scrollMissions[0].SetActive(true);
    }

    void CloseDialog()
    {
        // Slides back to end, hides root and resets its position, fades the panel out, and only
        // then deactivates the whole object, which runs OnDisable and clears the rows.
        root.DOMove(end, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            ShortcutExtensions46.DOFade(panel, 0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        });
    }

    private void OnEnable()
    {
        // OpenDialog runs before Init, so the rows are built while the slide-in is already under
        // way.
        OpenDialog();
        Init();
    }

    private void OnDisable()
    {
        // Nulling both containers makes the next Init create new ones, so each opening starts from
        // fresh data.
        _achievement = null;
        _dailyAchievement = null;
        for (var i = 0; i < listItems.Count; i++)
        {
            Destroy(listItems[i]);
        }
        listItems.Clear();
        for (var i = 0; i < listDailyItems.Count; i++)
        {
            Destroy(listDailyItems[i]);
        }
        listDailyItems.Clear();
    }

    public void OnClickClose()
    {
        SoundManager.Play(Constant.SFX_CLICK_BUTTON);
        CloseDialog();
    }

    void Init()
    {
        // (0,1) scrolls to the top-left, so the list opens at its first row.
        scroll.normalizedPosition = new Vector2(0,1);
        if (_achievement == null)
            _achievement = new Achievements();
        if (_dailyAchievement == null)
            _dailyAchievement = new DailyAchievements();

        listItems = new List<GameObject>();
        listDailyItems = new List<GameObject>();
        achievementList = new List<BaseAchievement>();
        dailyAchievementList = new List<BaseAchievementDaily>();

        for (int i = 0; i < _achievement.GetAchievements.Length; i++)
        {
            BaseAchievement achievement = _achievement.GetAchievements[i];
            achievement.Update();
            achievementList.Add(achievement);
        }

        // Higher Progress comes first.
        achievementList.Sort(delegate (BaseAchievement x, BaseAchievement y)
        {
            // Progress is compared y against x, giving descending order. On a tie, Earned is
            // compared x against y, and because false sorts before true, unearned entries come
            // first. For example, progress 3 unearned, progress 3 earned and progress 1 come out
            // in that order. List.Sort is not stable, so entries equal on both keys can swap
            // places between openings.
            int byProgress = y.Progress().CompareTo(x.Progress());
            if (byProgress != 0)
                return byProgress;
            return x.Earned().CompareTo(y.Earned());
        });

        for (int i = 0; i < achievementList.Count; i++)
        {
            BaseAchievement achievement = achievementList[i];
            GameObject _item = Instantiate(achievementPrefab);
            _item.transform.SetParent(parentAchievement, false);
            // indexMission is the 1-based position after sorting, not the entry's index in the
            // container.
            _item.GetComponent<AchievementItem>().indexMission = i + 1;
            _item.GetComponent<AchievementItem>().SetAchievementInfo(this, achievement);
            listItems.Add(_item);
        }

        for (int i = 0; i < _dailyAchievement.GetDailyAchievements.Length; i++)
        {
            BaseAchievementDaily achievement = _dailyAchievement.GetDailyAchievements[i];
            achievement.Update();
            dailyAchievementList.Add(achievement);
        }


        dailyAchievementList.Sort(delegate (BaseAchievementDaily x, BaseAchievementDaily y)
        {
            int byProgress = y.Progress().CompareTo(x.Progress());
            if (byProgress != 0)
                return byProgress;
            return x.Earned().CompareTo(y.Earned());
        });

        for (int i = 0; i < dailyAchievementList.Count; i++)
        {
            BaseAchievementDaily achievement = dailyAchievementList[i];
            GameObject _item = Instantiate(dailyAchievementPrefab);
            _item.transform.SetParent(parentDailyAchievement, false);
            _item.GetComponent<DailyAchievementItem>().indexMission = i + 1;
            _item.GetComponent<DailyAchievementItem>().SetAchievementInfo(this, achievement);
            listDailyItems.Add(_item);
        }
    }

    private void Update()
    {
        // This runs only while the component is enabled, after OnEnable's Init has created the
        // containers and lists.
        for (int i = 0; i < _dailyAchievement.GetDailyAchievements.Length; i++)
        {
            BaseAchievementDaily achievement = _dailyAchievement.GetDailyAchievements[i];
            achievement.Update();
        }

        for (int i = 0; i < listDailyItems.Count; i++)
        {
            // Row i is given dailyAchievementList[i] again, so the order fixed by Init's sort
            // stays while progress values refresh. The list is not re-sorted here.
            BaseAchievementDaily achievement = dailyAchievementList[i];
            listDailyItems[i].GetComponent<DailyAchievementItem>().indexMission = i + 1;
            listDailyItems[i].GetComponent<DailyAchievementItem>().SetAchievementInfo(this, achievement);
        }
    }

    public bool OnNotificationAchievement()
    {
        // Creates the containers if they are missing, so this works without the panel ever having
        // been opened. Init reuses them if it runs before OnDisable clears them.
        if (_achievement == null)
            _achievement = new Achievements();
        if (_dailyAchievement == null)
            _dailyAchievement = new DailyAchievements();
        for (int i = 0; i < _achievement.GetAchievements.Length; i++)
        {
            _achievement.GetAchievements[i].Update();
            // Returns true at the first entry, main list before daily, that is Locked() yet not
            // Earned(). Entries after it are not updated on that call.
            if (_achievement.GetAchievements[i].Locked() && !_achievement.GetAchievements[i].Earned())
            {
                return true;
            }
        }
        for (int i = 0; i < _dailyAchievement.GetDailyAchievements.Length; i++)
        {
            _dailyAchievement.GetDailyAchievements[i].Update();
            if (_dailyAchievement.GetDailyAchievements[i].Locked() && !_dailyAchievement.GetDailyAchievements[i].Earned())
            {
                return true;
            }
        }

        return false;
    }

    public void GuiUnlockAchievement(string name, int amount)
    {
        GameObject rewardPrefab = Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
        rewardPrefab.transform.SetParent(canvas, false);
        // The reward carries an empty name and takes its object from GetGuiByName.
        rewardPrefab.GetComponent<Dialog_View>().InitReward(new GameStruct.CardRerward(0, String.Empty, GetGuiByName(name), amount));
    }



    public Sprite GetIconByName(string name)
    {
        for (int i = 0; i < achievementIconSprites.Length; i++)
        {
            if (achievementIconSprites[i].name == name)
            {
                return achievementIconSprites[i];
            }
        }
        // When no sprite has the given name, the first sprite is returned. An empty array makes
        // this index throw.
        return achievementIconSprites[0];
    }

    public Sprite GetRewardIconByName(string name)
    {
        for (int i = 0; i < rewardIconSprites.Length; i++)
        {
            if (rewardIconSprites[i].name == name)
            {
                return rewardIconSprites[i].icon;
            }
        }
        // Falls back to entry 0 in the same way as GetIconByName, here for the reward entry's
        // icon.
        return rewardIconSprites[0].icon;
    }

    public GameObject GetGuiByName(string name)
    {
        for (int i = 0; i < rewardIconSprites.Length; i++)
        {
            if (rewardIconSprites[i].name == name)
            {
                return rewardIconSprites[i].gui;
            }
        }
        // Falls back to the first entry's gui in the same way when no name matches.
        return rewardIconSprites[0].gui;
    }
}
