/// <summary>
/// Configure hands service registration to ServiceLocator2.fdso; Initialize ignores its options.
/// </summary>
internal struct EmptyVisitor : IElementRewriter
{
	public void Configure(IServiceCollection services)
	{
		ServiceLocator2.fdso(services);
	}

	public void Initialize(ConfigurationOptions options)
	{
	}
}
