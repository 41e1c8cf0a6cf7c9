/*
 * Shows a short message whose black background and white text fade in over one second, hold, then
 * fade out before the toast destroys its own GameObject.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Toast : MonoBehaviour
{
	[SerializeField] private RectTransform canvas;
	[SerializeField] private Image imgBG;
	[SerializeField] private Text txtMessage;

    private void Start()
    {
        imgBG.color = new Color(0,0,0,0);	
        txtMessage.color = new Color(1,1,1,0);	

    }
    public void Initialize(string message, int sizeX = 800, int sizeY = 50)
	{
		// Raises the toast one world unit above where it was spawned.
		transform.position += Vector3.up;
		canvas.sizeDelta = new Vector2(sizeX, sizeY);
		SetStringToText(message);
		StartCoroutine(AnimateCrossfade());
	}

	private void SetStringToText(string str) { txtMessage.text = str; }

	private IEnumerator AnimateCrossfade()
	{
		DOTween.To(value =>
		{
			imgBG.color = new Color(0, 0, 0, value);
			txtMessage.color = new Color(1, 1, 1, value);
		}, 0, 1, 1f);
		// Waiting 1.2 seconds covers the 1-second fade-in and leaves the toast fully visible for
		// 0.2 seconds.
		yield return new WaitForSeconds(1.2f);
		DOTween.To(value =>
		{
			imgBG.color = new Color(0, 0, 0, value);
			txtMessage.color = new Color(1, 1, 1, value);
		}, 1, 0, 1f)
		.OnComplete(() => Destroy(gameObject));
	}
}
