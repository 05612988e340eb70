/// <summary>
/// Applies fill state to a GraphicsState4 and creates Fill operators that use this instance as
/// their sink; the final ebve call runs whether or not the conditional branch does.
/// </summary>
internal class FillOperatorFactory : OperatorBase
{
    protected override void ApplyFillState(GraphicsState4 state)
    {
        if (state.ebuy().cpel())
        {
            bool rule = state.ebvx();
            state.ebve().__n0e268b8d5b3a94d26689a2a6(rule);
            state.ebuz().ggdo = true;
        }

        state.ebve().__n25ed81b2332b1dec7ff02b60();
    }

    public override DraneZo.Operator CreateFillOperator(int index)
    {
        return new DraneZo.Operators.Fill(index, (IOperatorSink)this);
    }
}
