/*
 * Base for reusable objects: Destroy resets the object to (-100, -100, -100) at unit scale instead
 * of destroying it, and OnObjectReuse is an empty hook.
 */
using UnityEngine;

public abstract class ReusableBase : MonoBehaviour
{
    private Vector3 RESET_POSITION = new Vector3(-100f, -100f, -100f);
    private Vector3 RESET_SCALE = Vector3.one;

    public virtual void OnObjectReuse()
    {

    }

    /// <summary>
    /// Overrides should call base.Destroy to keep the position and scale reset.
    /// </summary>
    public virtual void Destroy()
    {
        ResetDefault();
    }

    private void ResetDefault()
    {
        transform.position = RESET_POSITION;
        transform.localScale = RESET_SCALE;
    }
}
