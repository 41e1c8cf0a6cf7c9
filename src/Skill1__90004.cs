/*
 * Pooled effect whose Destroy hides it and resets local scale to one.
 */
using UnityEngine;

public class Skill1__90004:  MonoBehaviour, IReusable
{
    public void Destroy()
    {
        gameObject.SetActive(false);
        transform.localScale = Vector3.one;
    }

    public void OnObjectReuse()
    {
        
    }
}
