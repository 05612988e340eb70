/*
 * Mutable holder for a target point, an enabled flag, a label, and a width and height. Each value
 * has a plain getter and setter, and nothing is validated, so empty labels or negative sizes are
 * kept as given.
 */
using Aspose.Diagram;

internal sealed class StyleSettings
{
    private Point2D target;
    private bool enabled;

    private string label;

    private float width;

    private float height;

    /// <summary>
    /// The constructor assigns through the setters, so any change made to a setter also applies at
    /// construction.
    /// </summary>
    public StyleSettings(Point2D target, bool enabled, string label, float width, float height)
    {
        SetTarget(target);
        SetEnabled(enabled);
        SetLabel(label);
        SetWidth(width);
        SetHeight(height);
    }

    public Point2D GetTarget()
    {
        return target;
    }

    public void SetTarget(Point2D value)
    {
        target = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }
}
