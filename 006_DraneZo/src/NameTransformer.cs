/// <summary>
/// Passes a name and one string-table entry to zef.gmlz, and shares a single object through
/// Instance.
/// </summary>
internal sealed class NameTransformer : IStringTransformer
{
	public static readonly IStringTransformer Instance = new NameTransformer();

	public string __n7102807eefa71fabad004834(string name)
	{
		return zef.gmlz(name, StringTable5.Lookup(-844748075));
	}
}
