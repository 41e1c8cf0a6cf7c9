/*
 * Drives a two-tab upgrade dialog: the first tab lists four skills paid for with the shared potion
 * count, and the second lists three runes, each paid for with its own seed count. Opening slides
 * the root in and selects tab 0. Each tab keeps a cached index and prefs entry, set by
 * SetSkillDetail or SetDetailSeeds. The upgrade, select and detail handlers all read that cached
 * entry and its cost, so a detail refresh must run before them. Every upgrade ends by refreshing
 * the detail and firing the skill notification event, so badge checks such as OnNotificationSkill
 * run again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class Dialog_Skill : MonoBehaviour
{    
    [SerializeField] private Image panel;
    [SerializeField] private Transform root;
    /// <summary>
    /// Target of the slide tween; OpenDialog replaces its x with the camera's x each time, and
    /// CloseDialog slides back to this same point.
    /// </summary>
    [SerializeField] private Vector2 end;
    [SerializeField] private Color color;
    /// <summary>
    /// Highlight frames moved vertically to the chosen skill row; the _seed pair does the same on
    /// the rune tab.
    /// </summary>
    [SerializeField] private RectTransform ui_selected;
    [SerializeField] private RectTransform ui_selected_detail;
    [SerializeField] private RectTransform ui_selected_seed;
    [SerializeField] private RectTransform ui_selected_detail_seed;

    [SerializeField] GameObject tab1;
    [SerializeField] GameObject tab2;

    [SerializeField] Transform tfUpgradeButton;
    [SerializeField] Transform tfSelectButton;
    [SerializeField] Transform tfCloseButton;

    [SerializeField] Sprite[] ui_icons;
    [SerializeField] Image img_icon;
    [SerializeField] TextMeshProUGUI txt_name;
    [SerializeField] TextMeshProUGUI txt_desc;
    [SerializeField] Text txt_stat;
    [SerializeField] Text txt_cost;
    /// <summary>
    /// Per-skill slot images, swapped between ui_select and ui_unselect as skills are toggled;
    /// indexed the same way as GameStatic.SkillPrefs.
    /// </summary>
    [SerializeField] Image[] img_select;
    [SerializeField] Sprite ui_select;
    [SerializeField] Sprite ui_unselect;
    [SerializeField] Sprite ui_tab_selected;
    [SerializeField] Sprite ui_tab_unselected;
    [SerializeField] Image img_tab_1;
    [SerializeField] Image img_tab_2;
    [SerializeField] GameObject[] ico_selected;
    [SerializeField] Image img_btn_upgrade;
    [SerializeField] Sprite ui_btn_lock;
    [SerializeField] Sprite ui_btn_unlock;
    [SerializeField] Image img_icon_seed;
    [SerializeField] TextMeshProUGUI txt_name_seed;
    [SerializeField] Sprite gui_icon_seed_fire;
    [SerializeField] Sprite gui_icon_seed_water;
    [SerializeField] Sprite gui_icon_seed_wind;
    [SerializeField] TextMeshProUGUI txt_seed_desc;
    [SerializeField] Text txt_seed_stat;
    [SerializeField] Text txt_seed_cost;
    [SerializeField] Image img_icon_seed_cost;
    [SerializeField] GameObject[] ico_seed_selected;
    [SerializeField] Image img_btn_seed_upgrade;

    [SerializeField] TextMeshProUGUI[] txtSupportName;
    [SerializeField] TextMeshProUGUI[] txtRuneName;
    /// <summary>
    /// Base stat for each skill index 0 to 3, fed to Formula.CalcStatSkill with the skill's level;
    /// its length of four bounds the indices SetSkillDetail can take.
    /// </summary>
    int[] _baseStats = new int[] { 233, 64, 48, 180 };
    /// <summary>
    /// Cached values for the current skill and rune, recomputed by SetSkillDetail and
    /// SetDetailSeeds and then read by the upgrade handlers.
    /// </summary>
    int _statSkill;
    int _potionCost;
    int _diamondCost;
    int _seedCost;
    int _curIdx;
    int _curIdxSeed;
    SkillPrefs _skillPref;
    SeedPrefs _seedPref;

    void OpenDialog()
    {
        // The slide point follows the camera horizontally but keeps its configured height, and
        // root starts at that x with its own y, so the move below is vertical only.
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);

        root.gameObject.SetActive(true);
        // Resets the panel colour, so the fade always starts from the configured colour even if a
        // previous close faded it out.
        panel.color = color;
        // With From(), the tween starts root at end and brings it back to the position just set.
        // Only after it lands does the panel fade to half alpha and tutorial 28 appear at the
        // upgrade button, with OnClickUpgrade passed to it.
        root.DOMove(end, 0.5f).From().SetEase(Ease.OutBack).OnComplete(() =>
        {
            panel.DOFade(0.5f, 0.5f);
            SceneWidget.Instance.tutorials.GetTutorial(28).Show( OnClickUpgrade, tfUpgradeButton.position, new Vector2(150, 80));
        });
    }

    void CloseDialog()
    {
        // Slides root back out to the same end point. Afterwards root is hidden, its position is
        // reset and the panel fades to zero before the whole dialog object is deactivated.
        root.DOMove(end, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            panel.DOFade(0, 0.5f).OnComplete(()=> 
            {
                gameObject.SetActive(false);
            });
            // Tutorial
            SceneWidget.Instance.ShowTutorial31();
        });
    }

    /// <summary>
    /// Fills the static row labels once; the keys are built 1-based, so index 0 reads
    /// skillDialog_txt_NameSkill1 and the rune rows read NameRune1 to NameRune3.
    /// </summary>
    private void Start() {
        //update localization
        for(int i = 0; i < 4; i++)
        {
            txtSupportName[i].text = I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameSkill" + (i+1));            
        }
        for (int i = 0; i < 3; i++)
        {
            txtRuneName[i].text = I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameRune" + (i+1));            
        }
    }

    /// <summary>
    /// Runs on every activation, so each time the dialog opens it replays the slide-in and resets
    /// to the skill tab with skill 0 in detail.
    /// </summary>
    void OnEnable()
    {
        OpenDialog();
        OnClickSelectTab(0);
    }

    public void OnClickExit()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    /// <summary>
    /// True when any skill is affordable: a locked skill needs only enough potion for its unlock
    /// cost, and an unlocked one must also be below level 60. Only potion count and the level cap
    /// are checked; the star requirements in OnClickUpgrade are not consulted.
    /// </summary>
    public bool OnNotificationSkill()
    {
        for (int i = 0; i < GameStatic.SkillPrefs.Length; i++)
        {
            int skillCost = Formula.CalcPotionSkill(GameStatic.SkillPrefs[i].Level);
            if (GameStatic.SkillPrefs[i].Unlock == 0)
            {
                if (GameStatic.Potion >= skillCost)
                    return true;
            }
            else
            if (GameStatic.SkillPrefs[i].Level < 60 && GameStatic.Potion >= skillCost)
            {
                return true;
            }            
        }
        return false;
    }

    /// <summary>
    /// Same test for runes, but each rune is paid from its own seed count. Cost is round(12 ×
    /// (level+1)^1.1): level 0 costs 12, level 1 costs round(25.72) = 26, and level 9 costs
    /// round(151.07) = 151.
    /// </summary>
    public bool OnNotificationSeed()
    {
        for (int i = 0; i < GameStatic.SeedPrefs.Length; i++)
        {
            int costSeed = Mathf.RoundToInt(12f * Mathf.Pow(GameStatic.SeedPrefs[i].level + 1, 1.1f));
            if (GameStatic.SeedPrefs[i].unlock == 0)
            {
                if (GameStatic.SeedPrefs[i].seed >= costSeed)
                    return true;
            }
            else
            if (GameStatic.SeedPrefs[i].level < 60 && GameStatic.SeedPrefs[i].seed >= costSeed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends the level number to the localized label, or "Max" once the level reaches 60, for
    /// example "Name  Level: 12".
    /// </summary>
    void SetTextName(string label)
    {
        if (_skillPref.Level < 60)
            txt_name.text = label + _skillPref.Level;
        else
            txt_name.text = label + "Max";
    }

    /// <summary>
    /// Caches the chosen skill's prefs entry, stat and costs, then redraws the detail panel.
    /// Indices outside 0 to 3 would fail on _baseStats before any branch runs.
    /// </summary>
    void SetSkillDetail(int idx)
    {
        _curIdx = idx;
        _skillPref = GameStatic.SkillPrefs[_curIdx];
        _statSkill = Formula.CalcStatSkill(_baseStats[_curIdx], _skillPref.Level);
        _potionCost = Formula.CalcPotionSkill(_skillPref.Level);
        _diamondCost = Formula.CalcDiamondSkill(_skillPref.Level);

        // Rows are stacked at y = 140, 45, -45 and -140 for indices 0 to 3, and both highlight
        // frames move to the chosen row.
        if (_curIdx == 0)
        {
            ui_selected.anchoredPosition = new Vector2(-1, 140);
            ui_selected_detail.anchoredPosition = new Vector2(-13.5f, 140);
            SetTextName(I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameSkill" + (_curIdx + 1)) + "  " + I2.Loc.ScriptLocalization.Get("skillDialog_txt_Level") + ": ");
            // The localized description holds a {0} placeholder that receives the computed stat,
            // wrapped in a red rich-text colour tag.
            txt_desc.text = string.Format(I2.Loc.ScriptLocalization.Get("skillDialog_txt_DesSkill" + (_curIdx + 1)), "<color=red>" + _statSkill + "</color>");
        }
        else
        if (_curIdx == 1)
        {
            ui_selected.anchoredPosition = new Vector2(-1, 45);
            ui_selected_detail.anchoredPosition = new Vector2(-13.5f, 45);
            SetTextName(I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameSkill" + (_curIdx + 1)) + "  " + I2.Loc.ScriptLocalization.Get("skillDialog_txt_Level") + ": ");
            txt_desc.text = string.Format(I2.Loc.ScriptLocalization.Get("skillDialog_txt_DesSkill" + (_curIdx + 1)), "<color=red>" + _statSkill + "</color>");
        }
        else
        if (_curIdx == 2)
        {
            ui_selected.anchoredPosition = new Vector2(-1, -45);
            ui_selected_detail.anchoredPosition = new Vector2(-13.5f, -45);
            SetTextName(I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameSkill" + (_curIdx + 1)) + "  " + I2.Loc.ScriptLocalization.Get("skillDialog_txt_Level") + ": ");
            txt_desc.text = string.Format(I2.Loc.ScriptLocalization.Get("skillDialog_txt_DesSkill" + (_curIdx + 1)), "<color=red>" + _statSkill + "</color>");
        }
        else
        if (_curIdx == 3)
        {
            ui_selected.anchoredPosition = new Vector2(-1, -140);
            ui_selected_detail.anchoredPosition = new Vector2(-13.5f, -140);
            SetTextName(I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameSkill" + (_curIdx + 1)) + "  " + I2.Loc.ScriptLocalization.Get("skillDialog_txt_Level") + ": ");
            txt_desc.text = string.Format(I2.Loc.ScriptLocalization.Get("skillDialog_txt_DesSkill" + (_curIdx + 1)), "<color=red>" + _statSkill + "</color>");
        }

        img_icon.sprite = ui_icons[_curIdx];

        // The count and the cost are both green when affordable; otherwise the held amount and
        // slash turn red while the cost stays green.
        if (GameStatic.Potion >= _potionCost)
            txt_cost.text = "<color=green>" + GameStatic.Potion + "</color><color=green> / " + _potionCost + "</color>";
        else
            txt_cost.text = "<color=red>" + GameStatic.Potion + " / </color><color=green>" + _potionCost + "</color>";

        // Picks the button sprite. A locked skill shows the unlock sprite whenever potion covers
        // the cost. An unlocked skill also needs to be below level 60; star requirements do not
        // affect the sprite.
        if (_skillPref.Unlock == 0)
        {
            if (GameStatic.Potion < _potionCost)
            {
                img_btn_upgrade.sprite = ui_btn_lock;
            }
            else
            {
                img_btn_upgrade.sprite = ui_btn_unlock;
            }
        }
        else
        if (_skillPref.level < 60 && GameStatic.Potion >= _potionCost)
        {
            img_btn_upgrade.sprite = ui_btn_unlock;
        }
        else
        {
            img_btn_upgrade.sprite = ui_btn_lock;
        }
    }

    void SetTextNameSeed(string label)
    {
        if (_seedPref.level < 60)
            txt_name_seed.text = label + _seedPref.level;
        else
            txt_name_seed.text = label + "Max";
    }

    /// <summary>
    /// Rune version of SetSkillDetail. It caches the entry and its seed cost using the same formula
    /// as OnNotificationSeed, so the badge and the panel agree on prices.
    /// </summary>
    void SetDetailSeeds(int idx)
    {
        _curIdxSeed = idx;
        _seedPref = GameStatic.SeedPrefs[_curIdxSeed];
        _seedCost = Mathf.RoundToInt(12f * Mathf.Pow(_seedPref.level + 1, 1.1f));

        // Rows reuse the skill tab's y positions 140, 45 and -45. Each rune also sets both the
        // header icon and the cost icon to its own sprite.
        if (idx == 0)
        {
            ui_selected_seed.anchoredPosition = new Vector2(-1, 140);
            ui_selected_detail_seed.anchoredPosition = new Vector2(-13.5f, 140);
            img_icon_seed.sprite = gui_icon_seed_fire;
            img_icon_seed_cost.sprite = gui_icon_seed_fire;
            SetTextNameSeed(I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameRune" + (idx + 1)) + "  " + I2.Loc.ScriptLocalization.Get("skillDialog_txt_Level") + ": ");
            txt_seed_desc.text = I2.Loc.ScriptLocalization.Get("skillDialog_txt_DesRune" + (idx + 1));
            // The bonus shown scales with level: fire gives level × 2 damage, water gives level
            // defence, and wind gives level × 24 health. At level 5 these read +10, +5 and +120.
            txt_seed_stat.text = string.Format(I2.Loc.ScriptLocalization.Get("skillDialog_txt_Damage"), "<color=green>+" + (_seedPref.level * 2) + "</color>");
        }
        else
        if (idx == 1)
        {
            ui_selected_seed.anchoredPosition = new Vector2(-1, 45);
            ui_selected_detail_seed.anchoredPosition = new Vector2(-13.5f, 45);
            img_icon_seed.sprite = gui_icon_seed_water;
            img_icon_seed_cost.sprite = gui_icon_seed_water;
            SetTextNameSeed(I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameRune" + (idx + 1)) + "  " + I2.Loc.ScriptLocalization.Get("skillDialog_txt_Level") + ": ");
            txt_seed_desc.text = I2.Loc.ScriptLocalization.Get("skillDialog_txt_DesRune" + (idx + 1));
            txt_seed_stat.text = string.Format(I2.Loc.ScriptLocalization.Get("skillDialog_txt_Def"), "<color=green>+" + (_seedPref.level) + "</color>");
        }
        else
        if (idx == 2)
        {
            ui_selected_seed.anchoredPosition = new Vector2(-1, -45);
            ui_selected_detail_seed.anchoredPosition = new Vector2(-13.5f, -45);
            img_icon_seed.sprite = gui_icon_seed_wind;
            img_icon_seed_cost.sprite = gui_icon_seed_wind;
            SetTextNameSeed(I2.Loc.ScriptLocalization.Get("skillDialog_txt_NameRune" + (idx + 1)) + "  " + I2.Loc.ScriptLocalization.Get("skillDialog_txt_Level") + ": ");
            txt_seed_desc.text = I2.Loc.ScriptLocalization.Get("skillDialog_txt_DesRune" + (idx + 1));
            txt_seed_stat.text = string.Format(I2.Loc.ScriptLocalization.Get("skillDialog_txt_Health"), "<color=green>+" + (_seedPref.level * 24) + "</color>");
        }        

        if (_seedPref.seed >= _seedCost)
            txt_seed_cost.text = "<color=green>" + _seedPref.seed + "</color><color=green> / " + _seedCost + "</color>";
        else
            txt_seed_cost.text = "<color=red>" + _seedPref.seed + " / </color><color=green>" + _seedCost + "</color>";

        // Enabled only when the rune's seeds cover the cost and its level is below 60; locked
        // runes follow the same rule as unlocked ones.
        if (_seedPref.seed >= _seedCost)
        {
            if (_seedPref.level < 60)
            {
                img_btn_seed_upgrade.sprite = ui_btn_unlock;
            }
            else
            {
                img_btn_seed_upgrade.sprite = ui_btn_lock;
            }
        }
        else
        {
            img_btn_seed_upgrade.sprite = ui_btn_lock;
        }
    }

    /// <summary>
    /// With -1, turns on the marker of each rune that is both unlocked and selected, to restore the
    /// tab on opening. With a real index, toggles that rune, keeping at most one selected.
    /// </summary>
    void SetSeedSelected(int idx)
    {
        if (idx == -1)
        {
            for (int i = 0; i < GameStatic.SeedPrefs.Length; i++)
            {
                if (GameStatic.SeedPrefs[i].unlock == 1 && GameStatic.SeedPrefs[i].selected == 1)
                {
                    ico_seed_selected[i].SetActive(true);
                }
            }
        }
        else
        {
            // A locked rune cannot be chosen, so clicking it forces it to unselected.
            if (_seedPref.unlock == 0)
            {
                _seedPref.selected = 0;
                ico_seed_selected[idx].SetActive(false);
            }
            else
            {
                // Clears every other selected rune before toggling this one. The loop is fixed at
                // three, matching the three rune rows and markers.
                for (int i = 0; i < 3; i++)
                {
                    if (i != idx)
                    {
                        if (GameStatic.SeedPrefs[i].selected == 1)
                        {
                            GameStatic.SeedPrefs[i].selected = 0;                            
                            ico_seed_selected[i].SetActive(false);
                        }
                    }
                }

                if (_seedPref.selected == 0)
                {
                    _seedPref.selected = 1;                    
                    ico_seed_selected[idx].SetActive(true);
                }
                else
                {
                    _seedPref.selected = 0;                    
                    ico_seed_selected[idx].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Swaps tab sprites and visibility. Each tab also starts on row 0 and redraws its selection
    /// markers from saved state.
    /// </summary>
    public void OnClickSelectTab(int idx)
    {
        SoundManager.Play("ButtonClickSFX2");
        if (idx == 0)
        {
            img_tab_1.sprite = ui_tab_selected;
            img_tab_2.sprite = ui_tab_unselected;
            SetSkillDetail(0);
            SetSkillSelected(-1);
            tab1.SetActive(true);
            tab2.SetActive(false);            
        }
        else
        if (idx == 1)
        {
            img_tab_1.sprite = ui_tab_unselected;
            img_tab_2.sprite = ui_tab_selected;
            SetDetailSeeds(0);
            SetSeedSelected(-1);
            tab1.SetActive(false);
            tab2.SetActive(true);
        }
    }

    /// <summary>
    /// With -1, restores the markers for skills that are unlocked and selected. With an index,
    /// toggles an unlocked skill while keeping at most two selected; clicks on locked skills are
    /// ignored.
    /// </summary>
    void SetSkillSelected(int idx)
    {
        if (idx == -1)
        {
            for (int i = 0; i < GameStatic.SkillPrefs.Length; i++)
            {
                if (GameStatic.SkillPrefs[i].Unlock == 1 && GameStatic.SkillPrefs[i].Selected == 1)
                {
                    img_select[i].sprite = ui_select;
                    ico_selected[i].SetActive(true);
                }
            }
        }
        else
        {
            if (_skillPref.Unlock == 1)
            {
                if (_skillPref.Selected == 0)
                {
                    // When two skills are already selected, one of them is dropped at random to
                    // make room. Candidates are drawn from 0 to 3 and removed as they fail, until
                    // a selected skill other than idx is found.
                    if (CheckSelectedSkillMaximum())
                    {
                        List<int> candidates = Enumerable.Range(0, 4).ToList<int>();

                        while(candidates.Count != 0)
                        {
                            int candidate = candidates[Random.Range(0, candidates.Count)];
                            if (candidate != idx && GameStatic.SkillPrefs[candidate].Selected == 1)
                            {
                                GameStatic.SkillPrefs[candidate].Selected = 0;
                                img_select[candidate].sprite = ui_unselect;
                                ico_selected[candidate].SetActive(false);
                                break;
                            }
                            candidates.Remove(candidate);
                        }
                    }

                    // Runs after any eviction, so the count never exceeds two once this skill is
                    // added.
                    _skillPref.Selected = 1;
                    img_select[idx].sprite = ui_select;
                    ico_selected[idx].SetActive(true);
                }
                else
                {
                    _skillPref.Selected = 0;
                    img_select[idx].sprite = ui_unselect;
                    ico_selected[idx].SetActive(false);
                }
            }
        }
    }

    public void OnClickShowDetail(int idx)
    {
        SoundManager.Play("ButtonClickSFX2");
        SetSkillDetail(idx);
    }

    /// <summary>
    /// Callback handed to tutorial 29: selects skill 0, then after 0.2 seconds shows tutorial 30 at
    /// the close button with OnClickExit.
    /// </summary>
    void OnClickSelect0() 
    {
        OnClickSelect(0);
        StartCoroutine(CoroutineUtils.WaitSeconds(0.2f, () =>
         {
             SceneWidget.Instance.tutorials.GetTutorial(30).Show(OnClickExit, tfCloseButton.position, new Vector2(90, 90));
         }));
    }
    /// <summary>
    /// Both the detail refresh and the toggle are needed, because SetSkillSelected reads
    /// _skillPref, which only SetSkillDetail updates.
    /// </summary>
    public void OnClickSelect(int idx)
    {
        SoundManager.Play("ButtonClickSFX2");
        SetSkillDetail(idx);
        SetSkillSelected(idx);        
    }

    /// <summary>
    /// Unlocking costs potion and sets level 1. Past that, levels below 19 need only potion. Higher
    /// levels also need a star total that steps up with the level band: 9 stars for 19 to 23, 30
    /// for 24 to 28, and so on up to 230 for level 59. Level 60 only shows a message.
    /// </summary>
    public void OnClickUpgrade()
    {
        SoundManager.Play("ButtonClickSFX2");
        if (_skillPref.Unlock == 0)
        {
            if (GameStatic.Potion >= _potionCost)
            {
                GameStatic.Potion -= _potionCost;
                _skillPref.Unlock = 1;
                _skillPref.Level = 1;

                // Tutorial 29 is shown after a short delay, pointing at the select button with
                // OnClickSelect0 passed to it.
                StartCoroutine(CoroutineUtils.WaitSeconds(0.2f, () =>
                { 
                    SceneWidget.Instance.tutorials.GetTutorial(29).Show(OnClickSelect0, tfSelectButton.position, new Vector2(70, 70));
                }));
            }
            else
            {
                Utils.ShowToast("Not enough potion of skill to unlock");
            }
        }
        else
        if (_skillPref.Level < 19)
        {
            UpgradeLevelSkill();
        }
        else
        if (_skillPref.Level >= 19 && _skillPref.Level < 24)
        {
            UpgradeSkillWithStar(9);            
        }
        else
        if (_skillPref.Level >= 24 && _skillPref.Level < 29)
        {
            UpgradeSkillWithStar(30);            
        }
        else
        if (_skillPref.Level >= 29 && _skillPref.Level < 34)
        {
            UpgradeSkillWithStar(50);            
        }
        else
        if (_skillPref.Level >= 34 && _skillPref.Level < 39)
        {
            UpgradeSkillWithStar(90);            
        }
        else
        if (_skillPref.Level >= 39 && _skillPref.Level < 44)
        {
            UpgradeSkillWithStar(115);            
        }
        else
        if (_skillPref.Level >= 44 && _skillPref.Level < 54)
        {
            UpgradeSkillWithStar(130);            
        }
        else
        if (_skillPref.Level >= 54 && _skillPref.Level < 59)
        {
            UpgradeSkillWithStar(190);            
        }
        else
        if (_skillPref.Level == 59)
        {
            UpgradeSkillWithStar(230);            
        }
        else
        {
            Utils.ShowToast("Level is maximum.", 480, 50);
        }
        // Runs whether or not the upgrade happened, so the cost, level text and button sprite
        // reflect the new potion count and level.
        SetSkillDetail(_curIdx);
        EventManager.TriggerEvent(EventID.Notification.Skill, null);
    }

    /// <summary>
    /// Stars are a threshold that is checked but not spent; only potion is deducted, inside
    /// UpgradeLevelSkill.
    /// </summary>
    void UpgradeSkillWithStar(int star)
    {
        if (GameStatic.Star >= star)
        {
            UpgradeLevelSkill();
        }
        else
        {
            Utils.ShowToast("Requirement " + star + " star to upgrade level " + (_skillPref.Level + 1));
        }
    }

    /// <summary>
    /// Spends the cost cached by the last SetSkillDetail, which was priced for the level before
    /// this increment. OnClickUpgrade refreshes it right after, so the next click uses the new
    /// level's price.
    /// </summary>
    void UpgradeLevelSkill()
    {
        if (_skillPref.Level < 60)
        {
            if (GameStatic.Potion >= _potionCost)
            {
                _skillPref.Level++;
                GameStatic.Potion -= _potionCost;
            }
            else
            {
                Utils.ShowToast("Not enough potion of skill to upgrade");
            }
        }        
    }

    /// <summary>
    /// Counts every skill flagged as selected, whether or not it is unlocked; two or more counts as
    /// full.
    /// </summary>
    bool CheckSelectedSkillMaximum()
    {
        int selectedCount = 0;
        for (int i = 0; i < GameStatic.SkillPrefs.Length; i++)
        {
            if (GameStatic.SkillPrefs[i].Selected == 1)
            {
                selectedCount += 1;
            }
        }

        if (selectedCount >= 2)
        {
            return true;
        }

        return false;
    }

    public void OnClickShowSeedDetail(int idx)
    {
        SoundManager.Play("ButtonClickSFX2");
        SetDetailSeeds(idx);
    }

    /// <summary>
    /// Refreshes the cached rune before toggling, because SetSeedSelected reads _seedPref.
    /// </summary>
    public void OnClickSelectSeed(int idx)
    {
        SoundManager.Play("ButtonClickSFX2");
        SetDetailSeeds(idx);
        SetSeedSelected(idx);        
    }

    /// <summary>
    /// Mirrors OnClickUpgrade with the same level bands and star thresholds, but every cost comes
    /// out of the rune's own seed count instead of the shared potion.
    /// </summary>
    public void OnClickUpgradeSeed()
    {
        SoundManager.Play("ButtonClickSFX2");
        if (_seedPref.unlock == 0)
        {
            if (_seedPref.seed >= _seedCost)
            {
                // Unlocking pays the level-0 price, 12 seeds, and sets level 1 in one step.
                _seedPref.seed -= _seedCost;
                _seedPref.unlock = 1;
                _seedPref.level = 1;
            }
            else
            {
                Utils.ShowToast("Not enough seed item to unlock");
            }
        }
        else 
        if (_seedPref.level < 19)
        {
            UpgradeSeedLevel();
        }
        else
        if (_seedPref.level >= 19 && _seedPref.level < 24)
        {
            UpgradeSeedWithStar(9);            
        }
        else
        if (_seedPref.level >= 24 && _seedPref.level < 29)
        {
            UpgradeSeedWithStar(30);            
        }
        else
        if(_seedPref.level >= 29 && _seedPref.level < 34)
        {
            UpgradeSeedWithStar(50);            
        }
        else
        if (_seedPref.level >= 34 && _seedPref.level < 39)
        {
            UpgradeSeedWithStar(90);            
        }
        else
        if (_seedPref.level >= 39 && _seedPref.level < 44)
        {
            UpgradeSeedWithStar(115);            
        }
        else
        if (_seedPref.level >= 44 && _seedPref.level < 54)
        {
            UpgradeSeedWithStar(130);            
        }
        else
        if (_seedPref.level >= 54 && _seedPref.level < 59)
        {
            UpgradeSeedWithStar(190);            
        }
        else
        if (_seedPref.level == 59)
        {
            UpgradeSeedWithStar(230);            
        }
        else
        {
            Utils.ShowToast("Level is maximum.", 480, 50);
        }
        SetDetailSeeds(_curIdxSeed); SetDetailSeeds(_curIdxSeed);
        EventManager.TriggerEvent(EventID.Notification.Skill, null);
    }

    /// <summary>
    /// As with skills, the star total is only compared against the band's threshold and is never
    /// deducted.
    /// </summary>
    void UpgradeSeedWithStar(int star)
    {
        if (GameStatic.Star >= star)
        {
            UpgradeSeedLevel();
        }
        else
        {
            Utils.ShowToast("Requirement " + star + " star to upgrade level " + (_seedPref.level + 1));
        }
    }

    /// <summary>
    /// Pays with the _seedCost cached by SetDetailSeeds for the current level. For example, going
    /// from level 1 to 2 spends 26 seeds. No level check is made here, because OnClickUpgradeSeed
    /// routes level 60 to the maximum message before reaching it.
    /// </summary>
    void UpgradeSeedLevel()
    {
        if (_seedPref.seed >= _seedCost)
        {
            _seedPref.level++;
            _seedPref.seed -= _seedCost;
        }
        else
        {
            Utils.ShowToast("Not enough seed item to upgrade");
        }
    }
}
