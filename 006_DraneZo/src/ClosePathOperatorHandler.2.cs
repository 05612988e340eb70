/*
 * Closes the current path, first applying any pending clip to it and marking the clip as applied;
 * created operators are ClosePathEOFillStroke instances carrying their index.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class ClosePathOperatorHandler : OperatorBase
{
    protected override void Execute(GraphicsState4 state)
    {
        if (state.GetPendingClip().IsSet())
        {
            state.GetPath().ApplyClip();
            state.GetFlags().ClipApplied = true;
        }
        state.GetPath().ClosePath();
    }

    public override Operator CreateOperator(int index)
    {
        return new ClosePathEOFillStroke(index, this);
    }
}
