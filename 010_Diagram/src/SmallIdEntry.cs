/// <summary>
/// Node definition passing 1, a fixed label and a code to its base.
/// </summary>
internal sealed class SmallIdEntry : TextNodeBase
{
	public SmallIdEntry() : base(1, StringTable.GetString2(-231422153), 16421)
	{
	}
}
