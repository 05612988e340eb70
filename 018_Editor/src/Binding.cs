/// <summary>
/// Wraps one BindingRange, which the internal constructor supplies.
/// </summary>
internal sealed class Binding
{
    private BindingRange range;

    internal Binding(BindingRange range)
    {
        this.range = range;
    }
}
