/// <summary>
/// Supplies a scheme name fetched from the shared string table.
/// </summary>
internal sealed class SchemeNameProvider : Converter4
{
	public override string GetSchemeName()
	{
		return StringTable5.Lookup(-843911100);
	}
}
