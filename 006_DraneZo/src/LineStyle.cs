/*
 * Holds a border line's width, kind and color, defaulting to a 1px solid gray line, and formats
 * the three values into text through a looked-up format string.
 */
#pragma warning disable 1591

using System;

/// <summary>
/// Represents a line style with width, kind and color.
/// </summary>
internal sealed class LineStyle : ICloneable
{
    private BorderKind _forLineJoin;
    private System.Drawing.Color _forColor;
    private LengthValue _forCoordinate;

    public LineStyle()
    {
        this._forLineJoin = BorderKind.Solid;
        this._forCoordinate = new LengthValue(1f
                             , LengthUnit.Px);
        this._forColor = System.Drawing.Color.Gray;
    }
    public LineStyle(LengthValue arg1, BorderKind arg2, System.Drawing.Color arg3)
    {
        // Assigning through the setters makes the width pass through the Guard check.
        this.SetWidth(arg1);
        this.SetStyle(arg2);
        this.SetColor(arg3);
    }

    public BorderKind GetStyle() { return this._forLineJoin; }

    public void SetStyle(BorderKind value) { this._forLineJoin = value; }

    public System.Drawing.Color GetColor() { return this._forColor; }

    public void SetColor(System.Drawing.Color value) { this._forColor = value; }

    public LengthValue GetWidth() { return this._forCoordinate; }

    public void SetWidth(LengthValue value) { Guard.NotNull(value, StringTable5.Lookup(-844755475)); this._forCoordinate = value; }

    public override string ToString()
    {
        string joinStyle;

        // Each listed border kind maps to its own looked-up name. None and any value outside the
        // listed cases share one name.
        switch (this._forLineJoin)
        {
            case BorderKind.None:
                joinStyle = StringTable5.Lookup(-844747028);
                break;
            case BorderKind.Dotted:
                joinStyle = StringTable5.Lookup(-844740331);
                break;
            case BorderKind.Dashed:
                joinStyle = StringTable5.Lookup(-844740328);
                break;
            case BorderKind.Solid:
                joinStyle = StringTable5.Lookup(-844740309);
                break;
            case BorderKind.Double:
                joinStyle = StringTable5.Lookup(-844740289);
                break;
            case BorderKind.Groove:
                joinStyle = StringTable5.Lookup(-844740158);
                break;
            case BorderKind.Inset:
                joinStyle = StringTable5.Lookup(-844740139);
                break;
            case BorderKind.Outset:
                joinStyle = StringTable5.Lookup(-844740135);
                break;
            case BorderKind.Ridge:
                joinStyle = StringTable5.Lookup(-844740116);
                break;

            default:
                joinStyle = StringTable5.Lookup(-844747028);
                break;
        }

        // The format receives the width, the kind's name and the color as CSS text, in that order.
        return string.Format(StringTable5.Lookup(-844740112)
                , this._forCoordinate
                , joinStyle
                , ImageHelpers.ToCssColor(this._forColor));
    }

    public object Clone()
    {
        // The copy is built through the three-argument constructor, so its width passes the same
        // check again.
        return new LineStyle(this.GetWidth(), this.GetStyle(), this.GetColor());
    }
}
