/// <summary>
/// Stores a width and a height fixed at construction and returns them through GetWidth and
/// GetHeight.
/// </summary>
internal sealed class BlockRef
{
	private int width;

	private int height;

	public BlockRef(int width, int height)
	{
		this.width = width;
		this.height = height;
	}

	internal int GetWidth()
	{
		return width;
	}

	internal int GetHeight()
	{
		return height;
	}
}
