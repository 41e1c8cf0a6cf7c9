/*
 * Enemy-side tower: it scales its health and damage with the stage number, shoots at soldiers
 * within 2.5 units every 2 s, and shows its health bar briefly when hit. At zero HP it stops
 * acting, leaves the enemy camp list and plays its death animation. All damage overloads pass to
 * ApplyDamage(float).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TowerB : MonsterBase, IHealth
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

	[SerializeField]
	private PolygonCollider2D boxObstacle;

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
		canvasHealth.SetActive(true);
		if (boxObstacle != null) {
			boxObstacle.gameObject.SetActive(true);
		}
	}

	private void DeActive()
	{
		canvasHealth.SetActive(false);
		if (boxObstacle != null) {
			boxObstacle.gameObject.SetActive(false);
		}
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
			// Fill equals remaining HP over max HP. For example, 672 max HP after a 134-damage hit
			// leaves 538, a fill of about 0.8.
			this.imgFill.fillAmount = (float)this._curHP / this._hp;
			if (!this.canvasHealth.activeSelf)
			{
				this.Active();
				base.CancelInvoke("DeActive");
				// The bar hides 0.5 s after it was last shown. A hit while it is already visible
				// does not reset that time.
				base.Invoke("DeActive", 0.5f);
				return;
			}
		}
		else
		{
			this._dead = true;
			this.animator.SetTrigger("dead");
			this.box2D.enabled = false;
			GameManager.Instance.listCampB.Remove(base.gameObject);
			// Counted only here, on the killing hit; a dead tower ignores later hits.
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
		// 500 times 1.03 to the power of the stage, rounded. At stage 10 that is 500 × 1.3439 =
		// 672 HP, and damage is 100 × 1.3439 = 134.
		this._hp = (this._curHP = Mathf.RoundToInt(500f * Mathf.Pow(1.03f, (int)GameStatic.curStageNum)));
		this._damage = Mathf.RoundToInt(100f * Mathf.Pow(1.03f, (int)GameStatic.curStageNum));
		// Because the timer starts equal to the 2 s threshold, the first shot fires as soon as a
		// target is found.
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
		Collider2D collider2D = Physics2D.OverlapCircle(base.transform.position, 2.5f, this.layerMask);
		if (collider2D != null)
		{
			this._target = collider2D.gameObject;
		}
		else
		{
			this._target = null;
		}
		if (this._target == null)
		{
			return;
		}
		this._timeInterval += Time.deltaTime;
		if (this._timeInterval > 2f)
		{
			this._timeInterval = 0f;
			this._soldierBase = this._target.GetComponent<SoldierBase>();
			// Only non-tower soldiers are shot. Other colliders still hold _target and advance the
			// timer.
			if (this._soldierBase && !this._soldierBase.isTower)
			{
				GameObject go = PoolManager.instance.ReuseObject(this.bullet, this.attackPoint.position, Quaternion.identity);
				BulletBase bull = go.GetComponent<BulletBase>();
				bull.damage = this._damage;
				bull.LinearLaunch(this.attackPoint.position, this._soldierBase.centerPoint, 10f);
			}
		}
	}

	private void Dead()
	{
		if (this.boxObstacle != null)
		{
			UnityEngine.Object.Destroy(this.boxObstacle.gameObject);
		}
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
