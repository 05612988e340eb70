/// <summary>
/// Record built with base argument 18 whose FormatText fills a fixed format string with its
/// arguments.
/// </summary>
internal sealed class FormatStringRecord : RecordBase
{
	public FormatStringRecord()
		: base(18)
	{
	}

	public override string FormatText(params string[] args)
	{
		return string.Format(StringTable.GetString2(-231421945), args);
	}
}
