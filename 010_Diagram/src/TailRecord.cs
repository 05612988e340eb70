/// <summary>
/// TextNodeBase preset with 1, a StringTable label and 16514; no overrides.
/// </summary>
internal sealed class TailRecord : TextNodeBase
{
	public TailRecord()
		: base(1, StringTable.GetString2(-231434401), 16514)
	{
	}
}
