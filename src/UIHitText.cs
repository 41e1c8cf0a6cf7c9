/*
 * A pooled hit label that grows from zero scale while rising 0.25 local units, then hides after
 * half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIHitText : MonoBehaviour, IReusable
{
	protected Transform root;

    public void Destroy()
	{
		gameObject.SetActive(false);
		// Restores the parent cached in OnObjectReuse and resets the scale for the next use.
		transform.parent = root;
		transform.localScale = Vector3.one;
	}

	public void OnObjectReuse()
	{
		root = transform.parent;
	}

	public void Init()
	{
		transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.Linear);
		transform.DOLocalMoveY(transform.localPosition.y + 0.25f, 0.25f).SetEase(Ease.Linear);
		Invoke("Destroy", 0.5f);
	}
}
