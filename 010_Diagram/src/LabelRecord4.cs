/// <summary>
/// StringTableFormatter parsed from bytes at an offset, whose overridden hook returns one fixed
/// StringTable string.
/// </summary>
internal sealed class LabelRecord4 : StringTableFormatter
{
	public LabelRecord4(byte[] data, int offset, ShapeTextResolver resolver)
		: base(data, offset, resolver)
	{
	}
	protected override string __nbffa2e5eea744556cece8ad5()
	{
		return StringTable.GetString2(-231457152);
	}
}
