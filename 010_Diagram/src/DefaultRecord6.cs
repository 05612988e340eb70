/// <summary>
/// Text node type whose constructor fixes all three TextNodeBase arguments.
/// </summary>
sealed class DefaultRecord6 : TextNodeBase
{
	public DefaultRecord6()
		: base(1, StringTable.GetString2(-231418406), 16477)
	{
	}
}
