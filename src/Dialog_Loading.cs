/*
 * Runs a loading transition in which two door panels slide shut over a logo and loading text, a
 * scene is loaded, and later the doors slide open and the screen destroys itself. Awake stretches
 * the doors to the screen's aspect, and PrepareLoad chooses whether the logo and text start
 * visible. DoLoadIn and DoLoadOut run the closing and opening sequences on unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Dialog_Loading : MonoBehaviour
{

    #region Public Params

    [SerializeField]
    private RectTransform doorLeft;
    [SerializeField]
    private RectTransform doorRight;

    #region Logo
    public GameObject _logo;
    public GameObject _txtLoading;

    [SerializeField]
    private GameObject flagBlue, flagRed;
    #endregion
    #region Vùng Loading
    /// <summary>
    /// Base width of the screen
    /// </summary>
    private const float BASE_WIDTH = 960f;
    /// <summary>
    /// Base height of the screen
    /// </summary>
    private const float BASE_HEIGHT = 640f;
    #endregion
    #endregion

    #region Private Params

    #endregion

    #region Event From Unity
    private void Awake()
    {
        // This is the base 960x640 aspect divided by the screen's aspect. For 1920x1080 it gives
        // 0.84375, so the doors are widened by about 1.185, while a 960x640 screen keeps scale 1.
        float aspectRatio = (BASE_WIDTH * Screen.height) / (BASE_HEIGHT * Screen.width);
        doorLeft.localScale = new Vector3(1 / aspectRatio, 1, 1);
        // The right door uses a negative x scale so it mirrors the left door's art.
        doorRight.localScale = new Vector3(-1 / aspectRatio, 1, 1);

        _logo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        _txtLoading.transform.localScale = Vector3.one;
    }
    #endregion

    #region Private Functions

    public void PrepareLoad(int type)
    {
        // Type 0 shows the logo and text at full size at once. Any other value hides them at zero
        // scale so a later tween can grow them in.
        if (type == 0)
        {
            _logo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            _txtLoading.transform.localScale = Vector3.one;
        }
        else
        {
            _logo.transform.localScale = Vector3.zero;
            _txtLoading.transform.localScale = Vector3.zero;
        }
    }

    public void LoadOutLogo()
    {
        // The logo tweens run on scaled time, so timeScale is reset to 1 to keep them from
        // stalling if the game was paused.
        Time.timeScale = 1f;
        _logo.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 1f).SetEase(Ease.OutBack).SetDelay(0.5f);
        _txtLoading.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack).SetDelay(0.5f);
    }

    /// <summary>
    /// Co dãn các của
    /// </summary>
    /// <param name="sceneName">Scene load</param>
    public void DoLoadIn(string sceneName, System.Action onComplete = null)
    {
        _logo.transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 1f).SetEase(Ease.OutBack).SetDelay(0.5f);
        _txtLoading.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack).SetDelay(0.5f);

        Sequence seq = DOTween.Sequence();
        // From() slides each door in from 600 units off-centre to where it already sits, closing
        // both together over 0.75 seconds.
        seq.Insert(0, doorLeft.DOAnchorPosX(-600, 0.75f).From().SetEase(Ease.InQuint));
        seq.Insert(0, doorRight.DOAnchorPosX(600, 0.75f).From().SetEase(Ease.InQuint).OnComplete(() =>
        {
            SoundManager.Play("LoadingSFX");
        }));

        seq.Insert(0, flagBlue.transform.DORotate(new Vector3(0, 0, -15), 0.75f).From().SetDelay(1f).SetEase(Ease.OutBounce));
        seq.Insert(0, flagRed.transform.DORotate(new Vector3(0, 0, 15), 0.75f).From().SetDelay(1f).SetEase(Ease.OutBounce));
        // After the doors and the delayed flag swings, this one-second pause holds the closed
        // screen before the scene loads.
        seq.AppendInterval(1f);
        seq.SetUpdate(true);
        seq.OnComplete(() =>
        {
            // onComplete runs after LoadScene is requested; this object must survive the load for
            // the later steps to matter.
            SceneManager.LoadScene(sceneName);
            if (onComplete != null)
                onComplete();
        });
    }

    /// <summary>
    /// Đóng lại dialog
    /// </summary>
    public void DoLoadOut(System.Action onFinish = null)
    {
        _logo.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
        _txtLoading.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.Linear).SetDelay(0.5f);
        StartCoroutine(CoroutineUtils.WaitSeconds(1f, () =>
        {
            Sequence seq = DOTween.Sequence();
            seq.Insert(0, doorLeft.DOAnchorPosX(-600, 0.75f).SetEase(Ease.Linear));
            seq.Insert(0, doorRight.DOAnchorPosX(600, 0.75f).SetEase(Ease.Linear));
            seq.SetUpdate(true);
            seq.OnComplete(() =>
            {
                // Unity defers Destroy to the end of the frame, so onFinish still runs after this
                // call.
                Destroy(this.gameObject);
                if (onFinish != null)
                    onFinish();
            });
        }));
    }

    #endregion
}
