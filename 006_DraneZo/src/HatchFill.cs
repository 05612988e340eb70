/*
 * Describes a hatch fill of kind BrushKind.Hatch: a hatch style plus background and foreground
 * colours. These are stored through setters that the constructor also uses.
 */
using System;
using System.Drawing.Drawing2D;

internal sealed class HatchFill : ScaledSource
{
    private ColorValue9 foreground;

    private ColorValue9 background;

    private HatchStyle style;

    public HatchFill(HatchStyle hatchStyle, ColorValue9 backgroundColor, ColorValue9 foregroundColor)
        : base(BrushKind.Hatch)
    {
        SetStyle(hatchStyle);
        SetBackground(backgroundColor);
        SetForeground(foregroundColor);
    }

    public HatchStyle GetStyle()
    {
        return style;
    }

    public void SetStyle(HatchStyle value)
    {
        style = value;
    }

    public ColorValue9 GetBackground()
    {
        return background;
    }

    /// <summary>
    /// Rejects null with ArgumentNullException, so the background is never null after construction.
    /// </summary>
    public void SetBackground(ColorValue9 value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580493133));
        }
        background = value;
    }

    public ColorValue9 GetForeground()
    {
        return foreground;
    }

    /// <summary>
    /// Follows the same null rule as SetBackground; SetStyle has no check.
    /// </summary>
    public void SetForeground(ColorValue9 value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580493126));
        }
        foreground = value;
    }
}
