/*
 * Collects raster rows as ByteBufferState events and turns them into output image bytes.
 * Initialize must run first: it stores the text settings that GetSampleBits, GetColorMode,
 * CreateLayout and the rounding in SetHeight read, and it empties the event list. HandleEvent
 * queues buffers and sums their line counts, and WriteBlankRowsAndCount feeds it zeroed rows.
 * GetBytes calls EncodeBuffers to flush the queue. In JPEG mode the first queued buffer becomes
 * outputBytes and rowsFilled tracks progress; in other modes each buffer is encoded and its rows
 * are written to the current writer before the base encoder produces the bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class ImageBuffer3 : RasterEncoder2, IEventSink2
{
	/// <summary>
	/// Null until Initialize runs; SetHeight skips its rounding while this is null, and the color
	/// and depth members dereference it.
	/// </summary>
	private ITextStateSettings settings;

	/// <summary>
	/// Counts rows already placed in outputBytes in JPEG mode, against imageWidth as the row
	/// capacity; EncodeBuffers advances it.
	/// </summary>
	private int rowsFilled;

	private bool locked;

	/// <summary>
	/// Sum of GetOffset over the queued buffers; it is passed to each blank-row state and added to
	/// rowsFilled after encoding.
	/// </summary>
	private int lineCount;

	private List<ByteBufferState> buffers;

	public ImageBuffer3(IGraphicsState2 state)
		: base(state)
	{
		rowsFilled = 0;
		locked = false;
	}

	public void Initialize(ITextStateSettings textSettings)
	{
		// Settings are stored before SetHeight so that the call below can apply its
		// multiple-of-four rounding to the existing height.
		settings = textSettings;
		filterMode = 0;
		SetHeight(imageHeight);
		// Both resolutions are scaled by a blend-mode factor and by the same viewport factor.
		horizontalResolution = horizontalResolution * textSettings.GetBlendMode().dwmo() * ((PageViewport)(object)pageContext).bkqu();
		verticalResolution = verticalResolution * textSettings.GetBlendMode().dwmq() * ((PageViewport)(object)pageContext).bkqu();
		// In ColorMode 1 the palette offset is set from the rendering intent, and GetSampleBits
		// later returns that offset as the depth.
		if (textSettings.GetDashArray() == (ColorMode)1 && textSettings.GetFillColor() != null && textSettings.GetFillColor() is ItemSlice)
		{
			((ItemSlice)textSettings.GetFillColor()).SetOffset(lqa.cujf(textSettings.GetRenderingIntent()));
		}
		__n5ea60fb2dcea260cafc28b13((lky)3);
		pageOrigin = LayoutMath.ComputeRotatedPoint((PageViewport)(object)pageContext, textSettings, textSettings.GetBlendMode().dwmk().X, textSettings.GetBlendMode().dwmk().Y);
		// Starts with an empty event list and lineCount 0; HandleEvent needs the list to exist.
		ResetBuffers();
	}

	/// <summary>
	/// Acts only in JPEG mode. With reset, a buffer whose length is exactly rowBytes*imageWidth is
	/// adopted without copying and marks every row filled; for example, rowBytes 100 and imageWidth
	/// 50 accept a 5000-byte array. Any other length gets a fresh zeroed buffer of that size. The
	/// copy lands at bytesWritten, which this method does not advance; EncodeBuffers advances it
	/// afterwards.
	/// </summary>
	public void AppendData(byte[] data, bool reset)
	{
		if (compression != RasterEncoding.JPEG)
		{
			return;
		}
		if (colorMap != (ColorMap2)1)
		{
			colorMap = (ColorMap2)1;
		}
		outputWriter = null;
		if (reset)
		{
			if (data.Length == rowBytes * imageWidth)
			{
				outputBytes = data;
				bytesWritten = data.Length;
				rowsFilled = imageWidth;
				return;
			}
			outputBytes = new byte[rowBytes * imageWidth];
			bytesWritten = 0;
			rowsFilled = 0;
		}
		Array.Copy(data, 0, outputBytes, bytesWritten, data.Length);
	}

	/// <summary>
	/// Clamps the count to the rows still free and returns the byte size of that many rows, without
	/// moving rowsFilled or bytesWritten. For example, imageWidth 10, rowsFilled 7 and count 5 give
	/// 3*rowBytes.
	/// </summary>
	protected internal int PadRows(int count)
	{
		int remaining = imageWidth - rowsFilled;
		if (count > remaining)
		{
			count = remaining;
		}
		for (int i = 0; i < count; i++)
		{
			ArrayFillHelper.cteq(outputBytes, bytesWritten, rowBytes * count, (byte)0);
		}
		return rowBytes * count;
	}

	/// <summary>
	/// Produces bottom-up output, then sets compression back to UNENCODED and pageIndex to 0 for
	/// the next page.
	/// </summary>
	public byte[] CompleteBuffer(bool complete)
	{
		byte[] result = GetBytes(true, true);
		compression = RasterEncoding.UNENCODED;
		pageIndex = 0;
		return result;
	}

	public override byte[] GetBytes(bool complete)
	{
		return GetBytes(false, complete);
	}

	public override byte[] GetBytes(bool reverse, bool complete)
	{
		// This must run first so that queued events reach outputBytes (JPEG) or the output writer
		// before either is read.
		EncodeBuffers(reverse);
		if (compression == RasterEncoding.JPEG)
		{
			rowBuffer = null;
			LinePointHelper.ComputeRotatedPoint(this);
			LinePointHelper.ComputeStartPoint(this);
			return outputBytes;
		}
		byte[] array = base.GetBytes(false, complete);
		// For ColorMode 3, when ColorSpaceHelper.dzij of the char-spacing value is 3, the first
		// and third bytes of each group are swapped after the header.
		if (settings.GetDashArray() == (ColorMode)3 && ColorSpaceHelper.dzij(settings.GetCharSpacing()) == 3)
		{
			array = SwapRedBlue(array);
		}
		return array;
	}

	/// <summary>
	/// Builds the BmpDecoder from width, height and resolution, then chooses a color table.
	/// ColorMode 1 uses the fill-color palette. Depths of 8 bits or fewer get a generated table, a
	/// gray one when char spacing is BuilderKind 7 and otherwise one spanning 0 to 255 on three
	/// channels. Deeper images get no table and a count of 0.
	/// </summary>
	protected internal override void CreateLayout()
	{
		layout = new BmpDecoder();
		layout.__nb893ae5eee687166657748d5(imageWidth);
		layout.__n8ab2d5481fd269e35aee46c4(imageHeight);
		layout.__n677c9d0fbb05a7b2fac40edd(resolution);
		layout.__n3f34989d0cc0df635f3bd7fe(resolution);
		if (settings.GetDashArray() == (ColorMode)1 && settings.GetFillColor() != null)
		{
			layout.__nd157fb72a0bb6b07d0e56275(settings.GetFillColor());
			layout.__n8bd6d6aa91335e42f1ba3e66(layout.__n15f65007a905209ff942cc35().Items().Length);
		}
		else if (GetSampleBits() <= 8)
		{
			ItemSlice table = null;
			table = ((settings.GetCharSpacing() != (BuilderKind)7) ? LutCodec.CreateTable(GetSampleBits(), 0f, 255f, 0f, 255f, 0f, 255f) : LutCodec.CreateGrayTable(GetSampleBits()));
			if (table != null)
			{
				layout.__nd157fb72a0bb6b07d0e56275(table);
				layout.__n8bd6d6aa91335e42f1ba3e66(table.Items().Length);
			}
		}
		else
		{
			layout.__nd157fb72a0bb6b07d0e56275(null);
			layout.__n8bd6d6aa91335e42f1ba3e66(0);
		}
		layout.__nb0ce48601141d1a560be7f63(GetSampleBits());
		layout.__nea4cc9d4c8ba5c60a73a9c95(1);
		layout.__n95c5faa6b186f1a7a0a6b7c8();
	}

	protected internal override ColorMode GetColorMode()
	{
		return settings.GetDashArray();
	}

	protected internal override int GetSampleBits()
	{
		// ColorMode 1 takes the palette offset. Other modes multiply lqa.cujf of the rendering
		// intent by ColorSpaceHelper.dzij of the char spacing, so results of 8 and 3 give 24.
		if (GetColorMode() == (ColorMode)1)
		{
			return settings.GetFillColor().Offset();
		}
		return lqa.cujf(settings.GetRenderingIntent()) * ColorSpaceHelper.dzij(settings.GetCharSpacing());
	}

	public override int __n32cdbbda2abaa911571cbd4f()
	{
		// In JPEG mode this reports rowsFilled instead of the base value.
		if (compression == RasterEncoding.JPEG)
		{
			return rowsFilled;
		}
		return base.__n32cdbbda2abaa911571cbd4f();
	}

	/// <summary>
	/// Returns 0 once the page is full. Otherwise it clamps to the remaining rows, zeroes rowBuffer
	/// and queues one state per row, all sharing that same array, and returns rows*rowBytes; 5
	/// requested with 2 left gives 2*rowBytes.
	/// </summary>
	public override int WriteBlankRowsAndCount(int count)
	{
		if (IsPageFull())
		{
			return 0;
		}
		int remaining = GetRowsRemaining();
		int rows = count;
		if (rows > remaining)
		{
			rows = remaining;
		}
		ArrayFillHelper.cteq(rowBuffer, 0, rowBuffer.Length, (byte)0);
		for (int i = 0; i < rows; i++)
		{
			ByteBufferState state = new ByteBufferState(rowBuffer, 1, RasterEncoding.UNENCODED, lineCount);
			HandleEvent(state);
		}
		return rowBytes * rows;
	}

	/// <summary>
	/// The flag is only stored and returned here; no member of this class acts on it.
	/// </summary>
	public bool IsLocked()
	{
		return locked;
	}

	public void SetLocked(bool value)
	{
		locked = value;
	}

	[SpecialName]
	public override int __n82ebfe51149e986c07e88cc6()
	{
		return imageHeight;
	}

	[SpecialName]
	public override void SetHeight(int height)
	{
		// Once settings exist and the depth exceeds 8 bits, the height is rounded down to a
		// multiple of 4, so 1023 becomes 1020.
		imageHeight = height;
		if (settings != null && GetSampleBits() > 8 && imageHeight % 4 > 0)
		{
			imageHeight = 4 * (imageHeight / 4);
		}
	}

	private void ResetBuffers()
	{
		buffers = new List<ByteBufferState>();
		lineCount = 0;
	}

	public void HandleEvent(ByteBufferState state)
	{
		// Adding the offset keeps GetLineCount equal to the total of all queued lines.
		buffers.Add(state);
		lineCount += state.GetOffset();
	}

	public override int GetLineCount()
	{
		return lineCount;
	}

	/// <summary>
	/// Derives imageHeight from the row byte width, using 1 bit in ColorMode 0 and GetSampleBits
	/// otherwise, so 300 bytes at 24 bits give 100. This assignment bypasses the rounding in
	/// SetHeight.
	/// </summary>
	public void SetRowWidth(int width)
	{
		rowBytes = width;
		int bits = 1;
		if (GetColorMode() != 0)
		{
			bits = GetSampleBits();
		}
		imageHeight = rowBytes * 8 / bits;
		ComputeResolution();
	}

	/// <summary>
	/// Flushes the queued buffers. JPEG hands only the first buffer to AppendData and, if it was
	/// copied rather than adopted, advances bytesWritten and rowsFilled by lineCount. Other modes
	/// compress each buffer with its own encoding into a private MemoryStream, replace the buffer's
	/// bytes with the result, and then write rows to the writer that was current on entry.
	/// </summary>
	private void EncodeBuffers(bool reverse)
	{
		if (compression == RasterEncoding.JPEG)
		{
			if (buffers.Count > 0)
			{
				ByteBufferState first = buffers[0];
				AppendData(first.GetBuffer(), true);
				if (outputBytes != first.GetBuffer())
				{
					bytesWritten += rowBytes * lineCount;
					rowsFilled += lineCount;
				}
			}
			return;
		}
		// Saved because Encode writes to outputWriter; it is restored before the rows are emitted.
		DecodeContext savedWriter = outputWriter;
		List<ByteBufferState> list = new List<ByteBufferState>();
		if (buffers.Count == 1)
		{
			ByteBufferState single = buffers[0];
			set_Encoding((int)single.GetSource());
			outputWriter = new DecodeContext(new MemoryStream());
			// The state's offset and block size apply only during Encode; 0 and 4 are put back
			// after each buffer.
			SettingsStore2.SetPrimaryValue(single.GetOffset());
			SettingsStore2.SetSecondaryValue(single.GetBlockSize());
			Encode(single.GetBuffer(), single.GetBuffer().Length, true);
			single.SetBuffer(((MemoryStream)(object)outputWriter.BaseStream).ToArray());
			list.Add(single);
			SettingsStore2.SetPrimaryValue(0);
			SettingsStore2.SetSecondaryValue(4);
		}
		else
		{
			for (int i = 0; i < buffers.Count; i++)
			{
				ByteBufferState current = buffers[i];
				set_Encoding((int)current.GetSource());
				outputWriter = new DecodeContext(new MemoryStream());
				SettingsStore2.SetPrimaryValue(current.GetOffset());
				SettingsStore2.SetSecondaryValue(current.GetBlockSize());
				Encode(current.GetBuffer(), current.GetBuffer().Length, true);
				current.SetBuffer(((MemoryStream)(object)outputWriter.BaseStream).ToArray());
				list.Add(current);
				SettingsStore2.SetPrimaryValue(0);
				SettingsStore2.SetSecondaryValue(4);
			}
		}
		outputWriter = savedWriter;
		int padding = 0;
		// Pads each row in the bottom-up branch to a multiple of 4 bytes: rowBytes 10 gives
		// padding 2 and 12-byte rows.
		if (rowBytes % 4 > 0)
		{
			padding = 4 - rowBytes % 4;
		}
		try
		{
			// Delta-row or reverse output walks buffers last to first and rows last to first,
			// writing each row into a zero-padded copy. The other branch also takes buffers last
			// to first but keeps rows in order, unpadded. Integer division drops any trailing
			// partial row.
			if (compression == RasterEncoding.PCL6_DELTA_ROW || reverse)
			{
				for (int index = buffers.Count - 1; index > -1; index--)
				{
					ByteBufferState buffer = list[index];
					byte[] array = buffer.GetBuffer();
					{
						int rows = array.Length / rowBytes;
						for (int row = rows - 1; row > -1; row--)
						{
							byte[] array2 = new byte[rowBytes + padding];
							Array.Copy(array, row * rowBytes, array2, 0, rowBytes);
							outputWriter.godl(array2, 0, array2.Length);
						}
					}
				}
			}
			else
			{
				for (int index = buffers.Count - 1; index > -1; index--)
				{
					ByteBufferState buffer = list[index];
					byte[] array3 = buffer.GetBuffer();
					{
						int rows = array3.Length / rowBytes;
						for (int j = 0; j < rows; j++)
						{
							outputWriter.godl(array3, j * rowBytes, rowBytes);
						}
					}
				}
			}
		}
		catch (IOException ex)
		{
			// I/O failures are rethrown as a general Exception that carries the original as its
			// inner exception.
			throw new Exception(StringTable5.Lookup(-845048999), ex);
		}
		// The flushed lines count as filled rows.
		rowsFilled += lineCount;
	}

	protected internal override void ApplyScale(float size, float baseSize)
	{
		pixelSize = size;
		basePixelSize = baseSize;
	}

	protected internal override void __nf0eccc158c6e4d00594b0996()
	{
		// Adds the blend-mode value to czle only after Initialize has supplied settings.
		if (settings != null)
		{
			czle += settings.GetBlendMode().dwmm();
		}
	}

	/// <summary>
	/// Copies the first 54 bytes unchanged. Then, for each group of i bytes, with i from
	/// ColorSpaceHelper.dzij((BuilderKind)0), it exchanges bytes 0 and 2 and keeps byte 1.
	/// </summary>
	private static byte[] SwapRedBlue(byte[] data)
	{
		byte[] array = new byte[data.Length];
		int headerSize = 54;
		Array.Copy(data, 0, array, 0, headerSize);
		for (int i = ColorSpaceHelper.dzij((BuilderKind)0), position = headerSize; position <= data.Length - i; position += i)
		{
			array[position] = data[position + 2];
			array[position + 1] = data[position + 1];
			array[position + 2] = data[position];
		}
		return array;
	}
}
