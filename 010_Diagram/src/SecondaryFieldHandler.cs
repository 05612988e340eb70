/// <summary>
/// Adds no behavior; only fixes the TextNodeBase constructor arguments to constants.
/// </summary>
internal sealed class SecondaryFieldHandler : TextNodeBase
{
	public SecondaryFieldHandler() : base(2, StringTable.GetString2(-231454651), 16508)
	{
	}
}
