/*
 * Enemy-side tower that does not shoot but spawns monsters. After the game-start event it plays
 * "skill1" every 10 s, as long as it is alive and the game is not yet won or lost. TriggerSkill
 * then places two monster1 and two monster3 at one point above the tower. Damage and death work as
 * in the other enemy towers.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TowerB3 : MonsterBase, IHealth
{
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private BoxCollider2D box2D;

	[SerializeField]
	private GameObject canvasHealth;

	[SerializeField]
	private Image imgFill;

	[SerializeField]
	private GameObject monster1;

	[SerializeField]
	private GameObject monster3;

	private bool isStart;

	private float _timeInterval;

	private int _hp;

	private int _curHP;

	private bool _dead;
	public override event Action OnKilled;

	public override Vector2 centerPoint
	{
		get
		{
			return new Vector2(base.transform.position.x, base.transform.position.y + 0.6f);
		}
	}

	private void Active()
	{
		this.canvasHealth.SetActive(true);
	}

	private void DeActive()
	{
		this.canvasHealth.SetActive(false);
	}

	public void AdditionHealth(int hp)
	{
	}

	public void ApplyDamage(float damage)
	{
		if (this._dead)
		{
			return;
		}
		this._curHP -= Mathf.RoundToInt(damage);
		if (this._curHP > 0)
		{
			this.imgFill.fillAmount = (float)this._curHP / this._hp;
			if (!this.canvasHealth.activeSelf)
			{
				this.Active();
				base.CancelInvoke("DeActive");
				base.Invoke("DeActive", 0.75f);
				return;
			}
		}
		else
		{
			this._dead = true;
			this.animator.SetTrigger("dead");
			this.box2D.enabled = false;
			GameManager.Instance.listCampB.Remove(base.gameObject);
			GameStatic.TrackingTowerDestroyed++;
			if (this.OnKilled != null)
			{
				this.OnKilled();
			}
		}
	}

	public void ApplyDamageToNeighbourOject(float damage, float radius)
	{
		this.ApplyDamage(damage);
	}

	private void Awake()
	{
		// 600 times 1.05 to the power of the stage, rounded. At stage 10 that is 600 × 1.6289 =
		// 977 HP.
		this._hp = (this._curHP = Mathf.RoundToInt(600f * Mathf.Pow(1.05f, (int)GameStatic.curStageNum)));
		this.iHealth = base.GetComponent<IHealth>();
		this.iDeath = base.GetComponent<IDeath>();
	}

	private void Start()
	{
		GameManager.Instance.AddToMonsterContainer(base.gameObject);
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.y);
	}

	private void Update()
	{
		// A value other than -1 in IsWinOrLose means the match has ended, so the timer stops
		// there. isStart is only set once the START event has arrived.
		if (this._dead || GameStatic.IsWinOrLose != -1 || !this.isStart)
		{
			return;
		}
		this._timeInterval += Time.deltaTime;
		if (this._timeInterval > 10f)
		{
			this._timeInterval = 0f;
			this.animator.SetTrigger("skill1");
		}
	}

	private void OnEnable()
	{
		// The listener is added on enable and removed on disable, so a disabled tower gets no
		// start events.
		EventManager.RegisterListener(EventID.GameState.START, OnGameStart);
	}
	private void OnDisable()
	{
		EventManager.RemoveListener(EventID.GameState.START, OnGameStart);
	}

	private void OnGameStart(EventParam param)
	{
		isStart = true;
	}

	public void TriggerSkill()
	{
		// All four spawns share the same position, 0.5 units above the tower's origin.
		GameManager.Instance.PoolSpawnMonsterWithEffect(this.monster1, base.transform.position + new Vector3(0f, 0.5f, 0f));
		GameManager.Instance.PoolSpawnMonsterWithEffect(this.monster1, base.transform.position + new Vector3(0f, 0.5f, 0f));
		GameManager.Instance.PoolSpawnMonsterWithEffect(this.monster3, base.transform.position + new Vector3(0f, 0.5f, 0f));
		GameManager.Instance.PoolSpawnMonsterWithEffect(this.monster3, base.transform.position + new Vector3(0f, 0.5f, 0f));
	}

	private void Dead()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void ApplyDamage(int id, float damage)
	{
		this.ApplyDamage(damage);
	}

	public void ApplyDamageToNeighbourOject(int id, float damage, float radius)
	{
		this.ApplyDamage(damage);
	}
}
