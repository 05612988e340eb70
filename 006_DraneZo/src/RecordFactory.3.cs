/// <summary>
/// Wraps the given kind, name, text, value, extra and descriptor in a new RecordEntry, returned as
/// IValueProvider.
/// </summary>
internal sealed class RecordFactory : BaseFactory, IRecordFactory2
{
    public IValueProvider CreateRecord(byte kind, string? name, string? text, object? value,
        object? extra, DescriptorInfo descriptor)
    {
        return new RecordEntry(kind, name, text, value, extra, descriptor);
    }
}
