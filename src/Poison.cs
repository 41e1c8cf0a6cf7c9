/*
 * When reused, poisons the monsters inside a 2.85 by 1 box on the target layers, skipping bosses
 * and towers, then deactivates itself after timeDestroy seconds.
 */
using UnityEngine;

public class Poison : MonoBehaviour, IReusable
{
    public float timeDestroy;
    public LayerMask targetLayerMask;
    public void Destroy()
    {
        /* Method Destroy -> GameObject.SetActive(false) */
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        var collider2Ds = Physics2D.OverlapBoxAll(transform.position, new Vector2(2.85f, 1f), 0, targetLayerMask);
        foreach (var collider2D in collider2Ds)
        {
            if (collider2D.gameObject.CompareTag("Monster"))
            {
                // Expects every Monster-tagged hit to carry a MonsterBase whose iEffect is set.
                var monsterBase = collider2D.gameObject.GetComponent<MonsterBase>();
                if (!monsterBase.isBoss && !monsterBase.isTower)
                {
                    monsterBase.iEffect.Poison();
                } 
            }
        }
        Invoke(nameof(Destroy), timeDestroy);
    }
}
