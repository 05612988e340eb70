/*
 * StripImageWriter collects image strips through Handle and, when image data is requested, encodes
 * them and writes their rows to the gyto writer. In JPEG mode, raw bytes go into the gytn buffer
 * through AppendData, and that buffer is returned as is. In every other mode, each strip is
 * encoded into its own MemoryStream, and the results are written row by row with the strips taken
 * from last to first. Begin must run first, because GetBitsPerPixel, PrepareEncoder and
 * GetImageData read the state it stores. Begin also empties the strip list and its row total.
 */
using System;

internal sealed class StripImageWriter : ImageWriterBase, IElementHandler2
{
	private IElementState state;

	/// <summary>
	/// Rows already placed in the output; in JPEG mode GetWrittenLength reports this instead of the
	/// base value.
	/// </summary>
	private int rowsWritten;

	private bool dirty;

	/// <summary>
	/// Sum of gocc() over the strips in the list, reset by ResetStrips and returned by
	/// GetStripBytes.
	/// </summary>
	private int stripRowCount;

	private System.Collections.Generic.List<zhy> strips;

	public StripImageWriter(IGraphicsState2 graphicsState)
		: base(graphicsState)
	{
		rowsWritten = 0;
		dirty = false;
	}

	/// <summary>
	/// The state is stored before SetBytesPerRow is called again, because the 4-byte rounding there
	/// is skipped while the state is null. ResetStrips at the end drops strips from any earlier
	/// use.
	/// </summary>
	public void Begin(IElementState elementState)
	{
		state = elementState;
		gytg = 0;
		SetBytesPerRow(bytesPerRow);
		gytc = gytc * elementState.GetBorder().bcww() * ((ahm)gysv).aoir();
		gytd = gytd * elementState.GetBorder().bcwy() * ((ahm)gysv).aoir();
		if (elementState.GetFilter() == gup.Indexed)
		{
			if (elementState.GetFill() != null && elementState.GetFill() is sdk)
			{
				((sdk)(object)elementState.GetFill()).exba(lap.czif(elementState.GetLayout()));
			}
		}
		((ImageWriterBase)this).__na470b910da6f4cdcb1018232(3);
		gytk = UnitConverter.cbas((ahm)(object)gysv, elementState, elementState.GetBorder().bcws().X, elementState.GetBorder().bcws().Y);
		ResetStrips();
	}

	/// <summary>
	/// Only acts in JPEG mode. On reset, data that is exactly gyta*gytb bytes is adopted as the
	/// whole buffer: with gyta 100 and gytb 50, 5000 bytes mark all 50 rows written. A 3000-byte
	/// array gets a fresh 5000-byte buffer and is copied at offset 0. AppendData never advances
	/// gyti itself, and Array.Copy throws ArgumentException if data overruns the buffer.
	/// </summary>
	public void AppendData(byte[] data, bool reset)
	{
		if (gyth != ImageEncoding.JPEG)
		{
			return;
		}
		if (gytp != otf.Compressed)
		{
			gytp = otf.Compressed;
		}
		gyto = null;
		if (reset)
		{
			if (data.Length == gyta * gytb)
			{
				gytn = data;
				gyti = data.Length;
				rowsWritten = gytb;
				return;
			}
			gytn = new byte[gyta * gytb];
			gyti = 0;
			rowsWritten = 0;
		}
		System.Array.Copy(data, 0, gytn, gyti, data.Length);
	}

	/// <summary>
	/// The row count is clamped to the rows still unwritten: with 50 rows, 45 written and 10
	/// requested, 5 are used and 5*gyta bytes are reported.
	/// </summary>
	protected internal int FillRows(int rowCount)
	{
		int remaining = gytb - rowsWritten;
		if (rowCount > remaining)
		{
			rowCount = remaining;
		}
		for (int i = 0; i < rowCount; i++)
		{
			asn.argx(gytn, gyti, gyta * rowCount, 0);
		}
		return gyta * rowCount;
	}

	/// <summary>
	/// Always requests flipped, complete data, then switches the encoding to UNENCODED and clears
	/// gytj, so later calls take the non-JPEG path.
	/// </summary>
	public byte[] FinishEncoding(bool flipRows)
	{
		byte[] result = GetImageData(true, true);
		gyth = ImageEncoding.UNENCODED;
		gytj = 0;
		return result;
	}

	public override byte[] GetImageData(bool complete)
	{
		return GetImageData(false, complete);
	}

	/// <summary>
	/// The strips are encoded first. JPEG output is the gytn buffer itself; other output comes from
	/// the base class and has bytes 0 and 2 of each group swapped when the filter is Rgb and artl
	/// of the brush returns 3.
	/// </summary>
	public override byte[] GetImageData(bool flipRows, bool complete)
	{
		EncodeStrips(flipRows);
		if (gyth == ImageEncoding.JPEG)
		{
			gytl = null;
			skd.eynn(this);
			skd.eynl(this);
			return gytn;
		}
		byte[] array = base.GetImageData(false, complete);
		if (state.GetFilter() == gup.Rgb && auz.artl(state.GetBrush()) == 3)
		{
			byte[] result = SwapRedBlue(array);
			return result;
		}
		return array;
	}

