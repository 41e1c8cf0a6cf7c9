using System;
using UnityEngine;

public class UITutorial : MonoBehaviour
{
    public void SetPosition(BaseTutorial tutorial, Action callback, Vector3 position, Vector2 size)
    {
    }
}
