/// <summary>
/// Holds an enabled switch, a replaceable dxn strategy and an untyped state.
/// </summary>
internal interface IStrategyHolder
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    dxn GetStrategy();
    void SetStrategy(dxn strategy);
    object GetState();
}
