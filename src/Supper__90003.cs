/*
 * The static Instance holds the last object to awaken, giving other code access to attack90003.
 */
using UnityEngine;

public class Supper__90003 : MonoBehaviour
{
    public static Supper__90003 Instance;

    public Attack90003 attack90003;

    void Awake()
    {
        Instance = this;
    }
}
