/*
 * Cuts one segment out of a byte buffer. A header object supplies the header length (GetPriority)
 * and the payload length (GetTop). Load copies the payload that follows the header, then reads an
 * optional 8-byte extension and an optional 4-byte trailer after it when IsVisible or IsEnabled is
 * set. GetTotalLength adds those same parts back up.
 */
using System;
using System.Drawing.Imaging;

internal sealed class BlockSegment
{
	private byte[] data;
	private BoundsBase header;
	private FourCcField trailer;
	private ByteBlock extension;
	internal BlockSegment(BoundsBase e, byte[] f, int i)
	{
		header = e;
		Load(f, i);
	}

	public byte[] GetData()
	{
		return data;
	}

	public BoundsBase GetHeader()
	{
		return header;
	}

	internal VisioSectionType GetChunkObject()
	{
		return (VisioSectionType)header.GetWidth();
	}

	public FourCcField GetTrailer()
	{
		return trailer;
	}

	public ByteBlock GetExtension()
	{
		return extension;
	}

	public int GetTotalLength()
	{
		int e = header.GetPriority() + data.Length;
		if (extension != null)
		{
			e += extension.GetBlock().Length;
		}
		if (trailer != null)
		{
			e += trailer.GetBytes().Length;
		}
		return e;
	}

	public override string ToString()
	{
		return string.Format(StringTable.GetString2(-231423271), GetHeader().GetWidth(), GetHeader().GetLeft());
	}

	private void Load(byte[] e, int f)
	{
		// i is the offset just past the payload.
		int i = f + header.GetTop() + header.GetPriority();
		// Example: buffer 100, offset 10, header 12, length 90 gives an end of 112, so the length
		// becomes 78. Visible takes 8 (length 70, i 92) and enabled takes 4 (length 66, i 88). The
		// payload is bytes 22–88, the extension 88–96 and the trailer 96–100.
		if (i > e.Length)
		{
			i = e.Length;
			header.SetTop(e.Length - f - header.GetPriority());
			if (header.IsVisible())
			{
				BoundsBase v = header;
				v.SetTop(v.GetTop() - 8);
				i -= 8;
			}
			if (header.IsEnabled())
			{
				BoundsBase @as = header;
				@as.SetTop(@as.GetTop() - 4);
				i -= 4;
			}
		}
		// The extension stays null when fewer than 8 bytes remain; the trailer likewise needs 4.
		if (header.IsVisible() && i <= e.Length - 8)
		{
			extension = new ByteBlock(e, i);
			i += 8;
		}
		if (header.IsEnabled() && i <= e.Length - 4)
		{
			trailer = new FourCcField(e, i);
		}
		// SetTop above mutates the shared header object, so the clamped length is what gets copied
		// here and what GetHeader later reports.
		data = new byte[header.GetTop()];
		Array.Copy(e, f + header.GetPriority(), data, 0, data.Length);
	}
}
