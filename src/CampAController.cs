/*
 * Controls the player-side base, a tower whose hp and level live in GameStatic. Start registers it
 * with GameManager, the upgrade event plays a level-to-level animation, and clicking the base
 * opens the upgrade UI below the top level. ApplyDamage lowers the shared hp and either triggers
 * the fall or plays hit feedback, and may record a loss.
 */
#region AWAKE
using DG.Tweening;
using UnityEngine;

public class CampAController : SoldierBase, IHealth
{
    #region Define
    private const string LEVEL_1TO2 = "1to2";
    private const string LEVEL_2TO3 = "2to3";
    private const string LEVEL_3TO4 = "3to4";
    private const string LEVEL_4TO5 = "4to5";
    private const string LEVEL_5TO6 = "5to6";
    private const string FALL_1 = "fall1";
    private const string FALL_2 = "fall2";
    private const string FALL_3 = "fall3";
    private const string FALL_4 = "fall4";
    private const string FALL_5 = "fall5";
    private const string FALL_6 = "fall6";
    #endregion
    public Animator animator;

    public LayerMask layerMask;
    public static bool hasClickCampA = false;
    private RaycastHit2D hitInfo;
    CameraManager cameraManager;

    public override event System.Action OnKilled;

    /// <summary>
    /// Aim point for other units: 0.3 left of and 0.45 below the transform position.
    /// </summary>
    public override Vector2 centerPoint
    {
        get
        {
            return new Vector2(transform.position.x - 0.3f, transform.position.y - 0.45f);
        }
    }

    void Awake()
    {
        // Set in Awake so iHealth and isTower are ready before any Start runs.
        iHealth = GetComponent<IHealth>();
        isTower = true;
    }

    #region Start
    void Start()
    {
        GameManager.Instance._campA = this.gameObject;
        GameManager.Instance.AddToSoldierContainer(this.gameObject);
        cameraManager = Camera.main.GetComponent<CameraManager>();
    }
    #endregion

    #endregion

    #region Event
    private void OnEnable()
    {
        // Listens only while enabled; OnDisable removes the same handler.
        EventManager.RegisterListener(EventID.CampA.UPGRADE_SUCCESS, OnUpgradeSuccess);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventID.CampA.UPGRADE_SUCCESS, OnUpgradeSuccess);
    }

    private void OnUpgradeSuccess(EventParam param)
    {
        // levelCampA is zero-based (0 is level 1, as SetFallAnimation shows), so the value is
        // expected to be raised already: 2 means the base just reached level 3 and plays "2to3".
        // Any other value plays no transition but still sounds and clears hasClick.
        if (GameStatic.levelCampA == 1)
        {
            animator.SetTrigger(LEVEL_1TO2);
        }
        else if (GameStatic.levelCampA == 2)
        {
            animator.SetTrigger(LEVEL_2TO3);
        }
        else if (GameStatic.levelCampA == 3)
        {
            animator.SetTrigger(LEVEL_3TO4);
        }
        else if (GameStatic.levelCampA == 4)
        {
            animator.SetTrigger(LEVEL_4TO5);
        }
        else if (GameStatic.levelCampA == 5)
        {
            animator.SetTrigger(LEVEL_5TO6);
        }

        SoundManager.Play("TowerUpgradeSFX");
        cameraManager.hasClick = false;
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (PointerUtils.IsPointerOverGameObject())
                return;
            Vector2 origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero direction and zero distance make this a point test at the clicked world
            // position against layerMask.
            hitInfo = Physics2D.Raycast(origin, Vector2.zero, 0f, layerMask);
            if (hitInfo)
            {
                if (hitInfo.collider.gameObject.CompareTag("CampA"))
                {
                    cameraManager.hasClick = true;
                    // Index 5 is the top level (it falls with "fall6"), so the UI is not opened
                    // there, though hasClick is still set.
                    if (GameStatic.levelCampA < 5)
                    {
                        EventManager.TriggerEvent(EventID.CampA.OPEN_UI);
                    }
                }
                else
                {
                    cameraManager.hasClick = false;
                }
            }
            else
            {
                cameraManager.hasClick = false;
            }
        }
    }

    public void ApplyDamage(float damage)
    {
        GameStatic.CurrentHpCampA -= damage;
        // At or below zero only the fall animation runs; the warning, hit effect and sound are
        // skipped.
        if (GameStatic.CurrentHpCampA <= 0)
        {
            SetFallAnimation();
        }
        else
        {
            // While hp is still above zero, a false result from GetMissionStatus(5) also makes the
            // base fall and records a loss.
            if (!GameManager.Instance.GetMissionStatus(5))
            {
                SetFallAnimation();
                GameStatic.SetWinOrLose((int)WIN_LOSE_TYPE.lose);
            }

            // Fires below half of the maximum, e.g. HpCampA 1000 with 499 left, and again on each
            // later hit.
            if (GameStatic.CurrentHpCampA < GameStatic.HpCampA * 0.5)
            {
                GameManager.Instance.uiManager.UpdateGuiWarning();
            }
            GameManager.Instance.AddEffectCamp(this.transform.position);
            SoundManager.Play("AttackTowerSFX");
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

    void SetFallAnimation()
    {
        if (GameStatic.levelCampA == 0)  // at level 1
        {
            animator.SetTrigger(FALL_1);
        }
        else if (GameStatic.levelCampA == 1)
        {
            animator.SetTrigger(FALL_2);
        }
        else if (GameStatic.levelCampA == 2)
        {
            animator.SetTrigger(FALL_3);
        }
        else if (GameStatic.levelCampA == 3)
        {
            animator.SetTrigger(FALL_4);
        }
        else if (GameStatic.levelCampA == 4)
        {
            animator.SetTrigger(FALL_5);
        }
        else if (GameStatic.levelCampA == 5)
        {
            animator.SetTrigger(FALL_6);
        }
    }

    /// <summary>
    /// The id-based overloads are empty, so damage routed through them never reaches the base.
    /// </summary>
    public void ApplyDamage(int id, float damage)
    {
        //---- nothing
    }

    public void ApplyDamageToNeighbourOject(int id, float damage, float radius)
    {
        //--- nothing
    }
    #endregion

}
