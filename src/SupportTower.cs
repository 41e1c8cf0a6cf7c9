/*
 * Temporary turret that lasts 10 s after reuse. Each frame it looks for a collider in a 2.5-unit
 * radius and, every 0.2 s while it has a target, fires a pooled bullet at non-tower monsters. The
 * bullet leaves from the side facing the target.
 */
using UnityEngine;

public class SupportTower : MonoBehaviour, IReusable
{
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private LayerMask layerMask;

	[SerializeField]
	private Transform atp1;

	[SerializeField]
	private Transform atp2;

	[SerializeField]
	private GameObject bullet;

	private MonsterBase _monsterBase;

	private GameObject _target;

	private float _timeInterval;

	private int _damage;

	private bool _dead;

	private void Start()
	{
		// Creates a pool of 10 bullets under this transform in advance, for the ReuseObject calls
		// in Update.
		PoolManager.instance.CreatePool(bullet, 10, base.transform);
	}

	public void Destroy()
	{
		base.gameObject.SetActive(false);
	}

	public void OnObjectReuse()
	{
		_dead = false;
		_damage = Mathf.RoundToInt(Formula.CalcStatSkill(180, GameStatic.SkillPrefs[3].Level));

		// Once 10 s have passed, _dead stops Update from targeting or firing, and the "dead"
		// animation plays.
		base.StartCoroutine(CoroutineUtils.WaitSeconds(10f, delegate
		{
			_dead = true;
			animator.SetTrigger("dead");
		}));
	}

	private void Update()
	{
		if (_dead) {
			return;
		}

		Collider2D collider2D = Physics2D.OverlapCircle(base.transform.position, 2.5f, layerMask);
		// Colliders tagged CampB are never targeted, even when the layer mask lets them through.
		if (collider2D != null && !collider2D.CompareTag("CampB")) {
			_target = collider2D.gameObject;
		} else {
			_target = null;
		}
		if (_target == null) {
			return;
		}

		// The timer only grows while a target exists. For example, with 0.05 s frames a shot is
		// fired on the fifth frame, when the total first passes 0.2.
		_timeInterval += Time.deltaTime;
		if (_timeInterval > 0.2f) {
			_timeInterval = 0f;
			_monsterBase = _target.GetComponent<MonsterBase>();
			if (_monsterBase && !_monsterBase.isTower)
			{
				// atp1 is used when the target lies to the left of the turret, and atp2 otherwise.
				if (base.transform.position.x > _target.transform.position.x) {
					GameObject go = PoolManager.instance.ReuseObject(bullet, atp1.position, Quaternion.identity);
					BulletBase bull = go.GetComponent<BulletBase>();
					bull.id = 7003;
					bull.damage = _damage;
					bull.LinearLaunch(atp1.position, _target.transform.position, 8f);
				} else {
					GameObject go = PoolManager.instance.ReuseObject(bullet, atp2.position, Quaternion.identity);
					BulletBase bull = go.GetComponent<BulletBase>();
					bull.id = 7003;
					bull.damage = _damage;
					bull.LinearLaunch(atp2.position, _target.transform.position, 8f);
				}
			}
		}
	}
}
