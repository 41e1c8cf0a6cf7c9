/*
 * Pooled effect with nothing to set up; Destroy just hides it.
 */
using UnityEngine;

public class Skill3__90005: MonoBehaviour, IReusable
{
    public void Destroy()
    {
        gameObject.SetActive(false);
    }

    public void OnObjectReuse()
    {
        
    }
}
