/*
 * A pooled healing label that, on reuse, rises half a unit in world y over half a second, then
 * hides and returns to its spawn position.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHP : MonoBehaviour, IReusable
{
	/*------------------------------------------------------------------*/

	#region CONCRETE METHODS - PUBLIC METHODS
	public void Destroy()
	{

		gameObject.SetActive(false);
		transform.position = cachePos;
	}

	public void OnObjectReuse()
	{
		cachePos = transform.position;

		StartCoroutine(CoroutineUtils.Lerp(0.5f,
								cachePos.y, cachePos.y + 0.5f,
								(fValue) =>
								{
									// Z is set to 0 on each step, whatever depth the label spawned
									// at.
									transform.position = new Vector3(transform.position.x, fValue, 0f);
								},
								() =>
								{
									Destroy();
								}));
	}

	public void SetTextHP(int hp)
	{
		txtHP.text = "+" + hp;
	}
	#endregion Public Methods

	#region Conconst Methods - Seiralize field
	[SerializeField] private Text txtHP;
    #endregion

    private Vector3 cachePos;
}
