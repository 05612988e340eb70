/// <summary>
/// Checks itself during construction: when the tag is ValueKind.Simple, the extra data must be a
/// byte array, or a metadata exception is thrown.
/// </summary>
internal sealed class ValidatedConverter : TaggedValue<ValueKind, RawTiffTag>
{
	public ValidatedConverter(ValueKind kind, RawTiffTag tag) : base(kind, tag)
	{
		assignValue();
	}
	public ValidatedConverter(ValueKind kind, RawTiffTag tag, object metadata) : base(kind, tag, metadata)
	{
		assignValue();
	}
	private void assignValue()
	{
		if (GetTag() == ValueKind.Simple && !(GetExtra() is byte[]))
		{
			throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510299229));
		}
	}
}
