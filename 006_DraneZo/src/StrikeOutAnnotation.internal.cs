/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal sealed class FillStrokeState : OperatorBase
{
    /// <summary>
    /// A pending clip is applied to the canvas and recorded as applied in the resource cache before
    /// the fill and stroke, so it takes effect before painting.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        if (renderer.GetDrawState().HasPendingClip())
        {
            renderer.GetCanvas().ApplyClip();
            renderer.GetResourceCache().ClipApplied = true;
        }

        renderer.GetCanvas().FillAndStroke();
    }

    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.FillStroke(index, this);
    }
}
