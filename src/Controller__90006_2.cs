/*
 * Drives a bouncing projectile: Initialize hides the caster object, tweens toward a target at
 * constant speed, damages it on arrival, then chains to the next nearby collider. The chain ends
 * after eight hits or when nothing else is in range. After eight hits the object is destroyed
 * where it stands; with nothing in range it first flies back to the position saved in Start.
 * Either way the caster object is re-enabled before destruction.
 */
using DG.Tweening;
using UnityEngine;

public class Controller__90006_2 : MonoBehaviour
{
    [SerializeField] private GameObject a__90006_2;
    [SerializeField] private GameObject b__90006_2;
    [SerializeField] private GameObject c__90006_2;
    [SerializeField] private Transform centerPivot;
    [SerializeField] public LayerMask targetLayerMask;
    [HideInInspector] public GameObject target;
    [HideInInspector] public MonsterBase monsterBase;
    public SoldierBase _soldierBase;
    private Vector3 savePosition;
    public Collider2D overlap2D;
    /// <summary>
    /// Number of hits so far. It is never reset, so the recursive calls share it.
    /// </summary>
    public int count;
    private float radiusRange = 0.5f;


    public void Initialize(GameObject self, GameObject nextTarget, float damage)
    {
        target = nextTarget;
        if (target)
        {
            if (self.activeSelf)
            {
                self.SetActive(false);
            }
            if (GameStatic.isPVPMode)
            {
                _soldierBase = target.GetComponent<SoldierBase>();
            }
            else
            {
                monsterBase = target.GetComponent<MonsterBase>();
            }
            // SetSpeedBased makes 5 a speed in units per second rather than a duration, so longer
            // hops take longer.
            transform.DOMove(target.transform.position, 5f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
            {
                SoundManager.Play("90006Skill3SFX");
                a__90006_2.SetActive(false);
                b__90006_2.SetActive(true);
                c__90006_2.SetActive(false);
                if (GameStatic.isPVPMode)
                {
                    _soldierBase.iHealth.ApplyDamage(damage);
                }
                else
                {
                    monsterBase.iHealth.ApplyDamage(damage);
                }
                count++;
                // The first collider in range other than the target just hit.
                overlap2D = System.Array.Find(Physics2D.OverlapCircleAll(centerPivot.position, radiusRange, targetLayerMask), c => c.gameObject != target);
                // Trace of the limit: count is 1 after the first hit and 8 after the eighth, when
                // count < 8 fails. Damage therefore lands at most eight times, each time with the
                // same damage value.
                if (overlap2D && overlap2D.gameObject != target)
                {
                    if (count < 8)
                    {
                        Initialize(self, overlap2D.gameObject, damage);
                    }
                    else
                    {
                        target = null;
                        if (!self.activeSelf)
                        {
                            self.SetActive(true);
                        }
                        Destroy(gameObject);
                    }
                    if (target)
                    {
                        // Points the b visual toward the new target once the chain continues.
                        b__90006_2.transform.rotation = Quaternion.Euler(0, 0, MathUtils.AngleInDeg(transform.position, target.transform.position));
                    }
                }
                else
                {
                    a__90006_2.SetActive(false);
                    b__90006_2.SetActive(false);
                    c__90006_2.SetActive(true);
                    // With no further target, switches to the c visual aimed back at savePosition
                    // and returns there before re-enabling the caster and destroying itself.
                    c__90006_2.transform.rotation = Quaternion.Euler(0, 0, MathUtils.AngleInDeg(transform.position, savePosition));
                    transform.DOMove(savePosition, 5f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
                    {
                        if (!self.activeSelf)
                        {
                            self.SetActive(true);
                        }
                        Destroy(gameObject);
                    });
                }
            });
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        savePosition = transform.position;
    }
}
