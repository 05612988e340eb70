/*
 * Bind resolves the stored anchor into a point through the paint state and makes that point the
 * origin; SetAnchor can replace the anchor between binds.
 */
using System.Drawing;

internal sealed class AnchoredPointEffect : IRenderBinder
{
    private ValuePair6 anchor;
    public AnchoredPointEffect(ValuePair6 value)
    {
        anchor = value;
    }

    public void Bind(IPaintState state, ClosedPath path)
    {
        PointF point = state.GetPosition(anchor);
        state.SetOrigin(point);
    }

    internal ValuePair6 GetAnchor() { return anchor; }
    internal void SetAnchor(ValuePair6 value) { anchor = value; }
}
