/*
 * Reads decoded image samples for a PixelWriter pipeline. Create returns BlockBufferWriter for
 * images of at most 8 bits whose colour space reports one bit per component, ByteBufferFiller for
 * images above 8 bits, and this class for all others. The constructor works out a padded row width
 * from the bit depth, buffers small seekable sources in memory, and wraps the stream in a decoder
 * chosen by bit depth. The read methods then pull data from that decoder while rowOffset tracks
 * progress through the current row, so padding is consumed at each row end.
 */
using System;
using System.IO;

internal class ImageDataReader : PixelWriter, IDisposable
{
	protected int rowBytes;

	protected int paddedRowBytes;

	protected int componentCount;

	protected IByteSink decoder;

	protected IImageProcessor colorSpace;

	protected ImageResourceBase sourceImage;

	protected int bitsPerComponent;

	protected int pixelStride;

	protected int rowOffset;

	protected byte[] pixelBuffer;

	protected byte[] rowBuffer;

	protected ImageDataReader(ImageResourceBase image)
	{
		sourceImage = image;
		rowBytes = image.GetPageCount().GetValue();
		componentCount = image.DecodeParamsAlt().GetValue();
		colorSpace = image.ColorSpace();
		bitsPerComponent = image.BitsPerComponent().GetValue();
		pixelStride = image.ComputeMaxValue();
		// Examples for rowBytes 5: 4 bits pads to 6, 2 bits pads to 8, and 1 bit with any stride
		// other than 3 pads to 8. For 1 bit with stride 3, 15 bits round up to 2 bytes, giving 16.
		if (bitsPerComponent == 4)
		{
			paddedRowBytes = rowBytes + rowBytes % 2;
		}
		else if (bitsPerComponent == 2)
		{
			paddedRowBytes = (int)Math.Ceiling((double)rowBytes / 4.0) * 4;
		}
		else if (bitsPerComponent == 1)
		{
			if (pixelStride == 3)
			{
				paddedRowBytes = (rowBytes * 3 / 8 + ((rowBytes * 3 % 8 != 0) ? 1 : 0)) * 8;
			}
			else
			{
				paddedRowBytes = (rowBytes + 7) & -8;
			}
		}
		else
		{
			paddedRowBytes = rowBytes;
		}
		Stream stream = image.Source().GetWriteStream();
		if (stream.CanSeek)
		{
			stream.Seek(0L, SeekOrigin.Begin);
		}
		Stream stream2 = BufferStream(stream);
		decoder = PdfObjectFactory.CreateFilterByCode(bitsPerComponent, stream2);
		rowBuffer = new byte[pixelStride];
		pixelBuffer = new byte[2];
	}

	public static PixelWriter Create(ImageResourceBase image)
	{
		if (image.BitsPerComponent().GetValue() <= 8 && image.ColorSpace().GetBitsPerComponent() == 1)
		{
			return new BlockBufferWriter(image);
		}
		if (image.BitsPerComponent().GetValue() > 8)
		{
			return new ByteBufferFiller(image);
		}
		return new ImageDataReader(image);
	}

	private static Stream BufferStream(Stream input)
	{
		// A seekable source under 5,000,000 bytes is copied into a read-only MemoryStream. Larger
		// or non-seekable sources are read directly.
		if (input.CanSeek && input.Length < 5000000)
		{
			input.Seek(0L, SeekOrigin.Begin);
			byte[] array = new byte[input.Length];
			input.Read(array, 0, (int)input.Length);
			return new MemoryStream(array, writable: false);
		}
		return input;
	}

	public int GetRowBytes()
	{
		return rowBytes;
	}

	public int GetComponentCount()
	{
		return componentCount;
	}

	public IImageProcessor GetColorSpace()
	{
		return colorSpace;
	}

	/// <summary>
	/// Skips pixelStride × paddedRowBytes units. It seeks when the decoder allows it and otherwise
	/// reads them one at a time into pixelBuffer.
	/// </summary>
	public void SkipDecodedRows()
	{
		if (decoder.IsSeekable())
		{
			decoder.SkipBits(pixelStride * paddedRowBytes);
			return;
		}
		for (int i = 0; i < pixelStride * paddedRowBytes; i++)
		{
			decoder.ReadBit(pixelBuffer);
		}
	}

	/// <summary>
	/// Fills the whole row from the decoder, consumes the padding when the padded width is larger,
	/// and resets rowOffset to the start of a row.
	/// </summary>
	public int ProcessInputRow(byte[] row)
	{
		decoder.ReadBits(row, row.Length);
		if (rowBytes < paddedRowBytes)
		{
			PadRow();
		}
		rowOffset = 0;
		return rowBytes;
	}

	/// <summary>
	/// Reads one pixel of pixelStride components. After rowBytes pixels, the row padding is
	/// consumed and rowOffset returns to 0.
	/// </summary>
	public virtual void ReadRow(byte[] row)
	{
		for (int i = 0; i < pixelStride; i++)
		{
			decoder.ReadBit(pixelBuffer);
			row[i] = pixelBuffer[0];
		}
		rowOffset++;
		if (rowOffset == rowBytes)
		{
			if (rowBytes < paddedRowBytes)
			{
				PadRow();
			}
			rowOffset = 0;
		}
	}

	public virtual byte ReadPixelBytes(out int bitCount, out int pixelCount)
	{
		try
		{
			decoder.ReadRemainder(pixelBuffer, out bitCount);
			// Reports at most 8 pixels, or fewer at the end of a row. Example: with rowBytes 10
			// and rowOffset 8, the count is 2 and rowOffset wraps to 0.
			pixelCount = ((rowOffset + 8 >= rowBytes) ? (rowBytes - rowOffset) : 8);
			if ((rowOffset += pixelCount) == rowBytes)
			{
				rowOffset = 0;
			}
		}
		catch (EndOfStreamException)
		{
			// Reaching the end of the stream is reported through bitCount -1 and pixelCount 0
			// instead of an exception.
			bitCount = -1;
			pixelCount = 0;
		}
		return pixelBuffer[0];
	}

	protected void PadRow()
	{
		// For 1-bit, three-component data, padding is counted in bits past rowBytes × 3. Example:
		// 5 pixels give 15 bits, so 1 padding read follows.
		if (bitsPerComponent == 1 && pixelStride == 3)
		{
			int num = rowBytes * 3;
			if (num % 8 == 0)
			{
				return;
			}
			{
				int num2 = 8 - num % 8;
				for (int i = 0; i < num2; i++)
				{
					decoder.ReadBit(pixelBuffer);
				}
				return;
			}
		}
		for (int j = rowBytes; j < paddedRowBytes; j++)
		{
			decoder.ReadBit(pixelBuffer);
		}
	}

	public void DrainRows()
	{
		// Reads and discards pixels until the current row is complete. It does nothing when
		// already at a row boundary.
		while (rowOffset != 0 && rowOffset != rowBytes)
		{
			ReadRow(rowBuffer);
		}
	}

	public void FinishDecoding()
	{
		if (decoder.IsSeekable())
		{
			decoder.Rewind();
		}
	}

	public bool IsAvailable()
	{
		if (decoder == null)
		{
			return false;
		}
		return decoder.CanRead();
	}

	public void Dispose()
	{
		sourceImage.Source().Dispose();
		decoder.Dispose();
	}
}
