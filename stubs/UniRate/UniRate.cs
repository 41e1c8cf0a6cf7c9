// Stand-in for UniRate: the rating prompt is printed; asking to rate counts as the user going to rate.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    private static UniRate instance;

    /// <summary>
    /// Made on first use, on an object kept across scene loads.
    /// </summary>
    public static UniRate Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UniRateManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UniRate>();
            }
            return instance;
        }
    }

    public event Action OnUserAttemptToRate;

    /// <summary>
    /// Shows the rating prompt; no one answers it.
    /// </summary>
    public void PromptIfNetworkAvailable()
    {
        Debug.Log("[UniRate] PromptIfNetworkAvailable");
    }

    /// <summary>
    /// Opens the store's rating page, as the user who goes to rate.
    /// </summary>
    public void RateIfNetworkAvailable()
    {
        Debug.Log("[UniRate] RateIfNetworkAvailable");
        OnUserAttemptToRate?.Invoke();
    }
}
