/// <summary>
/// Configures LabeledIntToken with 2, a string-table label and a fixed number.
/// </summary>
internal sealed class ShortRecordType : LabeledIntToken
{
	public ShortRecordType() : base(2, StringTable.GetString2(-231465214), 1073741888)
	{
	}
}
