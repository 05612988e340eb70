/// <summary>
/// Returns a fixed name looked up in StringTable5 as its GetName result.
/// </summary>
internal sealed class DefaultNameProvider2 : KeyBase
{
	public override string GetName()
	{
		return StringTable5.Lookup(-843911115);
	}
}
