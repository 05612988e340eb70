/// <summary>
/// Carries an integer and reports its entry kind as Value.
/// </summary>
internal sealed class ValueKindProvider : ReaderBase
{
	internal int Value;

	internal ValueKindProvider(int value)
	{
		Value = value;
	}

	internal override EntryKind CreateReader()
	{
		return EntryKind.Value;
	}
}
