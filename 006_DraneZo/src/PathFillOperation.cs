/*
 * Sets the current path's fill mode to alternate, draws it through the canvas state, then starts a
 * new path; Execute always returns true.
 */
using System;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class PathFillOperation : ThrowingNode
{
    ///<inheritdoc/>
    public override string GetName()
    {
        return StringTable5.Lookup(-845030517);
    }

    ///<inheritdoc/>
    public override bool Execute(EvalStack stack)
    {
        stack.GetCanvasState().GetCurrentPath().SetFillMode(FillMode.Alternate);
        stack.GetCanvasState().DrawPath(stack);
        stack.GetCanvasState().CreatePath();
        return true;
    }
}
