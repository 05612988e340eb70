/// <summary>
/// A TextNodeBase built with fixed arguments 2, a string-table label and 16510.
/// </summary>
internal sealed class StringRecord5 : TextNodeBase
{
	public StringRecord5() : base(2, StringTable.GetString2(-231448562), 16510)
	{
	}
}
