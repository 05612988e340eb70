/// <summary>
/// Pairs an integer level, starting at zero, with an RgbaPixel that is created at construction and
/// never reassigned here.
/// </summary>
internal sealed class ScannerHolder
{
	private int level;

	private RgbaPixel scanner;

	public ScannerHolder()
	{
		scanner = new RgbaPixel();
	}

	public int Level()
	{
		return level;
	}

	public void SetLevel(int value)
	{
		level = value;
	}

	public RgbaPixel Scanner()
	{
		return scanner;
	}
}
