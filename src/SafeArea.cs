/*
 * Keeps this RectTransform's anchors matched to the screen's safe area. It checks every frame and
 * reapplies only when the rectangle changes.
 */
using UnityEngine;

public class SafeArea : MonoBehaviour
{
    RectTransform Panel;
    Rect LastSafeArea = new Rect(0, 0, 0, 0);

    void Awake()
    {
        Panel = GetComponent<RectTransform>();
        Refresh();
    }

    void Update()
    {
        Refresh();
    }

    void Refresh()
    {
        var safeArea = GetSafeArea();

        if (safeArea != LastSafeArea)
        {
            ApplySafeArea(safeArea);
        }
    }

    Rect GetSafeArea()
    {
        return Screen.safeArea;
    }

    void ApplySafeArea(Rect r)
    {
        LastSafeArea = r;
        
        // Convert safe area rectangle from absolute pixels to %
        Vector2 anchorMin = r.position;
        // Example: a 1080x1820 area at (0,100) on a 1080x2020 screen gives anchors (0, 0.0495) to
        // (1, 0.9505).
        Vector2 anchorMax = r.position + r.size;
        
       
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        
        Panel.anchorMin = anchorMin;
        Panel.anchorMax = anchorMax;
    }
}
