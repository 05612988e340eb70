/// <summary>
/// Formatted-state value whose text shows its current offset and length.
/// </summary>
internal sealed class FormattedValue : VersionedValue
{
	public override ItemState Alignment()
	{
		return ItemState.Formatted;
	}

	public override string ToString()
	{
		return string.Format(StringTable.GetTagName(-510299905), CurrentOffset(), Length());
	}
}
