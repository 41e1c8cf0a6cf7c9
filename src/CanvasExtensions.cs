/*
 * Maps a world position to canvas coordinates centred on the canvas, via the camera's viewport,
 * falling back to the main camera when none is passed.
 */
using UnityEngine;

public static class CanvasExtensions
{
    public static Vector2 WorldToCanvas(this Canvas canvas, Vector3 world_position, Camera camera = null)
    {
        if (camera == null)
            camera = Camera.main;
        Vector3 viewportPosition = camera.WorldToViewportPoint(world_position);
        RectTransform canvasRect = canvas.GetComponent<RectTransform>();
        // Viewport 0..1 is scaled by canvas size, then shifted by half: x 0.75 on width 800 gives
        // 600 - 400 = 200.
        return new Vector2((viewportPosition.x * canvasRect.sizeDelta.x) - (canvasRect.sizeDelta.x * 0.5f), (viewportPosition.y * canvasRect.sizeDelta.y) - (canvasRect.sizeDelta.y * 0.5f));
    }
}
