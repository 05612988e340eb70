/*
 * Mutable holder of a signed origin X and Y and an unsigned extent X and Y. The constructor sets
 * all four, and paired getter and setter methods change them one at a time. The extents cannot be
 * negative.
 */
using Aspose.Diagram;

using Font = System.Drawing.Font;

internal sealed class SizeAndOffset
{
	private int originX;
	private int originY;
	private uint extentX;
	private uint extentY;

	public SizeAndOffset(int originX, int originY, uint extentX, uint extentY)
	{
		this.originX = originX;
		this.originY = originY;
		this.extentX = extentX;
		this.extentY = extentY;
	}

	public int OriginX()
	{
		return originX;
	}

	public void OriginX(int value)
	{
		originX = value;
	}

	public int OriginY()
	{
		return originY;
	}

	public void OriginY(int value)
	{
		originY = value;
	}

	public uint ExtentX()
	{
		return extentX;
	}

	public void ExtentX(uint value)
	{
		extentX = value;
	}

	public uint ExtentY()
	{
		return extentY;
	}

	public void ExtentY(uint value)
	{
		extentY = value;
	}
}
