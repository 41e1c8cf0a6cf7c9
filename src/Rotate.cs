/*
 * Spins its object about the y axis at 100 degrees per second.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Rotate : MonoBehaviour 
{
    private Vector3 angle;
    private void Start()
    {
        // Cached so the starting x and z angles stay fixed.
        angle = this.transform.eulerAngles;
    }
    void Update()
    {
        angle.y += Time.deltaTime * 100f;
        this.transform.eulerAngles = angle;
    }
    
}
