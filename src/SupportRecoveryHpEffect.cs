/*
 * Remembers its parent when reused, so Destroy can put the object back under that parent after it
 * has been reparented while active.
 */
using UnityEngine;

public class SupportRecoveryHpEffect : MonoBehaviour, IReusable
{
	private Transform rootParent;

	public void Destroy()
	{
		base.gameObject.SetActive(false);
		base.transform.parent = rootParent;
	}

	public void OnObjectReuse()
	{
		rootParent = base.transform.parent;
	}
}
