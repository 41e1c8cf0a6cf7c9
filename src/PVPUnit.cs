/*
 * When isEnemies is set, Awake moves a soldier to the monster tag and layer and points its target
 * layer name at soldiers.
 */
using UnityEngine;

public class PVPUnit : MonoBehaviour 
{
    public bool isEnemies;

    void Awake()
    {
        if(isEnemies){
            gameObject.tag = "Monster";
                gameObject.layer = LayerMask.NameToLayer("Monster_Layer");
                GetComponent<SoldierController>()._nameLayerMask = "Soldier_Layer";
                GetComponent<SoldierController>().selfLayerMask = 1 << LayerMask.NameToLayer("Monster_Layer");
        }
    }
}
