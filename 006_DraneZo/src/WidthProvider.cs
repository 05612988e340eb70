/// <summary>
/// Holds a width fixed at construction and exposes it read-only.
/// </summary>
internal sealed class WidthProvider : ObservableModel, TextMetricsBase
{
	private double width;

	public double Width
	{
		get
		{
			return width;
		}
	}

	internal WidthProvider(double value)
	{
		width = value;
	}
}
