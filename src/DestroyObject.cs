/*
 * Hides the object, rather than destroying it, delay seconds after each reuse.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour, IReusable
{
    public float delay = 0f;

    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        // Invoke finds the method by its name string, so renaming Destroy silently breaks this.
        Invoke("Destroy", delay);
    }
}
