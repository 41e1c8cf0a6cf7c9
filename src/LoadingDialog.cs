using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LoadingDialog : MonoBehaviour
{
    public Image loadingTask;

    private void OnEnable()
    {
        RotateLoading();
    }

    void RotateLoading()
    {
        loadingTask.gameObject.transform.DORotate(new Vector3(0, 0, 359), 1, RotateMode.FastBeyond360);
    }
}
