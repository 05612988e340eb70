/*
 * Maps LabeledPoint nodes for the "curveto" handler name in both directions. ConfigureResponse
 * writes the prefix under "point" and the position under "omega" into the session, and
 * CreateMessage rebuilds a LabeledPoint from those same two keys.
 */
using System.Drawing;
internal sealed class PointConverter : HttpMessageHandler {
    [System.Runtime.CompilerServices.SpecialName]
    protected override string Name() {
        return "curveto";
    }
    public override bool CanHandle(Node5 crvTo) {
        return crvTo is LabeledPoint;
    }
    /// <summary>
    /// Expects CanHandle to have returned true first. Any other Node5 makes the as-cast yield null,
    /// and the next line then throws NullReferenceException.
    /// </summary>
    protected override void ConfigureResponse(Node5 crvTo, StreamHandler gObj) {
        LabeledPoint point = crvTo as LabeledPoint;
        gObj.GetSession().bbjz("point", point.GetPrefix());
        gObj.GetSession().bbjw("omega", point.GetPosition());
    }
    protected override Node5 CreateMessage(ScopedValueReader gphics) {
        // Both keys are required; if either is missing, null is returned rather than a partial
        // point.
        if (gphics.TryGetText("point", out var value) && gphics.TryGetScopedPoint("omega", out var value2))
        {
            return new LabeledPoint(value2, value);
        }
        return null;
    }
}
