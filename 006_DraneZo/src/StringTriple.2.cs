/// <summary>
/// As a struct, assignment copies all five string references, and every field defaults to null.
/// </summary>
internal struct StringTriple
{
	public string Name;

	public string Value;

	public string Label;

	public string Prefix;

	public string Suffix;
}
