/*
 * Pooled effect with no reuse setup; Destroy only deactivates it.
 */
using UnityEngine;

public class Skill2__90003 : MonoBehaviour, IReusable
{
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        
    }
}
