/*
 * Runs the treasure dialog with three chests: two timed chests that become free after a wait and
 * can otherwise be bought with diamonds, and a 2500-diamond chest that grants twenty draws. On
 * enable the panel slides in and either starts a tutorial step that makes a chest free or starts
 * Init. Init fetches the time from OnlineTimeUrl and subtracts the stored claim times to resume
 * each countdown. Update then lowers the remaining seconds each frame once _isReady is set. A free
 * claim grants a random reward shown in a spawned Dialog_View, and RestartChestWait stores the new
 * claim time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
using System.Globalization;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Dialog_Treasure : MonoBehaviour
{
    #region Inspector
    [SerializeField] private Transform canvasParent;
    [SerializeField] private Image panel;
    [SerializeField] private Transform root;
    /// <summary>
    /// Slide target; its x is replaced with the camera's x on each open, so only the y set in the
    /// Inspector matters.
    /// </summary>
    [SerializeField] private Vector2 end;
    [SerializeField] private Color color;
    [SerializeField] private SceneWidget sceneWidget;
    [SerializeField] private Text txtTime1;
    [SerializeField] private Text txtTime2;
    [SerializeField] private GameObject LoadingPanel;
    [SerializeField] private Text txtMessage;
    [SerializeField] private Text txtButton1;
    [SerializeField] private Text txtButton2;
    [SerializeField] private Transform tfSilverTreasure;
    [SerializeField] private Transform tfGoldTreasure;
    [SerializeField] private Transform tfCloseButton;
    #endregion
    #region Member variables
    private const string PREFIX_LOADING = "Please Wait";
    /// <summary>
    /// Only when this is true does Init fetch the time and set _isReady, which Update needs before
    /// it counts down.
    /// </summary>
    [SerializeField] private bool UseOnlineTime;
    [SerializeField] private string OnlineTimeUrl;
    /// <summary>
    /// Trailing dots of the loading message; the wait loops add one dot every 0.25 s and clear it
    /// after five.
    /// </summary>
    [SerializeField] private string text;
    /// <summary>
    /// The _last fields hold the stored claim times, the _now fields the server time, the _diff
    /// fields the time elapsed since each claim, and the _cur fields the remaining wait that Update
    /// checks.
    /// </summary>
    private DateTime _lastDateTime1;
    private DateTime _lastDateTime2;
    private DateTime _nowDateTime1;
    private DateTime _nowDateTime2;
    private TimeSpan _diffTime1;
    private TimeSpan _diffTime2;
    private TimeSpan _curTime1;
    private TimeSpan _curTime2;
    private bool _isReady;
    /// <summary>
    /// Seconds: 360 = 6 min ("06:00") and 72000 = 20 h ("20:00:00"). Update lowers both by frame
    /// time while the countdown is running; ResetTime1 and ResetTime2 restore them for a new wait.
    /// </summary>
    private float maxTime1 = 360;
    private float maxTime2 = 72000;
    /// <summary>
    /// Set when a chest's wait has run out or a tutorial step opens it; OnClickTreasure1 and
    /// OnClickTreasure2 then grant that chest without diamonds.
    /// </summary>
    private bool _isFree1;
    private bool _isFree2;
    private float _timeCount;
    #endregion
    #region Dialog
    /// <summary>
    /// Puts root at the camera's x, then DOMove(...).From() slides it from end to that spot, so the
    /// motion runs along y from end.y to root's own y. The panel fades to half alpha only after the
    /// slide ends.
    /// </summary>
    private void OpenDialog()
    {
        end = new Vector2(Camera.main.transform.position.x, end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;
        root.DOMove(end, .5f).From().SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panel.DOFade(.5f, .5f).SetUpdate(true);
        });
    }

    /// <summary>
    /// Slides root back to end; on arrival root is hidden and moved to the origin, so the next open
    /// slides from end.y to y 0, and the panel fades before the whole object is disabled.
    /// </summary>
    private void CloseDialog()
    {
        // SetUpdate(true) runs the slide-out and its fade on unscaled time, so they still play
        // while Time.timeScale is 0.
        root.DOMove(end, .5f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            root.position = Vector2.zero;
            panel.DOFade(0, .5f).SetUpdate(true).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
            // Tutorial steps 16 and 27 are offered once the panel has left the screen.
            sceneWidget.ShowTutorial16();
            sceneWidget.ShowTutorial27();
        });
        // Runs as soon as closing starts, before the slide-out finishes.
        DataManager.Instance.SaveGame();
    }
    #endregion
    #region Utilitys
    private void Save1(DateTime _time1)
    {
        // Written in the sortable form, which DateTime.Parse reads back in any culture.
        PlayerPrefs.SetString("_lastDateTime1", _time1.ToString("s", CultureInfo.InvariantCulture));
    }
    /// <summary>
    /// Leaves _lastDateTime1 unchanged when no key exists; on a first run that is
    /// default(DateTime), so the elapsed time far exceeds 360 s and the chest shows as free.
    /// </summary>
    private void Load1()
    {
        if (PlayerPrefs.HasKey("_lastDateTime1"))
        {
            _lastDateTime1 = DateTime.Parse(PlayerPrefs.GetString("_lastDateTime1"));
        }
    }
    private void Save2(DateTime _time2)
    {
        PlayerPrefs.SetString("_lastDateTime2", _time2.ToString("s", CultureInfo.InvariantCulture));
    }
    private void Load2()
    {
        if (PlayerPrefs.HasKey("_lastDateTime2"))
        {
            _lastDateTime2 = DateTime.Parse(PlayerPrefs.GetString("_lastDateTime2"));
        }
    }
    /// <summary>
    /// The loading panel is optional; both helpers do nothing when it is not assigned.
    /// </summary>
    private void ShowLoadingPanel()
    {
        if (LoadingPanel != null)
        {
            LoadingPanel.SetActive(true);
        }
    }
    private void HideLoadingPanel()
    {
        if (LoadingPanel != null)
        {
            LoadingPanel.SetActive(false);
        }
    }
    #endregion
    #region Core
    /// <summary>
    /// At most one path runs. A pending step 13 (after 11) makes the silver chest free after 0.67 s
    /// and points at it; step 24 (after 22) does the same for the gold chest; only otherwise does
    /// Init resume the timers.
    /// </summary>
    private void OnEnable()
    {
        OpenDialog();
        if (!sceneWidget.tutorials.GetTutorial(13).IsComplete && sceneWidget.tutorials.GetTutorial(11).IsComplete)
        {
            StartCoroutine(CoroutineUtils.WaitSeconds(.67f, () =>
            {
                _isFree1 = true;
                txtTime1.gameObject.SetActive(false);
                txtButton1.text = "Free";
                // Completing this step calls GetTreasureGaren, a fixed reward, instead of the
                // random chest roll.
                sceneWidget.tutorials.GetTutorial(13).Show(GetTreasureGaren, tfSilverTreasure.position, new Vector2(210, 100));
            }));
        }
        else if (!sceneWidget.tutorials.GetTutorial(24).IsComplete && sceneWidget.tutorials.GetTutorial(22).IsComplete)
        {
            StartCoroutine(CoroutineUtils.WaitSeconds(.67f, () =>
            {
                _isFree2 = true;
                txtTime2.gameObject.SetActive(false);
                txtButton2.text = "Free";
                sceneWidget.tutorials.GetTutorial(24).Show(GetGoldTreasure, tfGoldTreasure.position, new Vector2(200, 90));
            }));
        }
        else
        {
            StartCoroutine(Init());
        }
    }
    /// <summary>
    /// Points step 15 at the close button with OnClickClose as its action, unless it is complete;
    /// Tutorial26 does the same for step 26.
    /// </summary>
    public void Tutorial15()
    {
        if (!sceneWidget.tutorials.GetTutorial(15).IsComplete)
            sceneWidget.tutorials.GetTutorial(15).Show(OnClickClose, tfCloseButton.position, new Vector2(90, 90));
    }
    public void Tutorial26()
    {
        if (!sceneWidget.tutorials.GetTutorial(26).IsComplete)
            sceneWidget.tutorials.GetTutorial(26).Show(OnClickClose, tfCloseButton.position, new Vector2(90, 90));
    }
    /// <summary>
    /// Restores both claim times; with online time enabled it resets both chests to paid, polls the
    /// request while animating the message, and takes server time minus each claim as the elapsed
    /// time. Example: a claim 100 s before the server time gives 360 - 100 = 260 s, shown as 04:20.
    /// </summary>
    IEnumerator Init()
    {
        Load1();
        Load2();
        _isReady = false;
        if (UseOnlineTime)
        {
            ShowLoadingPanel();
            // Resetting first clears any free state left from an earlier opening; SetTimeToText1
            // and SetTimeToText2 mark a chest free again if its wait is over.
            ResetTime1();
            ResetTime2();
            WWW www = new WWW(OnlineTimeUrl);
            while (!www.isDone)
            {
                if (text.Length >= 5)
                {
                    text = string.Empty;
                }
                else
                {
                    text += ".";
                }
                txtMessage.text = PREFIX_LOADING + text;
                yield return new WaitForSeconds(.25f);
            }
            // A body that is not a date takes the failed-request branch.
            if (string.IsNullOrEmpty(www.error) && DateTime.TryParse(www.text, out _))
            {
                // Both now-times come from the same server reading.
                _nowDateTime1 = DateTime.Parse(www.text);
                _nowDateTime2 = DateTime.Parse(www.text);
                _diffTime1 = _nowDateTime1.Subtract(_lastDateTime1);
                _diffTime2 = _nowDateTime2.Subtract(_lastDateTime2);
                SetTimeToText1();
                SetTimeToText2();
            }
            else
            {
                // Without a server time the labels show the full waits and both chests stay paid.
                txtTime1.text = "06:00";
                txtTime2.text = "20:00:00";
            }
            // Set after either branch, which lets Update start counting.
            _isReady = true;
            HideLoadingPanel();
        }
    }

    /// <summary>
    /// Restarts the wait of chest 1 or 2 after a free claim: the chest goes back to paid, the
    /// server time is fetched as in Init and saved as the new claim time. Any other type only shows
    /// and hides the loading panel.
    /// </summary>
    IEnumerator RestartChestWait(int type)
    {
        ShowLoadingPanel();
        if (type == 1)
            ResetTime1();
        else if (type == 2)
            ResetTime2();
        WWW www = new WWW(OnlineTimeUrl);
        while (!www.isDone)
        {
            if (text.Length >= 5)
            {
                text = string.Empty;
            }
            else
            {
                text += ".";
            }
            txtMessage.text = PREFIX_LOADING + text;
            yield return new WaitForSeconds(.25f);
        }
        if (string.IsNullOrEmpty(www.error) && DateTime.TryParse(www.text, out _))
        {
            DateTime serverTime = DateTime.Parse(www.text);
            if (type == 1)
            {
                Save1(serverTime);
                // A time minus itself is zero elapsed, so with maxTime1 just reset to 360 the
                // label shows the full 06:00.
                _diffTime1 = serverTime.Subtract(serverTime);
                SetTimeToText1();
            }
            else if (type == 2)
            {
                Save2(serverTime);
                _diffTime2 = serverTime.Subtract(serverTime);
                SetTimeToText2();
            }
        }
        else {
            if (type == 1)
            {
                // Device clock is stored in place of server time when the request fails or its
                // body is not a date.
                Save1(DateTime.Now);
                txtTime1.text = "06:00";
            }
            else if (type == 2)
            {
                Save2(DateTime.Now);
                txtTime2.text = "20:00:00";
            }
        }
        HideLoadingPanel();
    }

    /// <summary>
    /// Remaining = (long)maxTime1 minus elapsed seconds, with maxTime1 cut to whole seconds first.
    /// A negative elapsed time, as when the stored claim lies ahead of the clock, leaves label and
    /// state unchanged. At zero or below the timer label is hidden and the chest becomes free. Only
    /// minutes and seconds are shown, which fits a wait of at most 360 s.
    /// </summary>
    private void SetTimeToText1()
    {
        if (_diffTime1.TotalSeconds >= 0)
        {
            _curTime1 = TimeSpan.FromSeconds((long)maxTime1 - _diffTime1.TotalSeconds);
            if (_curTime1.TotalSeconds > 0)
            {
                txtTime1.text = string.Format("{0:00}:{1:00}", _curTime1.Minutes, _curTime1.Seconds);
            }
            else
            {
                _isFree1 = true;
                txtTime1.gameObject.SetActive(false);
                txtButton1.text = "Free";
            }
        }
    }

    /// <summary>
    /// Same steps as SetTimeToText1 for the 72000 s chest, with hours shown; TimeSpan.Hours stays
    /// below 24 here. Example: one hour elapsed gives 72000 - 3600 = 68400 s, shown as 19:00:00.
    /// </summary>
    private void SetTimeToText2()
    {
        if (_diffTime2.TotalSeconds >= 0)
        {
            _curTime2 = TimeSpan.FromSeconds((long)maxTime2 - _diffTime2.TotalSeconds);
            if (_curTime2.TotalSeconds > 0)
            {
                txtTime2.text = string.Format("{0:00}:{1:00}:{2:00}", _curTime2.Hours, _curTime2.Minutes, _curTime2.Seconds);
            }
            else
            {
                _isFree2 = true;
                txtTime2.gameObject.SetActive(false);
                txtButton2.text = "Free";
            }
        }
    }

    /// <summary>
    /// Puts chest 1 back to paid: full 360 s budget, not free, price label and timer shown.
    /// </summary>
    private void ResetTime1()
    {
        maxTime1 = 360;
        _isFree1 = false;
        txtButton1.text = "(diamond)60";
        txtTime1.gameObject.SetActive(true);
    }

    private void ResetTime2()
    {
        maxTime2 = 72000;
        _isFree2 = false;
        txtButton2.text = "(diamond)150";
        txtTime2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Lowering maxTime while the elapsed time stays fixed makes the remaining time fall by frame
    /// time; a chest stops once its _curTime is no longer positive. Time.deltaTime is scaled, so
    /// the countdown halts while Time.timeScale is 0.
    /// </summary>
    private void Update()
    {
        if (_isReady)
        {
            if (_curTime1.TotalSeconds > 0)
            {
                maxTime1 -= Time.deltaTime;
                SetTimeToText1();
            }

            if (_curTime2.TotalSeconds > 0)
            {
                maxTime2 -= Time.deltaTime;
                SetTimeToText2();
            }
        }
    }

    public void OnClickClose()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    /// <summary>
    /// A free chest is granted and its wait restarted; otherwise 60 diamonds buy the same random
    /// reward without touching the timer. The game is saved on every path, including the toast.
    /// </summary>
    public void OnClickTreasure1()
    {
        if (_isFree1)
        {
            // The reward is granted first. RestartChestWait then resets the chest to paid and restarts its
            // wait.
            GetTreasure1();
            StartCoroutine(RestartChestWait(1));
        }
        else if (GameStatic.Diamond >= 60)
        {
            GameStatic.Diamond -= 60;
            GetTreasure1();
        }
        else
        {
            Utils.ShowToast("Not enough diamond");
        }
        DataManager.Instance.SaveGame();
    }

    /// <summary>
    /// Same flow as OnClickTreasure1 with a 150-diamond price.
    /// </summary>
    public void OnClickTreasure2()
    {
        if (_isFree2)
        {
            GetTreasure2();
            StartCoroutine(RestartChestWait(2));
        }
        else if (GameStatic.Diamond >= 150)
        {
            GameStatic.Diamond -= 150;
            GetTreasure2();
        }
        else
        {
            Utils.ShowToast("Not enough diamond");
        }
    }

    /// <summary>
    /// This chest has no timer and no free state.
    /// </summary>
    public void OnClickTreasure3()
    {
        if (GameStatic.Diamond >= 2500)
        {
            GameStatic.Diamond -= 2500;
            GetTreasure3();
        }
        else
        {
            Utils.ShowToast("Not enough diamond");
        }
    }

    /// <summary>
    /// Fixed tutorial reward of two souls for the hero at index 0, shown in a Dialog_View loaded
    /// from Resources and parented to canvasParent without keeping its world position.
    /// </summary>
    private void GetTreasureGaren()
    {
        GameStruct.CardRerward[] _cards = new GameStruct.CardRerward[1];
        _cards[0] = new GameStruct.CardRerward(5, "Hero Soul", sceneWidget.GetHeroSoulObjects[0], 2);
        GameStatic.HeroPrefs[0].Soul += 2;
        GameObject _panel = Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
        _panel.transform.SetParent(canvasParent, false);
        _panel.GetComponent<Dialog_View>().InitReward(_cards);
    }

    /// <summary>
    /// Fixed tutorial reward of 30 skill potions for the gold chest step.
    /// </summary>
    private void GetGoldTreasure()
    {
        GameStruct.CardRerward[] _cards = new GameStruct.CardRerward[1];
        _cards[0] = new GameStruct.CardRerward(3, "Skill Potion", sceneWidget.GetPotionObject, 30);
        GameStatic.Potion += 30;
        GameObject _panel = Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
        _panel.transform.SetParent(canvasParent, false);
        _panel.GetComponent<Dialog_View>().InitReward(_cards);
    }

    /// <summary>
    /// One random value picks the band: 0.66 and above gives 1–2 souls of a random hero, 0.33 up to
    /// 0.66 gives 35–44 soldier souls, and below 0.33 gives 3–5 runes, since integer Random.Range
    /// excludes its upper bound. The object index also selects the GameStatic entry, so each object
    /// array and its prefs array must line up by position.
    /// </summary>
    private void GetTreasure1()
    {
        GameStruct.CardRerward[] _cards = new GameStruct.CardRerward[1];
        float _chance = UnityEngine.Random.value;
        if (_chance >= .66f)
        {
            int _index = UnityEngine.Random.Range(0, sceneWidget.GetHeroSoulObjects.Length);
            int _amount = UnityEngine.Random.Range(1, 3);
            _cards[0] = new GameStruct.CardRerward(5, "Hero Soul", sceneWidget.GetHeroSoulObjects[_index], _amount);
            GameStatic.HeroPrefs[_index].Soul += _amount;
        }
        else if (_chance >= .33f)
        {
            int _index = UnityEngine.Random.Range(0, sceneWidget.GetSummonSoulObjects.Length);
            int _amount = UnityEngine.Random.Range(35, 45);
            _cards[0] = new GameStruct.CardRerward(4, "Soldier Soul", sceneWidget.GetSummonSoulObjects[_index], _amount);
            GameStatic.SoldierPrefs[_index].Soul += _amount;
        }
        else
        {
            int _index = UnityEngine.Random.Range(0, sceneWidget.GetJewelObjects.Length);
            int _amount = UnityEngine.Random.Range(3, 6);
            _cards[0] = new GameStruct.CardRerward(2, "Runes", sceneWidget.GetJewelObjects[_index], _amount);
            GameStatic.SeedPrefs[_index].seed += _amount;
        }
        GameObject _panel = Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
        _panel.transform.SetParent(canvasParent, false);
        _panel.GetComponent<Dialog_View>().InitReward(_cards);
    }

    private void GetTreasure2()
    {
        GameStruct.CardRerward[] _cards = new GameStruct.CardRerward[1];
        float _chance = UnityEngine.Random.value;
        // Five bands of 0.2 each: hero souls 5–7, soldier souls 85–114, runes 10–20, map items
        // 1–3, potions 15–20.
        if (_chance >= .8)
        {
            int _index = UnityEngine.Random.Range(0, sceneWidget.GetHeroSoulObjects.Length);
            int _amount = UnityEngine.Random.Range(5, 8);
            _cards[0] = new GameStruct.CardRerward(5, "Hero Soul", sceneWidget.GetHeroSoulObjects[_index], _amount);
            GameStatic.HeroPrefs[_index].Soul += _amount;
        }
        else if (_chance >= .6f)
        {
            int _index = UnityEngine.Random.Range(0, sceneWidget.GetSummonSoulObjects.Length);
            int _amount = UnityEngine.Random.Range(85, 115);
            _cards[0] = new GameStruct.CardRerward(4, "Soldier Soul", sceneWidget.GetSummonSoulObjects[_index], _amount);
            GameStatic.SoldierPrefs[_index].Soul += _amount;
        }
        else if (_chance >= .4f)
        {
            int _index = UnityEngine.Random.Range(0, sceneWidget.GetJewelObjects.Length);
            int _amount = UnityEngine.Random.Range(10, 21);
            _cards[0] = new GameStruct.CardRerward(2, "Runes", sceneWidget.GetJewelObjects[_index], _amount);
            GameStatic.SeedPrefs[_index].seed += _amount;
        }
        else if (_chance >= .2f)
        {
            int _index = UnityEngine.Random.Range(0, sceneWidget.GetPropObjects.Length);
            int _amount = UnityEngine.Random.Range(1, 4);
            _cards[0] = new GameStruct.CardRerward(3, "Map Item", sceneWidget.GetPropObjects[_index], _amount);
            GameStatic.ItemBagPrefs[_index].Quantity += _amount;
        }
        else
        {
            int _amount = UnityEngine.Random.Range(15, 21);
            _cards[0] = new GameStruct.CardRerward(3, "Skill Potion", sceneWidget.GetPotionObject, _amount);
            GameStatic.Potion += _amount;
        }
        GameObject _panel = Instantiate(Resources.Load<GameObject>("ui/Dialog_View"));
        _panel.transform.SetParent(canvasParent, false);
        _panel.GetComponent<Dialog_View>().InitReward(_cards);
    }

    /// <summary>
    /// Twenty independent draws with the GetTreasure2 bands, except hero souls 4–7 and soldier
    /// souls 85–109; all twenty cards go to one Dialog_List_View.
    /// </summary>
    private void GetTreasure3()
    {
        GameStruct.CardRerward[] _cards = new GameStruct.CardRerward[20];
        int i = 0;
        while (i < 20)
        {
            float _chance = UnityEngine.Random.value;
            if (_chance >= .8)
            {
                int _index = UnityEngine.Random.Range(0, sceneWidget.GetHeroSoulObjects.Length);
                int _amount = UnityEngine.Random.Range(4, 8);
                _cards[i] = new GameStruct.CardRerward(5, "Hero Soul", sceneWidget.GetHeroSoulObjects[_index], _amount);
                GameStatic.HeroPrefs[_index].Soul += _amount;
            }
            else if (_chance >= .6f)
            {
                int _index = UnityEngine.Random.Range(0, sceneWidget.GetSummonSoulObjects.Length);
                int _amount = UnityEngine.Random.Range(85, 110);
                _cards[i] = new GameStruct.CardRerward(4, "Soldier Soul", sceneWidget.GetSummonSoulObjects[_index], _amount);
                GameStatic.SoldierPrefs[_index].Soul += _amount;
            }
            else if (_chance >= .4f)
            {
                int _index = UnityEngine.Random.Range(0, sceneWidget.GetJewelObjects.Length);
                int _amount = UnityEngine.Random.Range(10, 21);
                _cards[i] = new GameStruct.CardRerward(2, "Runes", sceneWidget.GetJewelObjects[_index], _amount);
                GameStatic.SeedPrefs[_index].seed += _amount;
            }
            else if (_chance >= .2f)
            {
                int _index = UnityEngine.Random.Range(0, sceneWidget.GetPropObjects.Length);
                int _amount = UnityEngine.Random.Range(1, 4);
                _cards[i] = new GameStruct.CardRerward(1, "Map Item", sceneWidget.GetPropObjects[_index], _amount);
                GameStatic.ItemBagPrefs[_index].Quantity += _amount;
            }
            else
            {
                int _amount = UnityEngine.Random.Range(15, 21);
                _cards[i] = new GameStruct.CardRerward(3, "Skill Potion", sceneWidget.GetPotionObject, _amount);
                GameStatic.Potion += _amount;
            }
            i++;
        }
        GameObject _panel = Instantiate(Resources.Load<GameObject>("ui/Dialog_List_View"));
        _panel.transform.SetParent(canvasParent, false);
        _panel.GetComponent<Dialog_List_View>().InitReward(_cards);
    }
    #endregion
}
