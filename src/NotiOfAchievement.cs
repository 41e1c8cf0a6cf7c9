/*
 * The daily reset is judged once, in Start, against a timestamp kept in PlayerPrefs, while the
 * badge is polled from the achievement dialog on every physics step. The first run stores the
 * current time as the stamp, so no reset can happen on that run.
 */
using UnityEngine;

/// <summary>
/// Resets the daily achievements and their counters once a stored day has passed, and shows the
/// badge while the dialog reports something available.
/// </summary>
public class NotiOfAchievement : MonoBehaviour {
    /*------------------------------------------------------------------*/
    #region FIELDS

    [SerializeField] private Dialog_Achievement dialogAchievement;
    [SerializeField] private GameObject notiObject;

    private System.DateTime startDate;
    private System.DateTime today;
    /*------------------------------------------------------------------*/
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - MONOBEHAVIOUR.
    private void Start()
    {
        // The stamp is written in the sortable form, which Convert.ToDateTime reads back in any
        // culture.
        if (PlayerPrefs.HasKey("DailyAchievementTime"))
            startDate = System.Convert.ToDateTime(PlayerPrefs.GetString("DailyAchievementTime"));
        else
        {
            startDate = System.DateTime.Now;
            PlayerPrefs.SetString("DailyAchievementTime", startDate.ToString("s", System.Globalization.CultureInfo.InvariantCulture));
        }
        // GetDaysPassed measures elapsed time, not calendar days: a stamp at 10:00 on one day read
        // at 09:00 the next gives about 0.96 and no reset, while a read at 10:00 or later resets.
        if (GetDaysPassed() >= 1f)
        {
            //Code for what needs to happen after 1 day
            GameStatic.TrackingDailySoldierCalled = 0;
            GameStatic.TrackingDailyUsedItemMap = 0;
            GameStatic.TrackingDailyUsedSkillMap = 0;
            GameStatic.TrackingDailyVideoWatched = 0;
            GameStatic.TrackingDailyWined = 0;
            GameStatic.TrackingEnemiesDailyDestroyed = 0;
            GameStatic.DailyAchievementPrefs = GameStatic.NewDailyAchievements();
            // The new stamp starts the next 24-hour window from this moment, not from the previous
            // stamp.
            PlayerPrefs.SetString("DailyAchievementTime", System.DateTime.Now.ToString("s", System.Globalization.CultureInfo.InvariantCulture));
        }

    }

    /// <summary>
    /// Also refreshes the today field as a side effect of each call.
    /// </summary>
    double GetDaysPassed()
    {
        today = System.DateTime.Now;
        System.TimeSpan passed = today.Subtract(startDate);
        double totalDaysPassed = passed.TotalDays;
        return totalDaysPassed;
    }
    /// <summary>
    /// DetectNotification runs on each physics step, so the badge follows the dialog's state with
    /// no event wiring.
    /// </summary>
    private void FixedUpdate()
    {
        DetectNotification();
    }
    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - PRIVATE METHODS

    private void DetectNotification()
    {
        if (dialogAchievement.OnNotificationAchievement())
        {
            notiObject.SetActive(true);
        }
        else
        {
            notiObject.SetActive(false);
        }
    }
	#endregion

	/*------------------------------------------------------------------*/
}
