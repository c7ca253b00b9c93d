// Small working replacement for the Gamelogic grid library: the base behaviour, the example cell
// and the example helpers, in the global namespace where the scripts use them without a using.
using UnityEngine;

public class GLMonoBehaviour : MonoBehaviour { }

/// <summary>
/// A cell with a colour, a text and two frames: it shows its frame, or its highlight frame while
/// HighlightOn.
/// </summary>
public class Cell : GLMonoBehaviour
{
    int frame;
    int highlightFrame;

    public Color Color { get; private set; }
    public string Text { get; private set; }
    public bool HighlightOn { get; set; }

    /// <summary>The frame shown now.</summary>
    public int Frame { get { return HighlightOn ? highlightFrame : frame; } }

    public void SetColor(Color color) { Color = color; }
    public void SetText(string text) { Text = text; }
    public void SetFrame(int index) { frame = index; }
    public void SetHighlightFrame(int index) { highlightFrame = index; }
}

public static class ExampleUtils
{
    public static readonly Color[] colors =
    {
        new Color(0.91f, 0.30f, 0.24f), new Color(0.18f, 0.80f, 0.44f), new Color(0.20f, 0.60f, 0.86f),
        new Color(0.95f, 0.77f, 0.06f), new Color(0.61f, 0.35f, 0.71f), new Color(0.90f, 0.49f, 0.13f),
        new Color(0.10f, 0.74f, 0.61f), new Color(0.93f, 0.94f, 0.95f),
    };

    /// <summary>Goes from a at t = 0 to b at t = 1, t clamped.</summary>
    public static Color Blend(float t, Color a, Color b)
    {
        t = Mathf.Clamp01(t);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    /// <summary>The screen in world units: the camera looks at the origin, one unit per pixel.</summary>
    public static Rect ScreenRect
    {
        get { return new Rect(-Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height); }
    }

    /// <summary>The point in root's space under that screen pixel.</summary>
    public static Vector3 ScreenToWorld(GameObject root, Vector3 screenPosition)
    {
        var world = new Vector3(screenPosition.x - Screen.width / 2f, screenPosition.y - Screen.height / 2f, 0);
        return root.transform.InverseTransformPoint(world);
    }

    public static Vector3 ScreenToWorld_NGUI(GameObject root, Vector3 screenPosition)
    {
        return ScreenToWorld(root, screenPosition);
    }
}
