/// <summary>
/// Text-node record that passes constant arguments and a table string to TextNodeBase.
/// </summary>
internal sealed class SectionMarkerRecord : TextNodeBase
{
	public SectionMarkerRecord() : base(1, StringTable.GetString2(-231447696), 16469)
	{
	}
}
