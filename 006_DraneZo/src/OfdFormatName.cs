/// <summary>
/// Overrides one name method to return a single fixed decoded string.
/// </summary>
internal sealed class OfdFormatName : ProviderRegistry3
{
	public override string __nfbaf5ecad6242dc7b16da0df()
	{
		return StringDecoder2.GetString(1581166661);
	}
}
