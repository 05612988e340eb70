/// <summary>
/// Metrics provider that also reports integer width and height.
/// </summary>
internal interface ISizeProvider2 : IMetricsProvider
{
	int GetWidth2();

	int GetHeight();
}
