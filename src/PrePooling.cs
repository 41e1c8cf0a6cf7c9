/*
 * Holds a serialized TextHP prefab reference; its Start method is empty.
 */
using UnityEngine;

public class PrePooling : MonoBehaviour
{
    [SerializeField] private TextHP txtHpPrefab;

     
    private void Start()
    {
        
    }
}
