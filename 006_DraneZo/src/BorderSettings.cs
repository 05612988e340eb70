/*
 * Holds a border's line kind, color and width, defaulting to a one-pixel gray dash-dot line.
 * Values change only through the setters, and the width goes to a validator before it is stored;
 * ToString renders all three values through a format string, with the color in CSS form.
 */
using System;
using System.Drawing;
internal sealed class BorderSettings : ICloneable
{
    private BorderLineKind lineStyle;

    private Color color;

    private CssLength4 width;

    public BorderSettings()
    {
        lineStyle = BorderLineKind.DashDot;
        width = new CssLength4(1f, LengthUnit.Pixels);
        color = Color.Gray;
    }

    /// <summary>
    /// Routes each argument through its setter, so a width that SetWidth would reject fails here
    /// too.
    /// </summary>
    public BorderSettings(CssLength4 width, BorderLineKind dashStyle, Color color)
    {
        SetWidth(width);
        SetLineStyle(dashStyle);
        SetColor(color);
    }

    public BorderLineKind GetLineStyle()
    {
        return lineStyle;
    }

    public void SetLineStyle(BorderLineKind value)
    {
        lineStyle = value;
    }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    public CssLength4 GetWidth()
    {
        return width;
    }

    public void SetWidth(CssLength4 value)
    {
        ArgumentValidator.efdm(value, StringDecoder2.GetString(1580704460));
        width = value;
    }

    public override string ToString()
    {
        // Maps the line kind to a display string; any kind not listed falls back to the same
        // string as Solid.
        return string.Format(StringDecoder2.GetString(1580722333), width, lineStyle switch
        {
            BorderLineKind.Solid => StringDecoder2.GetString(1580699529), 
            BorderLineKind.Dash => StringDecoder2.GetString(1580722214), 
            BorderLineKind.Dot => StringDecoder2.GetString(1580722229), 
            BorderLineKind.DashDot => StringDecoder2.GetString(1580722376), 
            BorderLineKind.DashDotDot => StringDecoder2.GetString(1580722396), 
            BorderLineKind.LongDash => StringDecoder2.GetString(1580722387), 
            BorderLineKind.DashLongDash => StringDecoder2.GetString(1580722406), 
            BorderLineKind.DashLongDashDot => StringDecoder2.GetString(1580722426), 
            BorderLineKind.DashLongDashDotDot => StringDecoder2.GetString(1580722313), 
            _ => StringDecoder2.GetString(1580699529), 
        }, ColorFormatting.ColorToCss(color));
    }

    /// <summary>
    /// Builds the copy through the three-argument constructor, so the width is checked again.
    /// </summary>
    public object Clone()
    {
        return new BorderSettings(GetWidth(), GetLineStyle(), GetColor());
    }
}
