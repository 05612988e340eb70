using System;



/// <summary>
/// Represents Glyph's bitmap
/// </summary>
internal sealed class GlyphCanvas
{
	private byte[,] pixels;
	private int columnCount;
	private int rowCount;
	private double dpi;
	private int pointSize;
	private double pixelSize;
	private int originX;
	private int originY;
	private int advance;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="GlyphCanvas" /> class.
	/// </summary>
	/// <param name="pointSize">The glyph height in points.</param>
	/// <param name="dpi">The resolution.</param>
	public GlyphCanvas(int pointSize, double dpi) 
	{
		this.dpi = dpi;
		this.pointSize = pointSize;
		// Pixel size is dpi × points / 72, e.g. 12 pt at 96 dpi gives 16 px.
		this.pixelSize = (dpi * pointSize / 72);
		// Eight horizontal pixels pack into one byte, so 16 px give 2 byte columns and 16 rows;
		// the cell is square.
		this.columnCount = (int)Math.Ceiling(this.pixelSize / 8);
		this.rowCount = (int)Math.Ceiling(this.pixelSize);
		this.pixels = new byte[this.columnCount, this.rowCount];
		this.originX = 0;
		this.originY = 0;
	}

	/// <summary>
	/// Gets the bitmap data.
	/// </summary>
	/// <returns>BitMap data.</returns>
	public byte[,] GetPixels()
	{
		return this.pixels;
	}

	/// <summary>
	/// Gets horisontal and vertical resolution in dots per inch (DPI).
	/// </summary>
	/// <returns>Resolution in dots per inch (DPI).</returns>
	public double GetDpi()
	{
		return this.dpi;
	}
	/// <summary>
	/// Gets the height of the bitmap in pixels.
	/// </summary>
	/// <returns>Height of the bitmap in pixels.</returns>
	public double GetPixelSize()
	{
		return this.pixelSize;
	}
	/// <summary>
	/// Gets the glyph height in points.
	/// </summary>
	/// <returns>Glyph height in points.</returns>
	public int GetPointSize()
	{
		return this.pointSize;
	}
	/// <summary>
	/// Gets the left bound.
	/// </summary>
	/// <returns>Left bound.</returns>
	public int GetOriginX()
	{
		return this.originX;
	}
	/// <summary>
	/// Sets the left bound.
	/// </summary>
	/// <param name="value">Left.</param>
	public void SetOriginX(int value)
	{
		this.originX = value;
	}
	/// <summary>
	/// Gets the lower bound.
	/// </summary>
	/// <returns>Lower bound.</returns>
	public int GetOriginY()
	{
		return this.originY;
	}
	/// <summary>
	/// Sets the lower bound.
	/// </summary>
	/// <param name="value">Lower bound.</param>
	public void SetOriginY(int value)
	{
		this.originY = value;
	}
	/// <summary>
	/// Gets the advance width.
	/// </summary>
	/// <returns>Advance width.</returns>
	public int GetAdvance()
	{
		return this.advance;
	}
	/// <summary>Sets the advance width.</summary>
	/// <param name="value">Advance width.</param>
	public void SetAdvance(int value)
	{
		this.advance = value;
	}
	
	/// <summary>
	/// Sets the pixel.
	/// </summary>
	/// <param name="x">X coordinate.</param>
	/// <param name="y">Y coordinate.</param>
	public void SetPixel(int x, int y)
	{
		int xv = x - this.originX;
		int yv = y - this.originY;
		// Coordinates are relative to the origin; points left of or below it are ignored.
		if (xv >= 0 && yv >= 0)
		{
			int i = 0;
			// Splits xv into byte column and bit; bit 0 is the leftmost pixel of a byte.
			while (xv >= 8)
			{
				xv -= 8;
				i++;
			}
			try
			{
				// Pixels beyond the bitmap are silently dropped.
				if (i < this.columnCount && yv < this.rowCount)
					this.GetPixels()[i, yv] |= (byte)(1 << xv);
			}
			catch (System.IndexOutOfRangeException)
			{ }
		}
		
	}
}
