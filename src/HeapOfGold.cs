/*
 * A pooled pile of gold that bobs until clicked, then credits its value and plays a short pickup
 * effect before hiding itself. Awake records the gold's resting local position, and OnObjectReuse
 * restores it and starts endless bob and shadow tweens. OnClickPick adds the stored amount, kills
 * those tweens and schedules Destroy after 0.5 seconds. The shadow's active state doubles as the
 * picked flag that guards against a second pickup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeapOfGold : MonoBehaviour, IReusable
{
    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - MONOBEHAVIOUR
	private void Awake()
	{
		_goldPosition = gold.localPosition;
	}

    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - METHODS

    #endregion

    /*------------------------------------------------------------------*/
    #region CONCRETE METHODS - PUBLIC METHODS
    public void Destroy()
	{

		gameObject.SetActive(false);
		txtGold.gameObject.SetActive(false);
		// The pickup pop tweens from 0.2 up to the current scale, so the scale is reset here so
		// that the next pickup ends at full size.
		txtGold.transform.localScale = Vector3.one;
	}

	public void OnObjectReuse()
	{
		// A picked pile comes back with its shadow and the gold where it started.
		shadow.gameObject.SetActive(true);
		gold.localPosition = _goldPosition;
		// With -1 loops and Yoyo, the gold moves from its resting y to 8 units above and back, 1.5
		// seconds each way, until the tween is killed.
		_bobTweener = gold.DOLocalMoveY(gold.localPosition.y + 8, 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		_shadowTweener = shadow.DOScale(0.7f, 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
	}

	public void SetGoldToText(ObscuredInt value)
	{
		// _value stays at its default of zero unless this runs before the pile is picked.
		_value = value;
		txtGold.text = "+" + value;
	}

	public void OnClickPick()
	{
		// The shadow is hidden once the pile is picked, until it is reused.
		if (!shadow.gameObject.activeSelf)
		{
			return;
		}
		SoundManager.Play("CoinDropSFX");
		_bobTweener.Kill();
		_shadowTweener.Kill();
		GameStatic.CurrentGold += _value;
		GameStatic.TrackingGoldEarned += _value;
		shadow.gameObject.SetActive(false);
		txtGold.gameObject.SetActive(true);
		txtGold.transform.DOScale(0.2f,0.25f).From().SetEase(Ease.Linear);
		gold.DOLocalMoveY(gold.localPosition.y + 25, 0.25f).SetEase(Ease.Linear);
		Invoke("Destroy", 0.5f);
	}

	#endregion

	/*------------------------------------------------------------------*/
	#region CONCRETE METHODS - EVENT

	#endregion

	/*------------------------------------------------------------------*/
	#region CONCRETE METHODS - COROUTINE

	#endregion

	/*------------------------------------------------------------------*/
	#region FIELDS

	[SerializeField] private Transform gold;
	[SerializeField] private Transform shadow;
	[SerializeField] private Text txtGold;

	private ObscuredInt _value;

	private Vector3 _goldPosition;

	private Tweener _bobTweener;
	private Tweener _shadowTweener;

	#endregion

	/*------------------------------------------------------------------*/
}
