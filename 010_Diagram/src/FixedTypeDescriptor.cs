/// <summary>
/// TextNodeBase subclass built from fixed arguments: 2, a table string and 16608.
/// </summary>
internal sealed class FixedTypeDescriptor : TextNodeBase
{
	public FixedTypeDescriptor() : base(2, StringTable.GetString2(-231465707), 16608)
	{
	}
}