	/// <summary>
	/// The palette comes from one of three sources. Indexed mode with a fill uses the fill's
	/// palette and its entry count. Eight bits per pixel or fewer gets a generated palette, from
	/// gszg for a grayscale brush and from gsze with 0 to 255 ranges otherwise. Anything wider gets
	/// no palette and a count of 0.
	/// </summary>
	protected internal override void PrepareEncoder()
	{
		gytq = new qsy();
		gytq.__nd8df1f8467c6f4fa2e1c40d7(gytb);
		gytq.__n726713f3e4a8a815f78731cf(bytesPerRow);
		gytq.__n872c1fc571adabd72c0489fc(gysw);
		gytq.__na4cf16b8ba969f9abaabe498(gysw);
		if (state.GetFilter() == gup.Indexed && state.GetFill() != null)
		{
			gytq.__n9aa6f197892e4e04e973f9a9(state.GetFill());
			gytq.__n40ac994a1726a6c6f6da4d25(gytq.__n1fb5adbccd8cf2e16c7f801e().__nc43a14625dcb8d8baaf2fe4f().Length);
		}
		else if (GetBitsPerPixel() <= 8)
		{
			sdk palette = null;
			palette = ((state.GetBrush() != sts.Grayscale) ? aagm.gsze(GetBitsPerPixel(), 0f, 255f, 0f, 255f, 0f, 255f) : aagm.gszg(GetBitsPerPixel()));
			if (palette != null)
			{
				gytq.__n9aa6f197892e4e04e973f9a9(palette);
				gytq.__n40ac994a1726a6c6f6da4d25(palette.__nc43a14625dcb8d8baaf2fe4f().Length);
			}
		}
		else
		{
			gytq.__n9aa6f197892e4e04e973f9a9(null);
			gytq.__n40ac994a1726a6c6f6da4d25(0);
		}
		gytq.__n052f6f5d6b2d878d69e24b50(GetBitsPerPixel());
		gytq.__nea365ee800f024ad05ffa3e2(1);
		gytq.__nab0d8021c8466dcbdf0ff9eb();
	}

	protected internal override gup GetColorMode()
	{
		return state.GetFilter();
	}

	/// <summary>
	/// Non-indexed depth is czif of the layout times artl of the brush; indexed depth comes from
	/// the fill, so the fill must be set in indexed mode.
	/// </summary>
	protected internal override int GetBitsPerPixel()
	{
		if (GetColorMode() != gup.Indexed)
		{
			return lap.czif(state.GetLayout()) * auz.artl(state.GetBrush());
		}
		return state.GetFill().__n21233049924167f69a74d4b8();
	}

	public override int GetWrittenLength()
	{
		if (gyth == ImageEncoding.JPEG)
		{
			return rowsWritten;
		}
		return base.GetWrittenLength();
	}

	/// <summary>
	/// Returns 0 when gytw() is true and otherwise clamps the request to gytv(). Every strip it
	/// adds wraps the same gytl array, so they all share one buffer; the result is gyta bytes per
	/// strip added.
	/// </summary>
	public override int EmitStrips(int rowCount)
	{
		if (gytw())
		{
			return 0;
		}
		int available = gytv();
		int count = rowCount;
		if (count > available)
		{
			count = available;
		}
		asn.argx(gytl, 0, gytl.Length, 0);
		for (int i = 0; i < count; i++)
		{
			zhy strip = new zhy(gytl, 1, ImageEncoding.UNENCODED, stripRowCount);
			Handle(strip);
		}
		return gyta * count;
	}

	public bool IsDirty()
	{
		return dirty;
	}

