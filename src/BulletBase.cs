/*
 * Shared base for pooled projectiles: empty virtual launch hooks that subclasses override, helpers
 * for facing angles, and an alpha fade that restores full opacity when done.
 */
using UnityEngine;

public class BulletBase : BulletBaseClass
{
    [SerializeField] SpriteRenderer spriteRenderer;
    public bool isHypnotize;

    public virtual void LinearLaunch(Vector3 from, Vector3 to, float speed)
    {

    }

    public virtual void LinearLaunchObject(Vector3 from, GameObject to, float speed)
    {

    }

    public virtual void CurveLaunch(Vector2 from, Vector2 to, float speed)
    {

    }

    public virtual void CurveLaunch(Vector2 from, Vector2 to, float speed, float gravity, System.Action<Vector3> OnFinish = null)
    {
       
    }

    public virtual void CurveLaunchObject(Vector2 from, GameObject to, float speed)
    {
        
    }

    public float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 difference = vec2 - vec1;
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        // Vector2.Angle is unsigned, so the sign comes from whether vec2 is below vec1: (0,0) to
        // (0,-1) gives -90.
        return Vector2.Angle(Vector2.right, difference) * sign;
    }

    public float AngleRotate(Vector2 a, Vector2 b)
    {
        Vector2 c = b - a;
        // Atan2 radians times this factor give degrees in -180..180; (0,0) to (1,1) gives 45.
        return Mathf.Atan2(c.y, c.x) * 57.29578f;
    }

    public void FadeColor(System.Action OnFinish, float time = 3)
    {
        StartCoroutine(CoroutineUtils.Lerp(time, 1, 0, fValue =>
        {
            spriteRenderer.color = new Color(1f, 1f, 1f, fValue);
        }, () =>
        {
            if (OnFinish != null)
                OnFinish();
            // Opacity is reset after OnFinish so a reused bullet starts visible; the tint is also
            // forced back to white.
            spriteRenderer.color = new Color(1f, 1f, 1f, 1);
        }));
    }
}
