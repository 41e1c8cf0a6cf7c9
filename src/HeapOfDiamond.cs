using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeapOfDiamond : MonoBehaviour, IReusable
{
	[SerializeField]
	private Transform diamond;

	[SerializeField]
	private Transform shadow;

	[SerializeField]
	private Text txtGold;

	private ObscuredInt _value;

	private Vector3 _diamondPosition;

	private Tweener _bobTweener;

	private Tweener _shadowTweener;

	private void Awake()
	{
		_diamondPosition = diamond.localPosition;
	}

	public void Destroy()
	{
		base.gameObject.SetActive(value: false);
		txtGold.gameObject.SetActive(value: false);
		txtGold.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// A picked pile comes back with its shadow and the diamond where it started. Both loops run
	/// forever in yoyo mode, so they must be killed on pick; the diamond bobs 8 units up and back
	/// every 1.5 seconds while the shadow scales to 0.7.
	/// </summary>
	public void OnObjectReuse()
	{
		shadow.gameObject.SetActive(value: true);
		diamond.localPosition = _diamondPosition;
		_bobTweener = diamond.DOLocalMoveY(diamond.localPosition.y + 8f, 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		_shadowTweener = shadow.DOScale(0.7f, 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
	}

	public void SetGoldToText(ObscuredInt value)
	{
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
		SoundManager.Play("DiamondDropSFX");
		_bobTweener.Kill();
		_shadowTweener.Kill();
		GameStatic.Diamond = (int)GameStatic.Diamond + (int)_value;
		shadow.gameObject.SetActive(value: false);
		txtGold.gameObject.SetActive(value: true);
		txtGold.transform.DOScale(0.2f, 0.25f).From().SetEase(Ease.Linear);
		diamond.DOLocalMoveY(diamond.localPosition.y + 25f, 0.25f).SetEase(Ease.Linear);
		// Delay lets the 0.25-second pop animations finish before the object is hidden for reuse.
		Invoke("Destroy", 0.5f);
	}
}
