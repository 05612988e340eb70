/// <summary>
/// Passes 3, a table string and 16549 to TextNodeBase; opacity is 122.
/// </summary>
internal sealed class FormatRecord3 : TextNodeBase
{
	public FormatRecord3()
		: base(3, StringTable.GetString2(-231418491), 16549)
	{
	}

	protected override byte GetOpacity()
	{
		return 122;
	}
}
