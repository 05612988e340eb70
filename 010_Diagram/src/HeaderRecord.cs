/// <summary>
/// TextNodeBase preset with 1, a StringTable label and 16427; nothing overridden.
/// </summary>
internal sealed class HeaderRecord : TextNodeBase
{
	public HeaderRecord()
		: base(1, StringTable.GetString2(-231447619), 16427)
	{
	}
}
