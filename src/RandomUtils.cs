using UnityEngine;

/// <summary>
/// Weighted random choices.
/// </summary>
public static class RandomUtils
{
    /// <summary>
    /// Picks an index with the chance of its weight among all.
    /// </summary>
    public static int Choose(params float[] probs)
    {
        float total = 0f;
        foreach (float p in probs)
        {
            total += p;
        }
        float point = Random.value * total;
        for (int i = 0; i < probs.Length; i++)
        {
            if (point < probs[i])
            {
                return i;
            }
            point -= probs[i];
        }
        return probs.Length - 1;
    }
}
