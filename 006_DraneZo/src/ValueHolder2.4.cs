/// <summary>
/// Stores one ValueEventBase&lt;int&gt; reference, readable within the assembly but replaceable
/// only from inside this class.
/// </summary>
internal sealed class ValueHolder2 : HolderBase
{
    private ValueEventBase<int> currentValue;

    internal ValueEventBase<int> GetCurrentValue()
    {
        return currentValue;
    }

    private void SetCurrentValue(ValueEventBase<int> value)
    {
        currentValue = value;
    }
}
