/// <summary>
/// Named report element with five public display strings set from decoded constants. The format
/// string has its own id and the other four share one id. GetDefaultName is overridden to return a
/// further decoded string.
/// </summary>
internal sealed class FieldDescriptor4 : AutoNumberedName
{
	public string label = StringDecoder2.GetString(1580706923);

	public string description = StringDecoder2.GetString(1580706923);

	public string unit = StringDecoder2.GetString(1580706923);

	public string format = StringDecoder2.GetString(1580579976);

	public string tooltip = StringDecoder2.GetString(1580706923);

	internal FieldDescriptor4(string sqlCreate, ReportElement sMetadataDatabase)
		: base(sqlCreate, sMetadataDatabase)
	{
	}

	protected override string GetDefaultName()
	{
		return StringDecoder2.GetString(1580674951);
	}
}
