/// <summary>
/// Returns provider's cmyn, else cmyk, whichever is first non-null, else cmyl; a non-null pick gets
/// called twice.
/// </summary>
internal static class FallbackResolver
{
	public static Resolution2 ResolveFirst(Provider provider)
	{
		if (provider.cmyn() != null)
		{
			Resolution2 preferred = provider.cmyn();
			return preferred;
		}
		if (provider.cmyk() != null)
		{
			return provider.cmyk();
		}
		return provider.cmyl();
	}
}
