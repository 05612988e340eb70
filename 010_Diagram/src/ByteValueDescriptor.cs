/// <summary>
/// LabeledIntToken subclass whose TypeCode is always 122, built from fixed base arguments.
/// </summary>
internal sealed class ByteValueDescriptor : LabeledIntToken
{
	[System.Runtime.CompilerServices.SpecialName]
	protected override byte TypeCode()
	{
		return 122;
	}

	public ByteValueDescriptor() : base(1, StringTable.GetString2(-231454602), 1073742056)
	{
	}
}
