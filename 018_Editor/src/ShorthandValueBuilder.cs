/*
 * Collects the direction of a linear gradient and combines it with the color stop data kept by the
 * ItemContainer base to build a BorderRadius. SetAngle, SetSide and SetCorner each throw once kind
 * is no longer NotSpecified, so only one of them can take effect. Build picks the factory that
 * matches kind, or CreateDefault when kind is NotSpecified.
 */
using System;

using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class ShorthandValueBuilder : ItemContainer
{
    /// <summary>
    /// Records which of angle, side or corner was set; only the matching field below holds a
    /// meaningful value.
    /// </summary>
    private BorderRadius.ValueKind kind;
    private Angle angle;
    private Side side;
    private Corner corner;

    public ShorthandValueBuilder()
    {
    }

    internal void SetAngle(Angle angle)
    {
        if (this.kind != BorderRadius.ValueKind.NotSpecified)
        {
            throw new InvalidOperationException(
                string.Format(
                    "Angle has been specified already. Trying to change {0} -> {1}",
                    angle.SerializeDefault(),
                    this.kind.ToString()));
        }

        this.kind = BorderRadius.ValueKind.Angle;
        this.angle = angle;
    }

    internal void SetSide(Side side)
    {
        if (this.kind != BorderRadius.ValueKind.NotSpecified)
        {
            throw new InvalidOperationException(
                string.Format(
                    "Side has been specified already. Trying to change {0} -> {1}", side, this.kind.ToString()));
        }

        this.kind = BorderRadius.ValueKind.Side;
        this.side = side;
    }

    internal void SetCorner(Corner corner)
    {
        if (this.kind != BorderRadius.ValueKind.NotSpecified)
        {
            throw new InvalidOperationException(
                string.Format(
                    "Corner has been specified already. Trying to change {0} -> {1}", corner, this.kind.ToString()));
        }

        this.kind = BorderRadius.ValueKind.Corner;
        this.corner = corner;
    }

    /// <summary>
    /// ggh must have a value and ggi must hold at least two entries. The first two entries go to
    /// the factory, and entries from index 2 on are appended in order; for example, five entries
    /// give two at creation and three appended.
    /// </summary>
    internal BorderRadius Build()
    {
        if (!this.ggh.HasValue)
        {
            throw new InvalidOperationException("Unable to get ending color stop position.");
        }

        if (this.ggi.Count < 2)
        {
            throw new InvalidOperationException(
                $"Invalid number of starting color stops count for gradient. Required 2 at least, got {this.ggi.Count}.");
        }

        var res = this.kind switch
        {
            BorderRadius.ValueKind.Angle => BorderRadius.CreateAngle(this.ggh.Value, this.angle, this.ggi[0], this.ggi[1]),
            BorderRadius.ValueKind.Side => BorderRadius.CreateSide(this.ggh.Value, this.side, this.ggi[0], this.ggi[1]),
            BorderRadius.ValueKind.Corner => BorderRadius.CreateCorner(this.ggh.Value, this.corner, this.ggi[0], this.ggi[1]),
            BorderRadius.ValueKind.NotSpecified => BorderRadius.CreateDefault(this.ggh.Value, this.ggi[0], this.ggi[1]),
            _ => throw new InvalidOperationException($"Wrong 'style' for linear gradient. 'Style type'={this.kind}"),
        };
        if (this.ggi.Count > 2)
        {
            for (var i = 2; i < this.ggi.Count; i++)
            {
                res.Append(this.ggi[i]);
            }
        }

        return res;
    }
}
