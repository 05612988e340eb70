/*
 * Strokes the current path, first applying any pending clip to it and recording in the graphics
 * state that the clip was applied; CreateOperator builds the matching Stroke operator.
 */
#nullable enable
internal sealed class StrokeStateHandler : OperatorBase
{
    protected override void ApplyState(GraphicsState4 gs)
    {
        if (gs.GetClipping().IsPending())
        {
            gs.GetPath().Clip();
            gs.GetGraphicsState().clipApplied = true;
        }
        gs.GetPath().Stroke();
    }

    public override DraneZo.Operator CreateOperator(int glyphIndex)
    {
        return new DraneZo.Operators.Stroke(glyphIndex, this);
    }

}
