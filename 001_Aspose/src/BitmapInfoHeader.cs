/// <summary>
/// Holds the fields of a Windows BITMAPINFOHEADER and moves them to and from a binary stream.
/// ReadFrom and WriteTo share one fixed 40-byte field order. GetPaletteSize works out how many
/// bytes of color table follow the header from the bit depth, the compression and the colors-used
/// count.
/// </summary>
internal sealed class BitmapInfoHeader
{
	private int width;
	private int height;
	private ushort planes;
	private ushort bitCount;
	private uint compression;
	private uint imageSize;
	private int xPixelsPerMeter;
	private int yPixelsPerMeter;
	private uint colorsUsed;
	private uint colorsImportant;
	/// <summary>
	/// Defaults to 40, the byte count that ReadFrom and WriteTo each move: nine 4-byte fields and
	/// two 2-byte fields.
	/// </summary>
	private uint headerSize = 40u;
	internal BitmapInfoHeader()
	{
	}
	/// <summary>
	/// Reads exactly 40 bytes in field order, whatever headerSize turns out to be, and the reader
	/// must be positioned at the header's first byte. With a longer header, the extra bytes stay
	/// unread in the stream.
	/// </summary>
	internal void ReadFrom(System.IO.BinaryReader reader)
	{
		headerSize = reader.ReadUInt32();
		width = reader.ReadInt32();
		height = reader.ReadInt32();
		planes = reader.ReadUInt16();
		bitCount = reader.ReadUInt16();
		compression = reader.ReadUInt32();
		imageSize = reader.ReadUInt32();
		xPixelsPerMeter = reader.ReadInt32();
		yPixelsPerMeter = reader.ReadInt32();
		colorsUsed = reader.ReadUInt32();
		colorsImportant = reader.ReadUInt32();
	}
	internal void WriteTo(System.IO.BinaryWriter writer)
	{
		writer.Write(headerSize);
		writer.Write(width);
		writer.Write(height);
		writer.Write(planes);
		writer.Write(bitCount);
		writer.Write(compression);
		writer.Write(imageSize);
		writer.Write(xPixelsPerMeter);
		writer.Write(yPixelsPerMeter);
		writer.Write(colorsUsed);
		writer.Write(colorsImportant);
	}
	/// <summary>
	/// Returns the byte length of the color table. A 32-bit image with compression 3 gets 12 bytes
	/// for three 4-byte masks; other 32-bit images and 24-bit images get 0. Lower depths use
	/// colorsUsed entries, or 2^bitCount entries when colorsUsed is 0, at 4 bytes each: 8 bits with
	/// colorsUsed 0 gives 256 * 4 = 1024, and 4 bits with colorsUsed 6 gives 24.
	/// </summary>
	internal int GetPaletteSize()
	{
		if (GetBitCount() == 32)
		{
			if (GetCompression() == 3)
			{
				return 12;
			}
			return 0;
		}
		if (GetBitCount() == 24)
		{
			return 0;
		}
		return ((GetColorsUsed() != 0) ? ((int)GetColorsUsed()) : (1 << GetBitCount())) * 4;
	}
	internal uint GetHeaderSize()
	{
		return headerSize;
	}
	internal void SetHeaderSize(uint put)
	{
		headerSize = put;
	}
	internal int GetWidth()
	{
		return width;
	}
	internal void SetWidth(int put)
	{
		width = put;
	}
	internal int GetHeight()
	{
		return height;
	}
	internal void SetHeight(int put)
	{
		height = put;
	}
	internal ushort GetPlanes()
	{
		return planes;
	}
	internal void SetPlanes(ushort put)
	{
		planes = put;
	}
	internal ushort GetBitCount()
	{
		return bitCount;
	}
	internal void SetBitCount(ushort put)
	{
		bitCount = put;
	}
	internal uint GetCompression()
	{
		return compression;
	}
	internal void SetCompression(uint put)
	{
		compression = put;
	}
	internal uint GetImageSize()
	{
		return imageSize;
	}
	internal void SetImageSize(uint put)
	{
		imageSize = put;
	}
	internal int GetXPixelsPerMeter()
	{
		return xPixelsPerMeter;
	}
	internal void SetXPixelsPerMeter(int put)
	{
		xPixelsPerMeter = put;
	}
	internal int GetYPixelsPerMeter()
	{
		return yPixelsPerMeter;
	}
	internal void SetYPixelsPerMeter(int put)
	{
		yPixelsPerMeter = put;
	}
	internal uint GetColorsUsed()
	{
		return colorsUsed;
	}
	internal void SetColorsUsed(uint put)
	{
		colorsUsed = put;
	}
	internal uint GetColorsImportant()
	{
		return colorsImportant;
	}
	internal void SetColorsImportant(uint put)
	{
		colorsImportant = put;
	}
}
