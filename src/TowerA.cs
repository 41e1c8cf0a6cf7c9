/*
 * Player-side tower that both takes damage and shoots at monsters. Its health and damage grow with
 * the stage number. Each hit lowers its HP and briefly shows the health bar. At zero HP it stops
 * acting, plays its death animation and leaves the camp list. Dead() later removes it and its
 * obstacle collider.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TowerA : SoldierBase, IHealth
{
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private BoxCollider2D box2D;

	[SerializeField]
	private LayerMask layerMask;

	[SerializeField]
	private Transform atp1;

	[SerializeField]
	private Transform atp2;

	[SerializeField]
	private GameObject bullet;

	[SerializeField]
	private GameObject canvasHealth;

	[SerializeField]
	private Image imgFill;

	[SerializeField]
	private PolygonCollider2D boxObstacle;

	private MonsterBase _monsterBase;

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
			return new Vector2(base.transform.position.x, base.transform.position.y + 0.5f);
		}
	}

	/// <summary>
	/// Active and DeActive show and hide the health bar together with the obstacle collider, when
	/// there is one.
	/// </summary>
	private void Active()
	{
		canvasHealth.SetActive(true);
		if (this.boxObstacle != null){
			this.boxObstacle.gameObject.SetActive(true);
		}
	}

	private void DeActive()
	{
		canvasHealth.SetActive(false);
		if (this.boxObstacle != null){
			this.boxObstacle.gameObject.SetActive(false);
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
		// Damage is rounded before it is subtracted, so a hit of 0.4 changes nothing and a hit of
		// 0.6 removes 1 HP.
		this._curHP -= Mathf.RoundToInt(damage);
		if (this._curHP > 0)
		{
			// When the tower survives a hit, the lose state is set if GetMissionStatus(2) or
			// GetMissionStatus(5) returns false.
			if (!GameManager.Instance.GetMissionStatus(2))
			{
				Debug.Log("vao");
				GameStatic.SetWinOrLose((int)WIN_LOSE_TYPE.lose, true);
			}

			if (!GameManager.Instance.GetMissionStatus(5))
			{
				GameStatic.SetWinOrLose((int)WIN_LOSE_TYPE.lose, true);
			}
			// Fill is the remaining fraction: for example, 1184 max HP and a 300-damage hit leave
			// 884, a fill of about 0.747.
			this.imgFill.fillAmount = (float)this._curHP / this._hp;
			// The bar is only shown and timed to hide after 0.5 s when it is hidden. Hits that
			// land while it is visible do not extend that time.
			if (!this.canvasHealth.activeSelf)
			{
				this.Active();
				base.CancelInvoke("DeActive");
				base.Invoke("DeActive", 0.5f);
				return;
			}
		}
		else
		{
			// Turning the collider off and leaving listCampA keeps the dying tower from being
			// targeted or counted.
			this._dead = true;
			this.animator.SetTrigger("dead");
			this.box2D.enabled = false;
			GameManager.Instance.listCampA.Remove(base.gameObject);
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
		// Health is 800 times 1.04 to the power of the stage, rounded. At stage 10 that is 800 ×
		// 1.4802 = 1184, and damage is 150 × 1.4802 = 222.
		this._hp = (this._curHP = Mathf.RoundToInt(800f * Mathf.Pow(1.04f, (int)GameStatic.curStageNum)));
		this._damage = Mathf.RoundToInt(150f * Mathf.Pow(1.04f, (int)GameStatic.curStageNum));
		// Starting the timer at 1 means the first shot fires on the first frame that has a target,
		// because 1 plus any frame time is more than 1.
		this._timeInterval = 1f;
		this.box2D = base.GetComponent<BoxCollider2D>();
		this.iHealth = base.GetComponent<IHealth>();
		this.iDeath = base.GetComponent<IDeath>();
	}

	private void Start()
	{
		GameManager.Instance.AddToSoldierContainer(base.gameObject);
		// Copies y into z, so the depth of the tower follows its height on screen.
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.y);
	}

	private void Update()
	{
		if (this._dead)
		{
			return;
		}
		Collider2D collider2D = Physics2D.OverlapCircle(base.transform.position, 2f, this.layerMask);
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
		if (this._timeInterval > 1f)
		{
			this._timeInterval = 0f;
			this._monsterBase = this._target.GetComponent<MonsterBase>();
			// Any collider in the 2-unit radius becomes the target, but only non-tower monsters
			// are shot. A radiusAoe of 0.01 keeps the bullet's area effect very small.
			if (this._monsterBase && !this._monsterBase.isTower)
			{
				GameObject go = PoolManager.instance.ReuseObject(this.bullet, this.atp1.position, Quaternion.identity);
				BulletBase bull = go.GetComponent<BulletBase>();
				bull.id = 7003;
				bull.damage = this._damage;
				bull.radiusAoe = 0.01f;
				bull.LinearLaunch(this.atp1.position, this._monsterBase.centerPoint, 8f);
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
	}

	public void ApplyDamageToNeighbourOject(int id, float damage, float radius)
	{
	}
}
