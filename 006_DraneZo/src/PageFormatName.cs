/// <summary>
/// Overrides one name method to return a single fixed decoded string.
/// </summary>
internal sealed class PageFormatName : CommandBase2
{
	public override string __nfbaf5ecad6242dc7b16da0df()
	{
		return StringDecoder2.GetString(1579320739);
	}
}
