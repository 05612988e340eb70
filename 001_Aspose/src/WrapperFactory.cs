/// <summary>
/// Creates a new kcf from the stored CryptoFactory2 on each Defaults call.
/// </summary>
internal sealed class WrapperFactory : IDefaultsProvider
{
	protected readonly CryptoFactory2 Source;

	public WrapperFactory(CryptoFactory2 param)
	{
		this.Source = param;
	}

	public Content Defaults()
	{
		return new kcf(this.Source);
	}
}
