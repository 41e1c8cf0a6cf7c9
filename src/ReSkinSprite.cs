using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class ReSkinSprite : MonoBehaviour
{
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Sprite spriteNormal;
    [SerializeField] private Sprite spriteSupper;
    private Supper__90003 supper;

    public void Start()
    {
        supper = Supper__90003.Instance;
    }

    private void OnDestroy()
    {
    }

    private void OnReSkin(EventParam param)
    {
        if (param.data != null)
        {
            if (((int)param.data == 0))
            {
                spriteRenderer.gameObject.transform.localPosition = Vector3.zero;
                spriteRenderer.sprite = spriteNormal;
            }
            else
            {
                spriteRenderer.gameObject.transform.localPosition += new Vector3(0, 0.15f, 0);
                spriteRenderer.sprite = spriteSupper;
            }
        }
    }

    private void LateUpdate()
    {
        if (supper == null)
        {
            return;
        }

        if (supper.attack90003.skin == 0)
        {
            spriteRenderer.gameObject.transform.localPosition = Vector3.zero;
            spriteRenderer.sprite = spriteNormal;
        }
        else
        {
            spriteRenderer.gameObject.transform.localPosition = new Vector3(0, 0.15f, 0);
            spriteRenderer.sprite = spriteSupper;
        }
    }
}
