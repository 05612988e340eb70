/// <summary>
/// Fills in FactoryBase4's two hooks: a fresh StateValue, and a WrappedValue pairing a state with
/// its transform function.
/// </summary>
internal sealed class WrapperFactory2 : FactoryBase4<WrappedValue, StateValue, PathPoint>
{
    protected override StateValue CreateState()
    {
        return new StateValue();
    }

    protected override WrappedValue CreateWrapped(StateValue state, System.Func<StateValue, StateValue> transform)
    {
        return new WrappedValue(state, transform);
    }
}
