/// <summary>
/// Stores one object as its state and returns what SetState last stored, or null before any call.
/// </summary>
internal sealed class ValueHolder18 : PlaceholderBase
{
    private object value;
    internal override object GetState()
    {
        return this.value;
    }
    internal override void SetState(object value)
    {
        this.value = value;
    }
}
