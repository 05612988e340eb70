/// <summary>
/// Overrides one inherited member to return a fixed string from the string table.
/// </summary>
internal sealed class ProviderNameOverride : CompareOptions2
{
	public override string __n47adfeac4d6adc477d076756()
	{
		return StringTable5.Lookup(-843744475);
	}
}
