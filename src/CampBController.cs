/*
 * Controls the enemy base, a tower whose hp lives in GameStatic. Start registers it with
 * GameManager and hides its hp bar. Every damage entry point funnels into ApplyDamage(float),
 * which updates the bar and plays hit effects, or triggers the fall once hp runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CampBController : MonsterBase, IHealth
{
    [SerializeField] private Animator animator;
    [SerializeField] private BoxCollider2D boxCollider;
    [SerializeField] private GameObject hpBar;
    [SerializeField] private Image imgFillHp;

    private const string fall = "fall";

    private LayerMask layerMask;
    private RaycastHit2D hitInfo;
    CameraManager cameraManager;

    public override Vector2 centerPoint
    {
        get
        {
            return new Vector2(transform.position.x - 0.2f, transform.position.y - 0.1f);
        }
    }

    void Awake()
    {
        iHealth = GetComponent<IHealth>();
    }

    void Start()
    {
        isTower = true;

        layerMask = 1 << LayerMask.NameToLayer("Monster_Layer");

        GameManager.Instance._campB = this.gameObject;

        GameManager.Instance.AddToMonsterContainer(this.gameObject);
        cameraManager = Camera.main.GetComponent<CameraManager>();
        DeActive();
    }

    private void Active()
    {
        hpBar.SetActive(true);
    }

    private void DeActive()
    {
        hpBar.SetActive(false);
    }

    /// <summary>
    /// Records a win through GameStatic; nothing in this class calls it.
    /// </summary>
    public void OnCampBFalled()
    {
        GameStatic.SetWinOrLose((int)WIN_LOSE_TYPE.win);
    }

    public void ApplyDamage(float damage)
    {
        // Once hp is at or below zero, later hits return here, so the fall trigger and the
        // destroyed-tower count run only once.
        if (GameStatic.CurrentHpCampB <= 0)
        {
            return;
        }
        GameStatic.CurrentHpCampB -= damage;
        if (GameStatic.CurrentHpCampB > 0)
        {
            // The fill is the remaining fraction, e.g. 300 of 1000 gives 0.3.
            imgFillHp.fillAmount = GameStatic.CurrentHpCampB / GameStatic.HpCampB;
            // The bar is shown only when hidden, so it hides 1 s after the first hit of a burst
            // rather than the last; CancelInvoke keeps a single pending hide.
            if (!hpBar.activeSelf)
            {
                Active();
                CancelInvoke("DeActive");
                Invoke("DeActive", 1f);
            }
            GameManager.Instance.AddEffectCamp(this.transform.position);
            SoundManager.Play("AttackTowerSFX");
        }
        else
        {
            imgFillHp.fillAmount = 0f;
            animator.SetTrigger(fall);
            // Disabling the collider keeps the fallen base out of further searches.
            boxCollider.enabled = false;
            GameStatic.TrackingTowerDestroyed++;
        }
    }

    public void ApplyDamageToNeighbourOject(float damage, float radius)
    {
        ApplyDamage(damage);
    }

    public void AdditionHealth(int hp)
    {
        //---- do not need
    }

    public void ApplyDamage(int id, float damage)
    {
        ApplyDamage(damage);
    }

    public void ApplyDamageToNeighbourOject(int id, float damage, float radius)
    {
        ApplyDamage(damage);
    }
}
