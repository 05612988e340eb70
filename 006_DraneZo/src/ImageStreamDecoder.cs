/*
 * Reads packed image samples row by row from an image source's content stream through a bit reader
 * whose unit width is BitsPerComponent. The constructor computes the padded row width in samples
 * and, for small seekable streams, loads the whole stream into memory. ReadRow, DecodeRow and
 * ReadPixel all advance through the same Reader and share RowIndex, the pixel position within the
 * current row. At the end of each row, PadRow consumes the filler samples so the next row starts
 * aligned. CreateDecoder chooses between this class and two other decoders.
 */
using System;
using System.IO;

internal class ImageStreamDecoder : IBufferStream2, IDisposable
{
	protected int RowLength;

	protected int PaddedRowLength;

	protected int Height;

	protected IByteSink Reader;

	protected IBufferOperations Filter;

	protected ImageSource4 Info;

	protected int BitsPerComponent;

	protected int Channels;

	/// <summary>
	/// RowIndex counts pixels already consumed in the current row and returns to 0 when a row
	/// completes.
	/// </summary>
	protected int RowIndex;

	protected byte[] ScratchBytes;

	protected byte[] RowBuffer;

	protected ImageStreamDecoder(ImageSource4 source)
	{
		Info = source;
		RowLength = source.GetWidth().GetIntValue();
		Height = source.GetHeight().GetIntValue();
		Filter = source.GetFilter();
		BitsPerComponent = source.GetBitsPerComponent().GetIntValue();
		Channels = source.GetChannelCount();
		// Examples for RowLength 5: 4 bits gives 6, 2 bits gives ceil(1.25)*4 = 8, 1 bit with 3
		// channels gives 15 bits rounded up to 16, and 1 bit otherwise gives (5+7)&-8 = 8.
		if (BitsPerComponent == 4)
		{
			PaddedRowLength = RowLength + RowLength % 2;
		}
		else if (BitsPerComponent == 2)
		{
			PaddedRowLength = (int)Math.Ceiling((double)RowLength / 4.0) * 4;
		}
		else if (BitsPerComponent == 1)
		{
			if (Channels == 3)
			{
				// For 1-bit RGB the padded length counts bits across all three channels, not
				// pixels; SkipData and PadRow rely on this.
				PaddedRowLength = (RowLength * 3 / 8 + ((RowLength * 3 % 8 != 0) ? 1 : 0)) * 8;
			}
			else
			{
				// Addition binds tighter than &, so this rounds RowLength up to a multiple of 8.
				PaddedRowLength = RowLength + 7 & -8;
			}
		}
		else
		{
			PaddedRowLength = RowLength;
		}
		Stream stream = source.GetContent().GetStream();
		if (stream.CanSeek)
		{
			stream.Seek(0L, SeekOrigin.Begin);
		}
		Stream bufferedStream = BufferStream(stream);
		Reader = PdfObjectFactory.CreateBitReader(BitsPerComponent, bufferedStream);
		RowBuffer = new byte[Channels];
		ScratchBytes = new byte[2];
	}

	public static IBufferStream2 CreateDecoder(ImageSource4 source)
	{
		// Sources with at most 8 bits per component and a filter depth of 1 use BufferedWriter,
		// deeper samples use KeystreamGenerator, and this class handles the remaining cases.
		if (source.GetBitsPerComponent().GetIntValue() <= 8 && source.GetFilter().GetDepth() == 1)
		{
			return new BufferedWriter(source);
		}
		if (source.GetBitsPerComponent().GetIntValue() > 8)
		{
			return new KeystreamGenerator(source);
		}
		return new ImageStreamDecoder(source);
	}

