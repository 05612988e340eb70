//.net
using System.Drawing.Drawing2D;

/// <summary>
/// Hatch colors fill effect.
/// </summary>
internal sealed class HatchBrushInfo : MarkupNode
{
    /// <summary>
    /// The foreground color .
    /// </summary>
    private ArgbColor _foreColor;

    /// <summary>
    /// the background color.
    /// </summary>
    private ArgbColor _backColor;

    /// <summary>
    /// hatch style.
    /// </summary>
    private HatchStyle _style;

    /// <summary>
    /// constructs a new instance
    /// </summary>
    /// <param name="style">The hatch style.</param>
    /// <param name="foreColor">The foreground color.</param>
    /// <param name="backColor">The background color.</param>
    public HatchBrushInfo(HatchStyle style, ArgbColor foreColor, ArgbColor backColor) : base(FillKind.Hatch)
    {
        this.SetHatchStyle(style);
        this.SetForeColor(foreColor);
        this.SetBackColor(backColor);
    }

    /// <summary>
    /// returns hatch style.
    /// </summary>
    /// <returns> The hatch style</returns>
    public HatchStyle GetHatchStyle()
    {
        return _style;
    }

    /// <summary>
    /// sets hatch style.
    /// </summary>
    /// <param name="style">Hatch style to set.</param>
    public void SetHatchStyle(HatchStyle style)
    {
        _style = style;
    }

    /// <summary>
    /// returns the fore color.
    /// </summary>
    /// <returns> the fore color. </returns>
    public ArgbColor GetForeColor()
    {
        return _foreColor;
    }

    /// <summary>
    /// sets the fore color.
    /// </summary>
    /// <param name="foreColor">The foreground color to set.</param>
    public void SetForeColor(ArgbColor foreColor)
    {
        // Null colors are rejected here, and the constructor calls these setters so the same
        // checks apply there.
        if (foreColor == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231425195));
        }
        _foreColor = foreColor;
    }

    /// <summary>
    /// returns the background color.
    /// </summary>
    /// <returns>The background color. </returns>
    public ArgbColor GetBackColor()
    {
        return _backColor;
    }

    /// <summary>
    /// sets the background color.
    /// </summary>
    /// <param name="backcolor">Back color to be set.</param>
    public void SetBackColor(ArgbColor backcolor)
    {
        if (backcolor == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231425240));
        }
        _backColor = backcolor;
    }
}
