/*
 * Holds a managed copy of a bitmap's pixel rows with their size and stride, and picks a layout
 * element type by the kind detected in a range of a big-endian table.
 */
using DraneZo;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapPixels
{
	/// <summary>
	/// Copies stride × height bytes from Scan0, row padding included, into a managed array. A pixel
	/// at (x, y) starts at y × stride + x × bytes per pixel; for example, 10×4 pixels at 24 bits
	/// with stride 32 copy 128 bytes.
	/// </summary>
	public BitmapPixels(BitmapData bitmapData)
	{
		int width = bitmapData.Width;
		this.width = width;
		this.height = bitmapData.Height;
		int stride = bitmapData.Stride;
		this.stride = stride;
		int size = stride * this.height;
		this.pixels = new byte[size];
		Marshal.Copy(bitmapData.Scan0, this.pixels, 0, size);
	}

	public byte[] GetPixelData()
	{
		return this.pixels;
	}

	public int GetWidth()
	{
		return this.width;
	}

	public int GetHeight()
	{
		return this.height;
	}

	public int GetStride()
	{
		return this.stride;
	}

	private readonly byte[] pixels;

	private readonly int height;

	private readonly int stride;

	private readonly int width;
}

internal abstract class ElementBase4 : BaseBlock.LayoutBase
{
	internal static ElementBase4 Create(BlockSource.LayoutContext context, BigEndianTable table)
	{
		return ElementBase4.Create(context, table, 0, table.Remaining());
	}

	internal static ElementBase4 Create(BlockSource.LayoutContext context, BigEndianTable table, int offsetInBytes, int length)
	{
		// A non-default kind picks the composite factory, otherwise a TextElement over the same
		// range; the shorter overload passes offset 0 and table.Remaining().
		if (ProfileBlock.DetermineKind(table, offsetInBytes, length) != default)
		{
			return new CompositeGlyph.CompositeGlyphFactory(table, offsetInBytes, length);
		}
		return new SingleBlock.TextElement(table, offsetInBytes, length);
	}

	protected override void ResetState()
	{
	}

	internal override int __n8602d2fec02ebbf5eedf9a4c()
	{
		return this.gamt().Remaining();
	}

	internal override bool HasContent()
	{
		return true;
	}

	internal override int FindMatch(ByteStreamWriter2 writer)
	{
		return this.gamt().Write(writer);
	}

	protected int position;
}
