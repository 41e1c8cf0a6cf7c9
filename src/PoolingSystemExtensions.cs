/*
 * Extension methods let a GameObject call PoolingSystem's destroy, particle-effect and sound
 * routines on itself, passing each argument through unchanged.
 */
using UnityEngine;

public static class PoolingSystemExtensions 
{
    public static void DestroyAPS(this GameObject myobject)
    {
        PoolingSystem.DestroyAPS(myobject);
    }

    public static void PlayEffect(this GameObject particleEffect, int particlesAmount)
    {
        PoolingSystem.PlayEffect(particleEffect, particlesAmount);
    }

    public static void PlaySound(this GameObject soundSource)
    {
        PoolingSystem.PlaySound(soundSource);
    }
}
