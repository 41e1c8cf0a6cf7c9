/*
 * Runs a daily login reward calendar inside a dialog that slides in and out. Enabling the object
 * starts the slide and the Start coroutine. Start loads the saved day counter, the last claim time
 * and the claimed flags, can swap device time for a time fetched from OnlineTimeUrl, decides by
 * calendar date whether a gift is claimable, and marks the day items. OnClickGetGift grants the
 * current slot's reward through GetAward, advances or wraps the counter, saves everything to
 * PlayerPrefs and slides the dialog out. The counter, the claim time and GameStatic.DailyLogin are
 * the state these methods share.
 */
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_DailyLogin : MonoBehaviour
{
    /// <summary>
    /// Passed to every DayItem.OnAward call along with the reward amount.
    /// </summary>
    [SerializeField]
    private Transform canvasTranform;
    [SerializeField]
    private Image panel;
    [SerializeField]
    private Transform root;
    /// <summary>
    /// Only y is kept from the inspector: OpenDialog overwrites x with the main camera's x on each
    /// open, and the close tween moves root back to this point.
    /// </summary>
    [SerializeField]
    private Vector2 end;
    /// <summary>
    /// Applied to the backdrop on every open, so the fade to alpha 0.5 starts from this colour and
    /// not from the alpha 0 left by the last close.
    /// </summary>
    [SerializeField]
    private Color color;
    /// <summary>
    /// One entry per calendar slot, indexed by the zero-based day counter.
    /// </summary>
    [SerializeField]
    private DayItem[] dayItems;
    [SerializeField]
    private Text txtMessage;
    [SerializeField]
    private GameObject LoadingPanel;
    /// <summary>
    /// When true, Start waits for the reply from OnlineTimeUrl and uses its body, parsed as a date,
    /// as the current time.
    /// </summary>
    [SerializeField]
    private bool UseOnlineTime;
    [SerializeField]
    private string OnlineTimeUrl;

    private const string PREFIX_LOADING = "Please Wait";
    private const string PREFIX_ERROR = "No internet connection available Or there was a problem on the server.\r\nTry again later.";
    private string _text;
    private bool _isComplete;

    /// <summary>
    /// The dot count cycles from 0 up to this value; the step after the last dot clears them.
    /// </summary>
    private int _numberOfDots = 5;
    private int _daysCount;
    /// <summary>
    /// _daysCount returns to 0 on reaching this value. Claiming at counter 28 grants OnDay29, then
    /// resets the counter and clears every claimed flag.
    /// </summary>
    private int _maxDayCount = 29;
    /// <summary>
    /// Set by Start when the saved claim date differs from today, and cleared after a claim, so a
    /// second click in the same session grants nothing.
    /// </summary>
    private bool _canGetGift;
    /// <summary>
    /// Stays DateTime.MinValue when no claim time has been saved; that date does not match today,
    /// so the gift is claimable on first launch.
    /// </summary>
    private DateTime _dailyLoginDateTime;
    /// <summary>
    /// The time Start chose, from the device or the server. It is copied into _dailyLoginDateTime
    /// on a claim, so the saved date is the same one that was compared.
    /// </summary>
    private DateTime _nowDateTime;

    private void OpenDialog()
    {
        // Only x follows the camera, so the dialog centres on the current view while y keeps the
        // inspector value.
        end = new Vector2(Camera.main.transform.position.x,end.y);
        root.position = new Vector2(end.x, root.position.y);
        root.gameObject.SetActive(true);
        panel.color = color;
        // From() makes root start at end and slide to the position set above; the backdrop fades
        // to half alpha only after the slide finishes.
        root.DOMove(end, 0.5f).From().SetEase(Ease.OutCubic).SetUpdate(true).OnComplete(() =>
        {
            panel.DOFade(0.5f, 0.5f).SetUpdate(true);
        });
    }

    private void CloseDialog()
    {
        // SetUpdate(true) lets the close tween and its fade run even when the time scale is 0.
        root.DOMove(end, 0.5f).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() =>
        {
            root.gameObject.SetActive(false);
            // After a close root.position.y is 0, so the next open slides root from end.y to y 0.
            root.position = Vector2.zero;
            panel.DOFade(0f, 0.5f).SetUpdate(true).OnComplete(() =>
            {
                // Deactivating the whole object last fires OnDisable; the next SetActive(true)
                // then runs OnEnable, which reopens the dialog and redoes the date check.
                gameObject.SetActive(false);
            });
        });
    }

    private void OnEnable()
    {
        OpenDialog();
        // The coroutine starts right after the open tween begins, so the slide-in and the time
        // check overlap.
        StartCoroutine(Start());
    }

    private void OnDisable()
    {
        StopCoroutine(Start());
    }

    public void OnClickClose()
    {
        SoundManager.Play("ButtonClickSFX");
        CloseDialog();
    }

    private void Save()
    {
        PlayerPrefs.SetInt("DaysCount", _daysCount);
        // Stored in the sortable form, which DateTime.Parse reads back in any culture.
        PlayerPrefs.SetString("LastLoginDateTime",_dailyLoginDateTime.ToString("s", CultureInfo.InvariantCulture));
        // The prefs key is the Xxtea.Encrypt result of the name; Load builds the key the same way,
        // so the two calls must stay alike.
        PlayerPrefsX.SetIntArray(Xxtea.Encrypt("DailyLogin"),GameStatic.DailyLogin);

    }

    private void Load()
    {
        // Reads as 0 when no count has been saved.
        _daysCount = PlayerPrefs.GetInt("DaysCount");
        if (PlayerPrefs.HasKey("LastLoginDateTime"))
        {
            // Without this key the field keeps its current value, which on a fresh instance is
            // DateTime.MinValue.
            _dailyLoginDateTime = DateTime.Parse(PlayerPrefs.GetString("LastLoginDateTime"));
        }
        if (PlayerPrefs.HasKey(Xxtea.Encrypt("DailyLogin")))
        {
            // Without a saved array, GameStatic.DailyLogin keeps what it already holds, and
            // SetInfos and OnClickGetGift index that.
            GameStatic.DailyLogin = PlayerPrefsX.GetIntArray(Xxtea.Encrypt("DailyLogin"));
        }
    }

    private void Delete()
    {
        PlayerPrefs.DeleteKey("DaysCount");
        PlayerPrefs.DeleteKey("LastLoginDateTime");
        PlayerPrefs.DeleteKey("DailyLogin");
    }

    private void ShowLoadingPanel()
    {
        // The loading panel is optional; both helpers do nothing when it is unassigned.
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

    private void SetInfos()
    {
        for (int i = 0; i < dayItems.Length; i++)
        {
            // Any nonzero flag counts as claimed: flags 1, 1, 0 give states 1, 1, 0.
            // GameStatic.DailyLogin needs at least dayItems.Length entries.
            int state = GameStatic.DailyLogin[i] == 0 ? 0 : 1;
            dayItems[i].SetInfo(state);
        }
    }

    #region Online

    private System.Collections.IEnumerator Start()
    {
        // Reset so that each run's dot animation starts with no dots.
        _text = string.Empty;

        // Load must run before the date check so that the counter and the claim time reflect the
        // last save.
        Load();
        // Device local time is used when online time is off or the request fails.
        var now = DateTime.Now;

        if (UseOnlineTime)
        {
            ShowLoadingPanel();

            // The request is polled every 0.25 s, and each poll adds one dot up to five, then
            // empties them: "Please Wait", "Please Wait.", up to five dots, then "Please Wait"
            // again.
            WWW www = new WWW(OnlineTimeUrl);
            while (!www.isDone)
            {
                if (_text.Length >= _numberOfDots)
                {
                    _text = string.Empty;
                }
                else
                {
                    _text = _text + ".";
                }
                txtMessage.text = PREFIX_LOADING + _text;
                yield return new WaitForSeconds(0.25f);
            }

            // Passes if either there is no error or some body text came back, and that text parses
            // as a date; any other reply is handled as a failed request and keeps the device time.
            DateTime online;
            if ((string.IsNullOrEmpty(www.error) || !string.IsNullOrEmpty(www.text)) && DateTime.TryParse(www.text, out online))
            {
                now = online;
                HideLoadingPanel();
            }
            else
            {
                // On failure the error text replaces the dots and the loading panel stays up; the
                // calendar logic below still runs with device time.
                txtMessage.text = PREFIX_ERROR;
                ShowLoadingPanel();
            }
        }

        _nowDateTime = now;
        // Compares calendar dates, not elapsed hours. A claim at 23:59 and a check at 00:01 the
        // next day count as different days, so the gift becomes claimable.
        if (now.Day == _dailyLoginDateTime.Day && now.Month == _dailyLoginDateTime.Month && now.Year == _dailyLoginDateTime.Year)
        {
            _canGetGift = false;
            // Already claimed today, so the counter is one past today's slot and the highlight
            // steps back one. At counter 0 (first run, or right after the wrap) slot 0 is
            // highlighted.
            if (_daysCount > 0)
            {
                dayItems[_daysCount - 1].SetToday(_daysCount - 1);
            }
            else
            {
                dayItems[_daysCount].SetToday(_daysCount);
            }
        }
        else
        {
            _canGetGift = true;
            // Not yet claimed today: the slot at the counter is the one the next claim fills.
            dayItems[_daysCount].SetToday(_daysCount);
        }

        // Refreshes each slot's claimed state after the today marker has been set.
        SetInfos();
    }

    #endregion

    public void OnClickGetGift()
    {
        // When no gift is claimable, the click still saves and closes.
        if (_canGetGift)
        {
            // GetAward must run before the increment, because it and the OnDay methods treat
            // _daysCount as the slot being claimed.
            GetAward();
            GameStatic.DailyLogin[_daysCount] = 1;
            _daysCount++;
            // For example, a claim at counter 28 makes the counter 29; it then returns to 0 and
            // all flags are cleared, which starts a fresh cycle.
            if (_daysCount == _maxDayCount)
            {
                _daysCount = 0;
                for (int i = 0; i < GameStatic.DailyLogin.Length; i++)
                {
                    GameStatic.DailyLogin[i] = 0;
                }
            }
            // Storing the time compared in Start means a later check on the same calendar day
            // finds no claimable gift.
            _dailyLoginDateTime = _nowDateTime;
            _canGetGift = false;
        }
        Save();
        CloseDialog();
    }

    private void GetAward()
    {
        // Counter n calls OnDay(n+1); a value outside 0 to 29 grants nothing.
        switch (_daysCount)
        {
            case 0:
                OnDay1();
                break;

            case 1:
                OnDay2();
                break;

            case 2:
                OnDay3();
                break;

            case 3:
                OnDay4();
                break;

            case 4:
                OnDay5();
                break;

            case 5:
                OnDay6();
                break;

            case 6:
                OnDay7();
                break;

            case 7:
                OnDay8();
                break;

            case 8:
                OnDay9();
                break;

            case 9:
                OnDay10();
                break;

            case 10:
                OnDay11();
                break;

            case 11:
                OnDay12();
                break;

            case 12:
                OnDay13();
                break;

            case 13:
                OnDay14();
                break;

            case 14:
                OnDay15();
                break;

            case 15:
                OnDay16();
                break;

            case 16:
                OnDay17();
                break;

            case 17:
                OnDay18();
                break;

            case 18:
                OnDay19();
                break;

            case 19:
                OnDay20();
                break;

            case 20:
                OnDay21();
                break;

            case 21:
                OnDay22();
                break;

            case 22:
                OnDay23();
                break;

            case 23:
                OnDay24();
                break;

            case 24:
                OnDay25();
                break;

            case 25:
                OnDay26();
                break;

            case 26:
                OnDay27();
                break;

            case 27:
                OnDay28();
                break;

            case 28:
                OnDay29();
                break;

            case 29:
                OnDay30();
                break;
        }
    }

    private void OnDay1()
    {
        // Vip 1 or above doubles the diamonds from 20 to 40. OnAward receives the amount that was
        // added, so the shown number matches the grant.
        if (GameStatic.Vip >= 1)
        {
            GameStatic.Diamond = GameStatic.Diamond + 40;
            dayItems[_daysCount].OnAward(canvasTranform, 40);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 20;
            dayItems[_daysCount].OnAward(canvasTranform, 20);
        }
    }

    private void OnDay2()
    {
        // Adds soul to hero index 2, with no Vip bonus.
        GameStatic.HeroPrefs[2].Soul ++;
        dayItems[_daysCount].OnAward(canvasTranform, 1);
    }

    private void OnDay3()
    {
        // The two branches grant different items: 60 potions for Vip 1 or above, otherwise 30
        // diamonds. Days 8 and 13 follow the same pattern at higher thresholds.
        if (GameStatic.Vip >= 1)
        {
            GameStatic.Potion = GameStatic.Potion + 60;
            dayItems[_daysCount].OnAward(canvasTranform, 60);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 30;
            dayItems[_daysCount].OnAward(canvasTranform, 30);
        }
    }

    private void OnDay4()
    {
        // Adds seeds to seed entry 0, with no Vip bonus.
        GameStatic.SeedPrefs[0].seed += 50;
        dayItems[_daysCount].OnAward(canvasTranform, 50);
    }

    private void OnDay5()
    {
        if (GameStatic.Vip >= 1)
        {
            GameStatic.Diamond = GameStatic.Diamond + 100;
            dayItems[_daysCount].OnAward(canvasTranform, 100);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 50;
            dayItems[_daysCount].OnAward(canvasTranform, 50);
        }
    }

    private void OnDay6()
    {
        // The Vip threshold rises along the calendar: 1 up to day 5, 2 for days 6 to 10, 3 for
        // days 11 to 15, 4 for days 16 to 20, and 5 from day 21.
        if (GameStatic.Vip >= 2)
        {
            GameStatic.Diamond = GameStatic.Diamond + 80;
            dayItems[_daysCount].OnAward(canvasTranform, 80);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 40;
            dayItems[_daysCount].OnAward(canvasTranform, 40);
        }
    }

    private void OnDay7()
    {
        GameStatic.HeroPrefs[2].Soul += 2;
        dayItems[_daysCount].OnAward(canvasTranform, 2);
    }

    private void OnDay8()
    {
        if (GameStatic.Vip >=2)
        {
            GameStatic.Potion = GameStatic.Potion + 80;
            dayItems[_daysCount].OnAward(canvasTranform, 80);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 40;
            dayItems[_daysCount].OnAward(canvasTranform, 40);
        }
    }

    private void OnDay9()
    {
        // Hero index 0 gets the soul here, not index 2 as on day 7.
        GameStatic.HeroPrefs[0].Soul += 2;
        dayItems[_daysCount].OnAward(canvasTranform, 2);
    }

    private void OnDay10()
    {
        if (GameStatic.Vip >= 2)
        {
            GameStatic.Diamond = GameStatic.Diamond + 200;
            dayItems[_daysCount].OnAward(canvasTranform, 200);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 100;
            dayItems[_daysCount].OnAward(canvasTranform, 100);
        }
    }

    private void OnDay11()
    {
        if (GameStatic.Vip >= 3)
        {
            GameStatic.Diamond = GameStatic.Diamond + 120;
            dayItems[_daysCount].OnAward(canvasTranform, 120);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 60;
            dayItems[_daysCount].OnAward(canvasTranform, 60);
        }
    }

    private void OnDay12()
    {
        GameStatic.HeroPrefs[2].Soul += 3;
        dayItems[_daysCount].OnAward(canvasTranform, 3);
    }

    private void OnDay13()
    {
        if (GameStatic.Vip >= 3)
        {
            GameStatic.Potion = GameStatic.Potion + 100;
            dayItems[_daysCount].OnAward(canvasTranform, 100);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 50;
            dayItems[_daysCount].OnAward(canvasTranform, 50);
        }
    }

    private void OnDay14()
    {
        GameStatic.SeedPrefs[1].seed += 70;
        dayItems[_daysCount].OnAward(canvasTranform, 70);
    }

    private void OnDay15()
    {
        if (GameStatic.Vip >= 3)
        {
            GameStatic.Diamond = GameStatic.Diamond + 300;
            dayItems[_daysCount].OnAward(canvasTranform, 300);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 150;
            dayItems[_daysCount].OnAward(canvasTranform, 150);
        }
    }

    private void OnDay16()
    {
        if (GameStatic.Vip >= 4)
        {
            GameStatic.Diamond = GameStatic.Diamond + 160;
            dayItems[_daysCount].OnAward(canvasTranform, 160);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 80;
            dayItems[_daysCount].OnAward(canvasTranform, 80);
        }
    }

    private void OnDay17()
    {
        GameStatic.HeroPrefs[2].Soul += 4;
        dayItems[_daysCount].OnAward(canvasTranform, 4);
    }

    private void OnDay18()
    {
        if (GameStatic.Vip >= 4)
        {
            // Here both branches grant potions, 120 or 60; days 23 and 28 follow the same pattern.
            GameStatic.Potion = GameStatic.Potion + 120;
            dayItems[_daysCount].OnAward(canvasTranform, 120);
        }
        else
        {
            GameStatic.Potion = GameStatic.Potion + 60;
            dayItems[_daysCount].OnAward(canvasTranform, 60);
        }
    }

    private void OnDay19()
    {
        GameStatic.HeroPrefs[0].Soul += 4;
        dayItems[_daysCount].OnAward(canvasTranform, 4);
    }

    private void OnDay20()
    {
        if (GameStatic.Vip >= 4)
        {
            GameStatic.Diamond = GameStatic.Diamond + 400;
            dayItems[_daysCount].OnAward(canvasTranform, 400);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 200;
            dayItems[_daysCount].OnAward(canvasTranform, 200);
        }
    }

    private void OnDay21()
    {
        if (GameStatic.Vip >= 5)
        {
            GameStatic.Diamond = GameStatic.Diamond + 200;
            dayItems[_daysCount].OnAward(canvasTranform, 200);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 100;
            dayItems[_daysCount].OnAward(canvasTranform, 100);
        }
    }

    private void OnDay22()
    {
        GameStatic.HeroPrefs[2].Soul += 5;
        dayItems[_daysCount].OnAward(canvasTranform, 5);
    }

    private void OnDay23()
    {
        if (GameStatic.Vip >= 5)
        {
            GameStatic.Potion = GameStatic.Potion + 140;
            dayItems[_daysCount].OnAward(canvasTranform, 140);
        }
        else
        {
            GameStatic.Potion = GameStatic.Potion + 70;
            dayItems[_daysCount].OnAward(canvasTranform, 70);
        }
    }

    private void OnDay24()
    {
        GameStatic.SeedPrefs[2].seed += 90;
        dayItems[_daysCount].OnAward(canvasTranform, 90);
    }

    private void OnDay25()
    {
        if (GameStatic.Vip >= 5)
        {
            GameStatic.Diamond = GameStatic.Diamond + 500;
            dayItems[_daysCount].OnAward(canvasTranform, 500);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 250;
            dayItems[_daysCount].OnAward(canvasTranform, 250);
        }
    }

    private void OnDay26()
    {
        if (GameStatic.Vip >= 5)
        {
            GameStatic.Diamond = GameStatic.Diamond + 240;
            dayItems[_daysCount].OnAward(canvasTranform, 240);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 120;
            dayItems[_daysCount].OnAward(canvasTranform, 120);
        }
    }

    private void OnDay27()
    {
        GameStatic.HeroPrefs[2].Soul += 6;
        dayItems[_daysCount].OnAward(canvasTranform, 6);
    }

    private void OnDay28()
    {
        if (GameStatic.Vip >= 5)
        {
            GameStatic.Potion = GameStatic.Potion + 160;
            dayItems[_daysCount].OnAward(canvasTranform, 160);
        }
        else
        {
            GameStatic.Potion = GameStatic.Potion + 80;
            dayItems[_daysCount].OnAward(canvasTranform, 80);
        }
    }

    private void OnDay29()
    {
        GameStatic.HeroPrefs[0].Soul += 6;
        dayItems[_daysCount].OnAward(canvasTranform, 6);
    }

    private void OnDay30()
    {
        if (GameStatic.Vip >= 5)
        {
            // The largest diamond grant in the calendar: 600, or 300 below Vip 5.
            GameStatic.Diamond = GameStatic.Diamond + 600;
            dayItems[_daysCount].OnAward(canvasTranform, 600);
        }
        else
        {
            GameStatic.Diamond = GameStatic.Diamond + 300;
            dayItems[_daysCount].OnAward(canvasTranform, 300);
        }
    }
}
