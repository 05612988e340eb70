/// <summary>
/// Holds two signed indexes and four unsigned values for width, height and X and Y offsets, through
/// plain getters and setters. None of them checks or derives anything, and every field starts at
/// zero until it is set.
/// </summary>
internal sealed class Metrics
{
	private int firstIndex;

	private int secondIndex;

	private uint width;

	private uint height;

	private uint offsetX;

	private uint offsetY;

	public Metrics()
	{
	}

	public int GetFirstIndex()
	{
		return this.firstIndex;
	}

	public void SetFirstIndex(int value)
	{
		this.firstIndex = value;
	}

	public int GetSecondIndex()
	{
		return this.secondIndex;
	}

	public void SetSecondIndex(int value)
	{
		this.secondIndex = value;
	}

	public uint GetWidth()
	{
		return this.width;
	}

	public void SetWidth(uint value)
	{
		this.width = value;
	}

	public uint GetHeight()
	{
		return this.height;
	}

	public void SetHeight(uint value)
	{
		this.height = value;
	}

	public uint GetOffsetX()
	{
		return this.offsetX;
	}

	public void SetOffsetX(uint value)
	{
		this.offsetX = value;
	}

	public uint GetOffsetY()
	{
		return this.offsetY;
	}

	public void SetOffsetY(uint value)
	{
		this.offsetY = value;
	}
}
