/// <summary>
/// Formats values with TextHelper.Format and a fixed StringTable pattern, through one shared
/// instance.
/// </summary>
internal sealed class StringNormalizer : IUrlFormatter
{
	public static readonly IUrlFormatter Instance = new StringNormalizer();
	public string Format(string value)
	{
		return TextHelper.Format(value, StringTable.Get(1487052663));
	}
}
