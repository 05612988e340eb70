/// <summary>
/// Runs the close-path even-odd fill-and-stroke operator, first applying any pending clip and
/// flagging it in the resource cache; GetOperator wraps this factory in a ClosePathEOFillStroke
/// operator.
/// </summary>
internal sealed class ClosePathFillStrokeFactory : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 a)
    {
        if (a.GetDrawState().HasPendingClip())
        {
            a.GetCanvas().ApplyClip();
            a.GetResourceCache().PathClipped = true;
        }
        a.GetCanvas().CloseFillStrokeEvenOdd();
    }

    public override DraneZo.Operator GetOperator(int a)
    {
        return new DraneZo.Operators.ClosePathEOFillStroke(a, (IContentWriter2)this);
    }
}
