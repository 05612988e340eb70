/// <summary>
/// Process-wide instance reached through GetShared. Each getter builds its service on the first
/// call through a null-coalescing assignment and returns that same object on later calls, so the
/// services are created only when first used.
/// </summary>
internal sealed class SharedServices
{
	private static SharedServices shared = new SharedServices();

	private TextOptions textOptions;

	private FontCache fontCache;

	private PathBuilder2 pathBuilder;

	private MetricsProvider metricsProvider;

	private ResourceLoader resourceLoader;

	public static SharedServices GetShared()
	{
		return shared;
	}

	public TextOptions TextOptions()
	{
		return textOptions ?? (textOptions = new TextOptions());
	}

	public FontCache FontCache()
	{
		return fontCache ?? (fontCache = new FontCache());
	}

	public PathBuilder2 PathBuilder()
	{
		return pathBuilder ?? (pathBuilder = new PathBuilder2());
	}

	public MetricsProvider MetricsProvider()
	{
		return metricsProvider ?? (metricsProvider = new MetricsProvider());
	}

	public ResourceLoader ResourceLoader()
	{
		return resourceLoader ?? (resourceLoader = new ResourceLoader());
	}
}
