/// <summary>
/// Holds two integer value writers, exposed through internal getter methods, with private setter
/// methods as the only way to assign them.
/// </summary>
internal sealed class DualValueHolder : NameBuilderBase
{
    private ValueWriter3<int> first;
    private ValueWriter3<int> second;
    internal ValueWriter3<int> FirstItems()
    {
        return first;
    }
    private void SetFirstItems(ValueWriter3<int> value)
    {
        first = value;
    }
    internal ValueWriter3<int> SecondItems()
    {
        return second;
    }
    private void SetSecondItems(ValueWriter3<int> value)
    {
        second = value;
    }
}
