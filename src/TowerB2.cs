/*
 * Enemy-side tower that launches curved shots at soldiers. Update picks a target and starts the
 * "atk1" animation every 5 s. TriggerAttack then spawns a pooled bullet aimed at the soldier
 * stored by Update. Health handling matches the other enemy towers, but the bar stays up for 0.75
 * s and there is no obstacle collider.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TowerB2 : MonsterBase, IHealth
{
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private BoxCollider2D box2D;

	[SerializeField]
	private LayerMask layerMask;

	[SerializeField]
	private Transform attackPoint;

	[SerializeField]
	private GameObject bullet;

	[SerializeField]
	private GameObject canvasHealth;

	[SerializeField]
	private Image imgFill;

	private SoldierBase _soldierBase;

	private GameObject _target;

	private float _timeInterval;

	private int _hp;

	private int _curHP;

	private int _damage;

	private bool _dead;
	public override event Action OnKilled;

	public override Vector2 centerPoint
	{
		get
		{
			return new Vector2(base.transform.position.x, base.transform.position.y + 0.3f);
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
		// 400 times 1.04 to the power of the stage, rounded. At stage 10 that is 592 HP, and
		// damage is 500 × 1.4802 = 740.
		this._hp = (this._curHP = Mathf.RoundToInt(400f * Mathf.Pow(1.04f, (int)GameStatic.curStageNum)));
		this._damage = Mathf.RoundToInt(500f * Mathf.Pow(1.04f, (int)GameStatic.curStageNum));
		// Starting at 2 against a 5 s threshold, the first attack comes about 3 s after a target
		// appears.
		this._timeInterval = 2f;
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
		if (this._dead)
		{
			return;
		}
		// Checks up to 7.5 units away but keeps only the first collider more than 1 unit to the
		// left of the tower. If no collider qualifies, _target stays null and the timer does not
		// run.
		Collider2D[] colliders = Physics2D.OverlapCircleAll(base.transform.position, 7.5f, this.layerMask);
		this._target = null;
		foreach (Collider2D collider2D in colliders)
		{
			if (collider2D != null)
			{
				if (collider2D.transform.position.x < base.transform.position.x - 1f)
				{
					this._target = collider2D.gameObject;
					break;
				}
			}
			this._target = null;
		}
		if (this._target == null)
		{
			return;
		}
		this._timeInterval += Time.deltaTime;
		if (this._timeInterval > 5f)
		{
			this._timeInterval = 0f;
			this._soldierBase = this._target.GetComponent<SoldierBase>();
			if (this._soldierBase && !this._soldierBase.isTower)
			{
				this.animator.SetTrigger("atk1");
			}
		}
	}

	public void TriggerAttack()
	{
		GameObject go = PoolManager.instance.ReuseObject(this.bullet, this.attackPoint.position, Quaternion.identity);
		BulletBase bull = go.GetComponent<BulletBase>();
		bull.damage = this._damage;
		// Aims at _soldierBase as set by the last Update that attacked, and reads its centerPoint
		// when this method runs, not when the attack started.
		bull.CurveLaunch(this.attackPoint.position, this._soldierBase.centerPoint, 0.5f, 5f, null);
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
