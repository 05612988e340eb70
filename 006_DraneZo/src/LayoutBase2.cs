/// <summary>
/// Abstract WrappedBrush subclass that holds width, height and line-style run arrays. Its plain
/// getters and setters store and return the given references without validation.
/// </summary>
internal abstract class LayoutBase2 : WrappedBrush
{
	private float[] widths;

	private float[] heights;

	private LineStyle3[] runs;

	public LineStyle3[] GetRuns()
	{
		return runs;
	}

	public void SetRuns(LineStyle3[] value)
	{
		runs = value;
	}

	public float[] GetHeights()
	{
		return heights;
	}

	public void SetHeights(float[] value)
	{
		heights = value;
	}

	public float[] GetWidths()
	{
		return widths;
	}

	public void SetWidths(float[] value)
	{
		widths = value;
	}
}
