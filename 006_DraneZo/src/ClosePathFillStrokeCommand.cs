/*
 * Runs only state changes: when the draw state is in text mode it ends the canvas text state and
 * sets the resource cache's SkipShowTextOperator flag, then always begins a letter state.
 */
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Represents the close path, fill and stroke operator.
/// </summary>
internal sealed class ClosePathFillStrokeCommand : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 state)
    {
        if (state.GetDrawState().IsInTextState())
        {
            state.GetCanvas().EndTextState();
            state.GetResourceCache().SkipShowTextOperator = true;
        }
        state.GetCanvas().BeginLetterState();
    }

    public override Operator GetOperator(int id)
    {
        // Wraps this command in a ClosePathFillStroke operator that carries the given id.
        return new ClosePathFillStroke(id, this);
    }
}
