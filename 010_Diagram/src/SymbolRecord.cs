/// <summary>
/// LabeledIntToken preset with 1, a table label and 1073741867.
/// </summary>
internal sealed class SymbolRecord : LabeledIntToken
{
	public SymbolRecord() : base(1, StringTable.GetString2(-231447619), 1073741867)
	{
	}
}
