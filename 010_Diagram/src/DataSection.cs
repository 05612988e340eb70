/// <summary>
/// Summary description for DataSection.
/// </summary>
internal sealed class DataSection : LabeledRecord
{
	/// <summary>
	/// Both constructors share the same label and the same type identifier.
	/// </summary>
	public DataSection(byte[] data, int index)
		:base(data, index, StringTable.GetString2(-231447372), 16512)
	{
	}

	public DataSection():base(StringTable.GetString2(-231447372), 16512)
	{}
}
