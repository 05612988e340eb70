using System.Drawing;
namespace DraneZo.Drawing;
/// <summary>
/// Base class for all pattern color spaces.
/// </summary>
public abstract class PatternColorSpace
{
    /// <summary>
    /// Associated color.
    /// </summary>
    private Color patternColor;
    /// <summary>
    /// Bounding box of the shading.
    /// </summary>
    private RectangleF boundingBox;
    /// <summary>
    /// True if bounding box need to be honored. The default value is false.
    /// </summary>
    private bool honorBoundingBox;
    internal Color GetColor()
    {
        return patternColor;
    }
    internal void SetColor(Color color)
    {
        patternColor = color;
    }
    internal RectangleF GetBounds()
    {
        return boundingBox;
    }
    internal void SetBounds(RectangleF bbox)
    {
        boundingBox = bbox;
    }
    /// <summary>
    /// Stays false until SetActive(true) is called, because the field starts at its default;
    /// callers read this before relying on the bounds from GetBounds.
    /// </summary>
    internal bool GetActive()
    {
        return honorBoundingBox;
    }
    internal void SetActive(bool useBBox)
    {
        honorBoundingBox = useBBox;
    }
}
