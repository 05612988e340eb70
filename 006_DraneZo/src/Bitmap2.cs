/*
 * Holds a one-bit-per-pixel square bitmap whose side is worked out from a size and a resolution.
 * The bits are packed eight to a byte along x, and SetPixel subtracts the stored offsets before it
 * sets a bit. Rotation and offsets are only stored and returned here.
 */
using System;

#pragma warning disable 108
internal sealed class Bitmap2
{
	private byte[,] _pixels;
	private int _columns;
	private int _rows;
	private double _dpi;
	private int _widthPixels;
	private double _widthPoints;
	private int _offsetX;
	private int _offsetY;
	private int _rotation;

	public Bitmap2(int size, double resolution)
	{
		this._dpi = resolution;
		this._widthPixels = size;
		// Size is scaled by resolution / 72, so size 72 at resolution 300 gives 300.
		this._widthPoints = resolution * size / 72d;
		// A byte holds eight horizontal pixels, so 300 pixels need ceil(300 / 8) = 38 columns but
		// 300 rows.
		this._columns = (int)global::System.Math.Ceiling((double)this._widthPoints / 8);
		this._rows = (int)global::System.Math.Ceiling((double)this._widthPoints);
		this._pixels = new byte[_columns, _rows];
		this._offsetX = 0;
		this._offsetY = 0;
	}

	public byte[,] GetPixels()
	{
		return this._pixels;
	}

	public double GetDpi()
	{
		return this._dpi;
	}

	public int GetWidthPixels()
	{
		return this._widthPixels;
	}

	public void SetPixel(int x, int y)
	{
		// Coordinates are shifted by the offsets before use, so a pixel left of or above the
		// offset origin is ignored.
		int bit = x - this._offsetX;
		int row = y - this._offsetY;
		if (bit >= 0)
		{
			if (row >= 0)
			{
				int column = 0;
				// Repeated subtraction gives column = bit / 8 and leaves bit = bit % 8, so x = 19
				// sets bit 3 of column 2.
				while (bit >= 8)
				{
					bit -= 8;
					column++;
				}
				try
				{
					// Pixels outside the grid are dropped without an error.
					if (column < this._columns && row < this._rows)
					{
						ref byte n = ref this.GetPixels()[column, row];
						n |= (byte)(1 << bit);
					}
				}
				catch (IndexOutOfRangeException)
				{
				}
			}
		}
	}

	public double GetWidthPoints()
	{
		return this._widthPoints;
	}

	public int GetRotation()
	{
		return this._rotation;
	}

	public void SetRotation(int value)
	{
		this._rotation = value;
	}

	public int GetOffsetX()
	{
		return this._offsetX;
	}

	public void SetOffsetX(int value)
	{
		this._offsetX = value;
	}

	public int GetOffsetY()
	{
		return this._offsetY;
	}

	public void SetOffsetY(int value)
	{
		this._offsetY = value;
	}
}

#pragma warning restore 108