	public void SetDirty(bool value)
	{
		dirty = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetBytesPerRow()
	{
		return bytesPerRow;
	}

	/// <summary>
	/// Above 8 bits per pixel, and only once a state exists, the value is rounded down to a
	/// multiple of 4, so 103 becomes 100.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override void SetBytesPerRow(int value)
	{
		bytesPerRow = value;
		if (state != null && GetBitsPerPixel() > 8 && bytesPerRow % 4 > 0)
		{
			bytesPerRow = 4 * (bytesPerRow / 4);
		}
	}

	private void ResetStrips()
	{
		strips = new System.Collections.Generic.List<zhy>();
		stripRowCount = 0;
	}

	/// <summary>
	/// The list and stripRowCount must change together, because EncodeStrips and EmitStrips rely on
	/// the total matching the listed strips.
	/// </summary>
	public void Handle(zhy strip)
	{
		strips.Add(strip);
		stripRowCount += strip.gocc();
	}

	public override int GetStripBytes()
	{
		return stripRowCount;
	}

	/// <summary>
	/// Derives the row width from the row bytes: 300 bytes at 24 bits per pixel gives 100. When the
	/// colour mode is the enum's zero value, 1 bit per pixel is assumed.
	/// </summary>
	public void SetRowBytes(int rowBytes)
	{
		gyta = rowBytes;
		int bitsPerPixel = 1;
		if (GetColorMode() != 0)
		{
			bitsPerPixel = GetBitsPerPixel();
		}
		bytesPerRow = gyta * 8 / bitsPerPixel;
		gyue();
	}

	/// <summary>
	/// Outside JPEG mode, gyto is pointed at a fresh MemoryStream for each strip, and upm takes
	/// that strip's gocc() and goci() values. Each strip's data is then replaced by its encoded
	/// bytes, and upm is set back to 0 and 4. The saved writer is restored before the rows are
	/// written out.
	/// </summary>
	private void EncodeStrips(bool flipRows)
	{
		if (gyth == ImageEncoding.JPEG)
		{
			if (strips.Count > 0)
			{
				zhy first = strips[0];
				AppendData(first.goca(), true);
				// Only the first strip's bytes are appended, but unless they were kept as the full
				// image, the offset and the row count advance by the rows of all strips.
				if (gytn != first.goca())
				{
					gyti += gyta * stripRowCount;
					rowsWritten += stripRowCount;
				}
			}
			return;
		}
		pkv savedWriter = gyto;
		System.Collections.Generic.List<zhy> encoded = new System.Collections.Generic.List<zhy>();
		if (strips.Count == 1)
		{
			zhy single = strips[0];
			__n70c0bc732d63bb91e8b2aadd((int)single.goce());
			gyto = new pkv(new System.IO.MemoryStream());
			upm.fonq(single.gocc());
			upm.fonr(single.goci());
			__n3f4d2df7553c119834ee8fc3(single.goca(), single.goca().Length, true);
			single.gocb(((System.IO.MemoryStream)(object)gyto.BaseStream).ToArray());
			encoded.Add(single);
			upm.fonq(0);
			upm.fonr(4);
		}
		else
		{
			for (int i = 0; i < strips.Count; i++)
			{
				zhy current = strips[i];
				__n70c0bc732d63bb91e8b2aadd((int)current.goce());
				gyto = new pkv(new System.IO.MemoryStream());
				upm.fonq(current.gocc());
				upm.fonr(current.goci());
				__n3f4d2df7553c119834ee8fc3(current.goca(), current.goca().Length, true);
				current.gocb(((System.IO.MemoryStream)(object)gyto.BaseStream).ToArray());
				encoded.Add(current);
				upm.fonq(0);
				upm.fonr(4);
			}
		}
		gyto = savedWriter;
		// Pads each row to a multiple of 4 bytes: gyta 10 gives 2 padding bytes, so rows of 12
		// bytes. Padding is written only on the flipped path.
		int padding = 0;
		if (gyta % 4 > 0)
		{
			padding = 4 - gyta % 4;
		}
		try
		{
			// PCL6 delta-row output, or a flip request, writes strips from last to first and rows
			// within each strip from last to first. The other path reverses the strip order but
			// keeps the rows inside each strip in order. Integer division drops any trailing
			// partial row.
			if (gyth == ImageEncoding.PCL6_DELTA_ROW || flipRows)
			{
				for (int stripIndex = strips.Count - 1; stripIndex > -1; stripIndex--)
				{
					zhy strip = encoded[stripIndex];
					byte[] data = strip.goca();
					int rows = data.Length / gyta;
					for (int row = rows - 1; row > -1; row--)
					{
						byte[] rowData = new byte[gyta + padding];
						System.Array.Copy(data, row * gyta, rowData, 0, gyta);
						gyto.cpqy(rowData, 0, rowData.Length);
					}
				}
			}
			else
			{
				for (int stripIndex = strips.Count - 1; stripIndex > -1; stripIndex--)
				{
					zhy strip = encoded[stripIndex];
					byte[] data = strip.goca();
					int rows = data.Length / gyta;
					for (int j = 0; j < rows; j++)
					{
						gyto.cpqy(data, j * gyta, gyta);
					}
				}
			}
		}
		catch (System.IO.IOException ex)
		{
			throw new System.Exception(StringTable.bcuv(516299412), ex);
		}
		// The strip list is not cleared here, so a later call encodes the same strips again.
		rowsWritten += stripRowCount;
	}

	protected internal override void SetResolution(float horizontal, float vertical)
	{
		gysx = horizontal;
		gysy = vertical;
	}

	/// <summary>
	/// Has no effect before Begin; afterwards each call adds the border's bcwu() to gytm.
	/// </summary>
	protected internal override void AccumulateOffset()
	{
		if (state != null)
		{
			gytm += state.GetBorder().bcwu();
		}
	}

	/// <summary>
	/// Copies the whole array, leaves the first 54 bytes untouched, and swaps the first and third
	/// byte of each group of artl(Rgb24) bytes: with a group size of 3, the bytes 10, 20, 30 become
	/// 30, 20, 10. Any trailing bytes shorter than a group stay as copied.
	/// </summary>
	private static byte[] SwapRedBlue(byte[] source)
	{
		byte[] array = new byte[source.Length];
		int headerLength = 54;
		System.Array.Copy(source, 0, array, 0, source.Length);
		int step = auz.artl(sts.Rgb24);
		for (int i = headerLength; i <= source.Length - step; i += step)
		{
			array[i] = source[i + 2];
			array[i + 1] = source[i + 1];
			array[i + 2] = source[i];
		}
		return array;
	}
}