	private static Stream BufferStream(Stream stream)
	{
		// Only seekable streams under 5,000,000 bytes are copied into a read-only MemoryStream;
		// larger or forward-only streams are read in place.
		if (stream.CanSeek && stream.Length < 5000000)
		{
			stream.Seek(0L, SeekOrigin.Begin);
			byte[] buffer = new byte[stream.Length];
			stream.Read(buffer, 0, (int)stream.Length);
			return new MemoryStream(buffer, writable: false);
		}
		return stream;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetWidth()
	{
		return RowLength;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetHeight()
	{
		return Height;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IBufferOperations GetFilter()
	{
		return Filter;
	}

	public void SkipData()
	{
		// 1-bit RGB skips PaddedRowLength units, because that value already spans all channels;
		// other layouts skip one padded row per channel.
		int skipCount = (BitsPerComponent == 1 && Channels == 3) ? PaddedRowLength : (Channels * PaddedRowLength);
		if (Reader.IsSeekable())
		{
			Reader.SkipBits(skipCount);
			return;
		}
		for (int i = 0; i < skipCount; i++)
		{
			Reader.ReadBit(ScratchBytes);
		}
	}

	public int ReadRow(byte[] row)
	{
		// Fills the whole buffer from the reader, then consumes the row padding and restarts
		// RowIndex, so the caller must size the row for one row of samples.
		Reader.ReadBits(row, row.Length);
		if (RowLength < PaddedRowLength)
		{
			PadRow();
		}
		RowIndex = 0;
		return RowLength;
	}

	public virtual void DecodeRow(byte[] pixel)
	{
		// Reads one sample per channel for a single pixel. After the last pixel of a row it
		// consumes the padding so the next call starts on the next row.
		for (int i = 0; i < Channels; i++)
		{
			Reader.ReadBit(ScratchBytes);
			pixel[i] = ScratchBytes[0];
		}
		RowIndex++;
		if (RowIndex == RowLength)
		{
			if (RowLength < PaddedRowLength)
			{
				PadRow();
			}
			RowIndex = 0;
		}
	}

	public virtual byte ReadPixel(out int value, out int count)
	{
		try
		{
			Reader.ReadRemainingBits(ScratchBytes, out value);
			// Reports up to 8 pixels per call. For example, with RowLength 20 and RowIndex 16,
			// count is 4, the index reaches 20 and wraps to 0.
			count = ((RowIndex + 8 < RowLength) ? 8 : (RowLength - RowIndex));
			int newIndex = (RowIndex += count);
			if (newIndex == RowLength)
			{
				RowIndex = 0;
			}
		}
		catch (EndOfStreamException)
		{
			// End of stream is reported as value -1 and count 0 rather than as an exception.
			value = -1;
			count = 0;
		}
		return ScratchBytes[0];
	}

	protected void PadRow()
	{
		if (BitsPerComponent == 1 && Channels == 3)
		{
			// For 1-bit RGB, a row of 5 pixels has 15 bits, so 8 - 15 % 8 = 1 filler unit is read.
			int bitCount = RowLength * 3;
			if (bitCount % 8 != 0)
			{
				int padding = 8 - bitCount % 8;
				for (int i = 0; i < padding; i++)
				{
					Reader.ReadBit(ScratchBytes);
				}
			}
			return;
		}
		for (int j = RowLength; j < PaddedRowLength; j++)
		{
			Reader.ReadBit(ScratchBytes);
		}
	}

	public void DecodeRemainingRows()
	{
		// Decodes the rest of a partially read row into RowBuffer and discards it. The loop does
		// nothing when RowIndex is 0, meaning a row boundary.
		while (RowIndex != RowLength && RowIndex != 0)
		{
			DecodeRow(RowBuffer);
		}
	}

	public void ResetReader()
	{
		if (Reader.IsSeekable())
		{
			Reader.Flush();
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool HasMoreData()
	{
		if (Reader == null)
		{
			return false;
		}
		return Reader.IsReadable();
	}

	public void Dispose()
	{
		// Disposes the source content as well as the reader, so the image source cannot be read
		// after this call.
		Info.GetContent().Dispose();
		Reader.Dispose();
	}
}
