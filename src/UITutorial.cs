using System;
using UnityEngine;

/// <summary>
/// Overlay of one tutorial step: it frames the target at its position and size; tapping the frame
/// runs the step's action and ends the step.
/// </summary>
public class UITutorial : MonoBehaviour
{
    #region Inspector
    [SerializeField] private RectTransform focus;
    #endregion

    private BaseTutorial _tutorial;
    private Action _callback;

    #region Core
    public void SetPosition(BaseTutorial tutorial, Action callback, Vector3 position, Vector2 size)
    {
        _tutorial = tutorial;
        _callback = callback;
        focus.position = position;
        focus.sizeDelta = size;
    }

    public void OnClickFocus()
    {
        _callback();
        _tutorial.Hide();
    }
    #endregion
}
