/*
 * Pooled effect that deactivates itself ten seconds after each reuse.
 */
using UnityEngine;

public class Skill4__90001 : MonoBehaviour, IReusable
{
    public void Destroy()
    {
        gameObject.SetActive(false);

    }

    public void OnObjectReuse()
    {
        Invoke("Destroy", 10f);
    }
    
}
