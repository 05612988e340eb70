/// <summary>
/// Command type whose only override returns a fixed decoded string.
/// </summary>
internal sealed class TitleProvider2 : CommandBase2
{
	public override string __nfbaf5ecad6242dc7b16da0df()
	{
		return StringDecoder2.GetString(1579320750);
	}
}
