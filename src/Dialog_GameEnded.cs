/*
 * Loads the loading prefab from Resources, instantiates it, and has its Dialog_Loading component
 * load the "map" scene.
 */
using UnityEngine;

public class Dialog_GameEnded : MonoBehaviour
{

    public void OnClickBackMap()
    {
        var loadingPanel = Resources.Load<GameObject>("ui/loading");
        var loadingObj = Instantiate(loadingPanel);
        loadingObj.GetComponent<Dialog_Loading>().PrepareLoad(1);
        loadingObj.GetComponent<Dialog_Loading>().DoLoadIn("map", null);
    }
}
