/*
 * Pooled effect that hides itself eight seconds after every reuse.
 */
using UnityEngine;

public class Skill2__90002: MonoBehaviour, IReusable
{
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        Invoke("Destroy", 8f);
    }
}
