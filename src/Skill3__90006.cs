/*
 * A pooled area effect that explodes once on contact. OnObjectReuse enables the box trigger and
 * schedules deactivation after 10 seconds. The first enemy collider to enter plays the burst
 * animation and damages everything with IHealth within 0.5 on targetLayerMask, then disables the
 * box so it cannot fire again until reused. In PVP the enemy tag depends on _player.isEnemy;
 * otherwise only a non-tower MonsterBase sets it off.
 */
using UnityEngine;

public class Skill3__90006 : MonoBehaviour, IReusable {
    [SerializeField]
    Animator animator;
    [SerializeField]
    public LayerMask targetLayerMask;
    public PlayerController _player;
    public int id;
    public float damage;
    public BoxCollider2D _box;

    public void Destroy(){
        gameObject.SetActive(false);
    }
    public void OnObjectReuse () {
        _box.enabled = true;
        // Invoke by name calls this class's Destroy, which only deactivates the object so the pool
        // can reuse it.
        Invoke("Destroy", 10.0f);
    }

    private void OnTriggerEnter2D(Collider2D collision) {

        if(GameStatic.isPVPMode){
            if(_player.isEnemy){
                if(collision.CompareTag("Soldier")){
                    SoundManager.Play("90006BoomSFX");
                    animator.Play("skill_2b");
                    Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.5f, targetLayerMask);
                    for(int i = 0; i< hitColliders.Length; i++){
                        if(hitColliders[i].gameObject.GetComponent<IHealth>() != null){
                            // The PVP branches call the id-less neighbour overload with a 0.1
                            // radius, so no kill is credited by id.
                            hitColliders[i].gameObject.GetComponent<IHealth>().ApplyDamageToNeighbourOject(damage, 0.1f);
                        }
                    }
                    _box.enabled = false;
                }
            }
            else{
                if(collision.CompareTag("Monster")){
                    SoundManager.Play("90006BoomSFX");
                    animator.Play("skill_2b");
                    Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.5f, targetLayerMask);
                    for(int i = 0; i< hitColliders.Length; i++){
                        if(hitColliders[i].gameObject.GetComponent<IHealth>() != null){
                            hitColliders[i].gameObject.GetComponent<IHealth>().ApplyDamageToNeighbourOject(damage, 0.1f);
                        }
                    }
                    _box.enabled = false;
                }
            }
        }
        else{
            if(collision.gameObject.CompareTag("Monster")){
                if((collision.gameObject.GetComponent<MonsterBase>() != null) && !collision.gameObject.GetComponent<MonsterBase>().isTower){
                    SoundManager.Play("90006BoomSFX");
                    animator.Play("skill_2b");
                    Collider2D[] hitColliders = Physics2D.OverlapCircleAll(transform.position, 0.5f, targetLayerMask);
                    for(int i = 0; i< hitColliders.Length; i++){
                        if(hitColliders[i].gameObject.GetComponent<IHealth>() != null){
                            // CampB-tagged colliders inside the blast take no damage.
                            if(!hitColliders[i].CompareTag("CampB"))
                                hitColliders[i].gameObject.GetComponent<IHealth>().ApplyDamage(id, damage);
                        }
                    }
                    // Disabling the box stops later contacts from exploding again during the same
                    // use.
                    _box.enabled = false;
                }
            }
        }
    }
}
