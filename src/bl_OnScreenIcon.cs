/*
 * Places an icon at the screen position of this object plus Offset, held inside the canvas edges
 * when the point is off screen. It projects through Camera.main to viewport coordinates and scales
 * them to canvas pixels, with y flipped to GUI top-down order. It then either draws m_icon with
 * IMGUI or moves the m_image anchor.
 */
using UnityEngine;
using UnityEngine.UI;

public class bl_OnScreenIcon : MonoBehaviour
{
    public Canvas m_canvas;
    public Texture2D m_icon;
    public Image m_image;

    public Color m_color = new Color(1f, 1f, 1f, 0.9f);
    public Vector3 Offset = Vector3.zero;
    public bool useUgui = false;

    void OnGUI()
    {
        if (Camera.main == null)
        {
            return;
        }
        Vector3 position = this.transform.position + Offset;
        Plane plane = new Plane(Camera.main.transform.forward, Camera.main.transform.position);
        // GetSide is true only for points in front of the camera; behind it nothing is drawn, and
        // the uGUI image keeps its last position.
        if (!plane.GetSide(position)) { return; }
        Vector3 p2 = Camera.main.WorldToViewportPoint(position);
        Vector2 dist = new Vector2(p2.x * m_canvas.pixelRect.width, m_canvas.pixelRect.height * (1 - p2.y));
        float space = 12f;
        // A 12-pixel margin keeps the icon on screen: on an 800-pixel-wide canvas, viewport x 1.2
        // gives 960, which is clamped to 788.
        dist.x = Mathf.Clamp(dist.x, space, m_canvas.pixelRect.width - space);
        dist.y = Mathf.Clamp(dist.y, space, m_canvas.pixelRect.height - space);
        if (!useUgui)
        {
            GUI.color = m_color;
            GUI.DrawTexture(new Rect((dist.x) - (m_icon.width * 0.5f), (dist.y) - (m_icon.height * 0.5f), m_icon.width, m_icon.height), m_icon);
        }
        else
        {
            Vector2 pp = m_image.rectTransform.anchoredPosition;
            // The uGUI path halves the position. This assumes a canvas scaled at half the pixel
            // size. UI positions grow upward, so the GUI flip of y is undone.
            pp.x = dist.x * 0.5f;
            pp.y = (m_canvas.pixelRect.height - dist.y) * 0.5f;
            m_image.rectTransform.anchoredPosition = pp;
        }
    }
}
