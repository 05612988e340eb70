/// <summary>
/// TryApply fills a slot for a property key; Apply takes a value and returns an IStyleApplier.
/// </summary>
internal interface IStyleApplier
{
    bool TryApply(IPropertyKey key, ValueSlot<object> slot);

    IStyleApplier Apply(IPropertyKey key, object value);
}
