using UnityEngine;

/// <summary>
/// Plain pooled object: reuse does nothing and Destroy only deactivates it.
/// </summary>
public class PoolObject : MonoBehaviour, IReusable
{
    public void OnObjectReuse() { }

    public void Destroy()
    {
        /* Methods Destroy -> GameObject.SetActive(false) */
        gameObject.SetActive(false);
    }
}
