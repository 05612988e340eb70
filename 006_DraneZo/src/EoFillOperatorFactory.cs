/// <summary>
/// Builds EOFill operators bound to this factory. When a fill finishes, it runs an extra ebve step
/// and sets ggdo only if cpel reports true.
/// </summary>
internal sealed class EoFillOperatorFactory : OperatorBase
{
    protected override void FinishFill(GraphicsState4 state)
    {
        if (state.ebuy().cpel())
        {
            state.ebve().__n0f390fa977ad21f9e3e5b495();
            state.ebuz().ggdo = true;
        }
        state.ebve().__n25ed81b2332b1dec7ff02b60();
    }

    public override DraneZo.Operator CreateEoFillOperator(int index)
    {
        return new DraneZo.Operators.EOFill(index, this);
    }
}
