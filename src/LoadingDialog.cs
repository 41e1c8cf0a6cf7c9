/*
 * Spins the loading image endlessly around its Z axis, 359 degrees per second at constant speed,
 * while the object is enabled, and kills the tween on disable so it stops running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoadingDialog : MonoBehaviour
{
    public Image loadingTask;

    private Tweener _tweener;

    private void OnEnable()
    {
        RotateLoading();
    }

    private void OnDisable()
    {
        _tweener.Kill();
    }

    void RotateLoading()
    {
        _tweener = loadingTask.gameObject.transform.DORotate(new Vector3(0, 0, 359), 1, RotateMode.WorldAxisAdd).SetLoops(-1).SetEase(Ease.Linear);
    }
}
