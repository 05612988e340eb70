/// <summary>
/// Holds a bitmap of packed pixels together with its dimensions. CreateStyle wraps the pixels,
/// inverted first when the inherited IsEnabled flag is set, in a DataSegment. That segment also
/// takes the shape's position, radius, style and visibility, and the method returns it inside a
/// ColorValue8.
/// </summary>
internal class ImageTile : Shape3
{
	internal int Width;

	internal int Height;

	internal int Depth;

	internal byte[] Pixels;

	internal bool Compressed;

	private bool inverted;

	public ImageTile(FillKind2 fillKind, int width)
		: base(fillKind)
	{
		Width = width;
	}

	public ImageTile(FillKind2 fillKind, int width, int height, int depth)
		: base(fillKind)
	{
		Width = width;
		Height = height;
		Depth = depth;
	}

	public ImageTile(FillKind2 fillKind, int width, int height, int depth, byte[] data)
		: base(fillKind)
	{
		Width = width;
		Height = height;
		Depth = depth;
		Pixels = data;
	}

	public override ColorValue8 CreateStyle()
	{
		ColorValue8 colorValue = new ColorValue8();
		colorValue.SetKind(PixelFormat3.xwxk);
		byte[] array = Pixels;
		// InvertPixels writes into new arrays, so the stored Pixels array is left as it was.
		if (IsEnabled)
		{
			array = InvertPixels(Pixels);
		}
		// The segment is built from Height and Depth; Width is not passed.
		DataSegment segment = new DataSegment(Height, Depth, array);
		segment.SetPositionX(Position.X);
		segment.SetPositionY(Position.Y);
		segment.SetStrokeWidth(Radius);
		segment.SetOrigin(Style);
		segment.SetDirty(IsVisible);
		colorValue.SetShade(segment);
		return colorValue;
	}

	public virtual int GetWidth()
	{
		return Width;
	}

	public virtual void SetWidth(int value)
	{
		Width = value;
	}

	public virtual int GetHeight()
	{
		return Height;
	}

	public virtual void SetHeight(int value)
	{
		Height = value;
	}

	public virtual int GetDepth()
	{
		return Depth;
	}

	public virtual void SetDepth(int value)
	{
		Depth = value;
	}

	public virtual byte[] GetPixels()
	{
		return Pixels;
	}

	public virtual void SetPixels(byte[] value)
	{
		Pixels = value;
	}

	public virtual bool IsCompressed()
	{
		return Compressed;
	}

	public virtual void SetCompressed(bool value)
	{
		Compressed = value;
	}

	public virtual bool IsInverted()
	{
		return inverted;
	}

	public virtual void SetInverted(bool value)
	{
		inverted = value;
	}

	/// <summary>
	/// Unpacks the bytes to one entry per bit, flips each entry, then packs them again using Height
	/// and Depth. For example, bits 1,0,1 become 0,1,0.
	/// </summary>
	protected byte[] InvertPixels(byte[] dataInput)
	{
		byte[] array = BitPacking.BytesToBits(dataInput);
		byte[] array2 = new byte[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			// Any value other than 1 becomes 1, not only 0.
			array2[i] = (byte)((array[i] == 1) ? 0u : 1u);
		}
		return BitPacking.PackBits(array2, Height, Depth);
	}
}
