/*
 * Controls the camp A upgrade panel and its hotkey. The panel opens or closes through OpenUI and
 * CloseUI, the OPEN_UI and CLOSE_UI events or the hotkey button. All of these requests are ignored
 * while isAnimRunning is set, from OnAnimStart until OnAnimEnd. Gold change events decide whether
 * the hotkey is shown.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UICampA : MonoBehaviour
{
	/*------------------------------------------------------------------*/
	#region CONCRETE METHODS - MONOBEHAVIOUR

	private void Start()
	{
		if (gm == null)
		{
			gm = GameManager.Instance;
		}
		cameraTransform = Camera.main.transform;
        // The button passes null as the event argument, because OpenUI and CloseUI do not read it.
        btnUIHotkey.onClick.AddListener(() => OpenUI(null));

    }
  
	private void OnEnable()
	{
		EventManager.RegisterListener(EventID.CampA.OPEN_UI, OpenUI);
		EventManager.RegisterListener(EventID.CampA.CLOSE_UI, CloseUI);
		EventManager.RegisterListener(EventID.Currency.gold, OnGoldChange);
		EventManager.RegisterListener(EventID.CampA.UPGRADE_SUCCESS, OnUpgradeSuccess);
	}

	private void OnDisable()
	{
		EventManager.RemoveListener(EventID.CampA.OPEN_UI, OpenUI);
		EventManager.RemoveListener(EventID.CampA.CLOSE_UI, CloseUI);
		EventManager.RemoveListener(EventID.Currency.gold, OnGoldChange);
		EventManager.RemoveListener(EventID.CampA.UPGRADE_SUCCESS, OnUpgradeSuccess);
	}

    private void OnUpgradeSuccess(EventParam param)
    {
		gm.uiManager.CanShowUICampA();
    }

    private void OnGoldChange(EventParam param)
	{
		// Levels 0 to 4 index arrCost, so the array needs at least five entries, and at level 5 or
		// above the hotkey stays hidden. For example, at level 2 with arrCost[2] of 500, a gold
		// total of 300 hides it.
		if ((int)GameStatic.levelCampA  < 5)
		{
			if (GameStatic.CurrentGold >= arrCost[(int)GameStatic.levelCampA] && gm.uiManager.CanShowUICampA())
			{
				// Once tutorial 9 is complete, the hotkey shows only while the camera is right of
				// x 1.5, and it is left unchanged if no camera was cached. Before that, the hotkey
				// is forced on and the tutorial points at it.
				if (gm.tutorials.GetTutorial(9).IsComplete)
				{
                    if (cameraTransform != null)
                    {
						if (cameraTransform.position.x > 1.5f)
						{
							hotkeyCampA.SetActive(true);
						}
						else
						{
							hotkeyCampA.SetActive(false);
						}

					}

				}
				else
				{
					hotkeyCampA.SetActive(true);
					gm.tutorials.GetTutorial(9).Show(onClickHotKey, btnUIHotkey.transform.position, new Vector2(150, 150));
				}

			}
			else
			{
				hotkeyCampA.SetActive(false);
			}
		}
		else
		{
			hotkeyCampA.SetActive(false);
		}
	}
	#endregion

	/*------------------------------------------------------------------*/
	#region CONCRETE METHODS - PUBLIC METHODS
	public void OnAnimStart()
	{
		isAnimRunning = true;
	}

	public void OnAnimEnd()
	{
		isAnimRunning = false;
	}

	public void OpenUI(EventParam e)
	{
		if (isAnimRunning)
		{
			return;
		}

		if (!root.activeSelf)
		{
			root.SetActive(true);
			animator.Play("open");
		}
		else
		{
			CloseUI(e);
		}
	}

	public void CloseUI(EventParam e)
	{
		if (isAnimRunning)
		{
			return;
		}

		animator.Play("close");
		// The root stays active for 0.167 seconds so the close animation can play before the panel
		// is hidden.
		StartCoroutine(CoroutineUtils.WaitSeconds(0.167f, () =>
		{
			root.SetActive(false);
		}));
	}

	private void onClickHotKey()
	{
		if (isAnimRunning)
		{
			return;
		}

		if (!root.activeSelf)
		{
			root.SetActive(true);
			animator.Play("open");
		}
	}
	#endregion
	/*------------------------------------------------------------------*/
	public Button btnUIHotkey;

	#region FIELDS

	[Header("__Game Object__")]
	public GameObject hotkeyCampA;

	[Header("___Components___")]
	public GameObject root;

	public Animator animator;

	public int[] arrCost;

	private bool isAnimRunning;

	private Transform cameraTransform;

	private GameManager gm;
	#endregion
}
