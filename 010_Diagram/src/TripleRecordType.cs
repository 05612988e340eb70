/// <summary>
/// Configures LabeledIntToken with 3, a string-table label and a fixed number.
/// </summary>
internal sealed class TripleRecordType : LabeledIntToken
{
	public TripleRecordType() : base(3, StringTable.GetString2(-231447979), 1073742029)
	{
	}
}
