/*
 * Deactivates its GameObject delay seconds after each reuse, through a delayed Invoke of Destroy.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour, IReusable
{
    public float delay;

    public void Destroy()
    {
        this.gameObject.SetActive(false);
    }

	public void OnObjectReuse()
	{
        Invoke(nameof(Destroy), delay);
	}

}
