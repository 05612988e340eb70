/// <summary>
/// Validates a value tagged with a ChangeKind on construction: the value must not be null, and
/// Added or Modified entries must carry a byte array as their context.
/// </summary>
internal sealed class ValidatedMetadataValue : TaggedValue2<ChangeKind, object>
{
    public ValidatedMetadataValue(ChangeKind kind, AlignedRecord record)
        : base(kind, record)
    {
        this.Validate();
    }

    public ValidatedMetadataValue(ChangeKind kind, object value, byte[] data)
        : base(kind, value, data)
    {
        this.Validate();
    }

    private void Validate()
    {
        ArgumentGuard.ThrowIfNull(this.GetValue(), StringTable.GetTagName(-510299593));
        // Other change kinds skip the byte-array check.
        if (this.GetKey() == ChangeKind.Added || this.GetKey() == ChangeKind.Modified)
        {
            if (!(this.GetContext() is byte[]))
                throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510299229));
        }
    }
}
