/*
 * Holds an Angle setting and an enabled flag, and turns them into a RectangleElement covering the
 * given bounds, adding paint converted from the options only on request.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class ElementStyle : ILayoutBuilder
{
    bool enabled;
    Angle settings = new Angle();

    public ILayoutBuilder Clone()
    {
        // A fresh instance receives both fields through the accessors.
        ElementStyle clone = new ElementStyle();
        clone.SetSettings(GetSettings());
        clone.SetEnabled(GetEnabled());
        return clone;
    }

    public ElementResult CreateLayout(RectangleF bounds, LayoutOptions options, bool withPaint)
    {
        RectangleElement element = new RectangleElement(bounds, GetSettings().ghly(), GetEnabled());
        // When withPaint is false, options is never read.
        if (withPaint)
        {
            element.gygd(PaintConverter.aipm(options));
        }
        return element;
    }

    /// <summary>
    /// Always non-empty, even with default settings.
    /// </summary>
    public bool IsEmpty()
        => false;

    public Angle GetSettings()
    {
        return settings;
    }

    public void SetSettings(Angle value)
    {
        settings = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
