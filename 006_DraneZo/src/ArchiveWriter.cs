/*
 * Writes a single-strip, one-bit TIFF image: a file header, the raw image bytes copied from a
 * source stream, then one 15-entry image file directory and its out-of-line values. Write reads
 * width, height, a compression choice and a photometric flag from a ConfigTable, copies the data,
 * and calls the entry writers in ascending tag order, as TIFF directories require. Values too
 * large for an entry's 4-byte value field (two rationals and two ASCII strings) are queued in
 * imageData, each at an offset computed from headerSize plus what is already queued. WriteEndEntry
 * then appends that queue after the directory.
 */
using System;
using System.IO;
using System.Text;

internal sealed partial class ArchiveWriter : IDisposable
{
	/// <summary>
	/// Settings used by the two-argument Write overload.
	/// </summary>
	private ConfigTable options;

	/// <summary>
	/// Running byte count before the directory. It starts at the 8 bytes written first, then grows
	/// by the image data size and the 2-byte entry count. Every out-of-line offset depends on it,
	/// so it must be complete before any of them is computed.
	/// </summary>
	private int headerSize = 8;

	/// <summary>
	/// Queue of out-of-line values written after the directory. Its current length is the position
	/// of the next value, counted from the end of the directory.
	/// </summary>
	private MemoryStream imageData = new MemoryStream();

	public ArchiveWriter(ConfigTable thisOptions)
	{
		options = thisOptions;
	}

	/// <summary>
	/// Every offset calculation multiplies this by 12 bytes per entry, so it must match the number
	/// of entries Write emits.
	/// </summary>
	private static readonly int HeaderEntrySize = 15;

	/// <summary>
	/// Each option is read only when its entry exists, so absent keys keep the defaults: width
	/// 1728, height 0, encoding 0, blackIsZero false.
	/// </summary>
	public void Write(Stream origStream, Stream destStream, ConfigTable opts)
	{
		int width = 1728;
		if (opts.GetEntry(StringDecoder2.GetString(1581235617)) != null)
		{
			width = opts.GetInt32(StringDecoder2.GetString(1581235617));
		}
		int height = 0;
		if (opts.GetEntry(StringDecoder2.GetString(1580722920)) != null)
		{
			height = opts.GetInt32(StringDecoder2.GetString(1580722920));
		}
		// A non-seekable source gives a size of 0, so no data is copied and the strip byte count
		// is 0.
		int imageDataSize = origStream.CanSeek ? (int)(origStream.Length - origStream.Position) : 0;
		int encoding = 0;
		if (opts.GetEntry(StringDecoder2.GetString(1580565954)) != null)
		{
			encoding = opts.GetInt32(StringDecoder2.GetString(1580565954));
		}
		bool blackIsZero = false;
		if (opts.GetEntry(StringDecoder2.GetString(1581235639)) != null)
		{
			blackIsZero = opts.GetBoolean(StringDecoder2.GetString(1581235639));
		}
		// The header goes first so the image data starts at offset 8, the value later recorded by
		// WriteStripOffsetsEntry.
		WriteFileHeader(destStream, imageDataSize);
		headerSize += imageDataSize;
		Stream currStream = origStream;
		int remainToCopy = imageDataSize;
		byte[] bytes = new byte[32768];
		int bytesRead;
		// Copies in 32 KB chunks, never asking for more than remains, and stops early if the
		// source returns 0.
		while (remainToCopy > 0 && (bytesRead = currStream.Read(bytes, 0, Math.Min(remainToCopy, 32768))) > 0)
		{
			destStream.Write(bytes, 0, bytesRead);
			remainToCopy -= bytesRead;
		}
		// If the source ended short, the rest is padded from the buffer so that exactly
		// imageDataSize bytes are written, which keeps the strip byte count and every later offset
		// correct. For example, 100,000 expected bytes with 90,000 available pads 10,000 bytes.
		while (remainToCopy > 0)
		{
			destStream.Write(bytes, 0, Math.Min(remainToCopy, 32768));
			remainToCopy -= Math.Min(remainToCopy, 32768);
		}
		WriteHeader(destStream);
		// Every entry is 12 bytes: a 2-byte tag, a 2-byte type, a 4-byte count of 1 and a 4-byte
		// value, all little-endian. Here the tag bytes 0,1 give 256 (ImageWidth) and type 3 is
		// SHORT. Only the low two bytes of width are kept, so values above 65535 are truncated.
		WriteHeaderEntry(destStream, width);
		WriteHeightEntry(destStream, height);
		WriteBitsPerSampleEntry(destStream, 1);
		WriteSignRecord(destStream, encoding);
		WritePhotometricEntry(destStream, blackIsZero);
		// Offset 8 matches where the copied image data starts.
		WriteStripOffsetsEntry(destStream, 8);
		WriteOrientationEntry(destStream, 1);
		WriteSamplesPerPixelEntry(destStream, 1);
		// Rows per strip equals the height, so the whole image is one strip.
		WriteRowsPerStripEntry(destStream, height);
		WriteStripByteCountsEntry(destStream, imageDataSize);
		WriteHorizontalResolutionEntry(destStream, 200, 1);
		WriteVerticalResolutionEntry(destStream, 200, 1);
		WriteResolutionUnitEntry(destStream, 2);
		WriteInfoString(destStream, Encoding.ASCII.GetBytes(StringDecoder2.GetString(1581235268)));
		// Order matters here: the two rationals, the info string and the date each take their
		// offset from imageData's length at the moment they are written.
		WritingDate(destStream, DateTime.Now);
		WriteEndEntry(destStream);
	}

	/// <summary>
	/// Writes the 2-byte entry count. It must equal the number of entries written in Write (15),
	/// because offsets for out-of-line data are computed from it. headerSize grows by these 2
	/// bytes, giving 10 when there is no image data.
	/// </summary>
	private void WriteHeader(Stream imageStream)
	{
		byte[] bytes = BitConverter.GetBytes(HeaderEntrySize);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		headerSize += 2;
	}

	private void WriteHeaderEntry(Stream imageStream, int width)
	{
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(width);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	private void WriteHeightEntry(Stream imageStream, int height)
	{
		imageStream.WriteByte(1);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(height);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	private void WriteBitsPerSampleEntry(Stream imageStream, int bitsPerSample)
	{
		imageStream.WriteByte(2);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(bitsPerSample);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	/// <summary>
	/// Writes tag 259 (Compression) as a SHORT whose value depends only on the sign of encoding:
	/// below zero gives 4, zero gives 3 and above zero gives 2, so 5 and 1 both give 2.
	/// </summary>
	public void WriteSignRecord(Stream imageStream, int encoding)
	{
		imageStream.WriteByte(3);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		if (encoding < 0)
		{
			imageStream.WriteByte(4);
		}
		else if (encoding == 0)
		{
			imageStream.WriteByte(3);
		}
		else
		{
			imageStream.WriteByte(2);
		}
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	/// <summary>
	/// Tag 262 (PhotometricInterpretation) holds 1 when blackIsZero is set and 0 otherwise.
	/// </summary>
	private void WritePhotometricEntry(Stream imageStream, bool blackIsZero)
	{
		imageStream.WriteByte(6);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		if (blackIsZero)
		{
			imageStream.WriteByte(1);
		}
		else
		{
			imageStream.WriteByte(0);
		}
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	/// <summary>
	/// Tag 273 (StripOffsets) has type LONG (4), so all four bytes of the offset are written,
	/// unlike in the SHORT entries.
	/// </summary>
	private void WriteStripOffsetsEntry(Stream imageStream, int stripOffset)
	{
		imageStream.WriteByte(17);
		imageStream.WriteByte(1);
		imageStream.WriteByte(4);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(stripOffset);
		imageStream.Write(bytes, 0, bytes.Length);
	}

	private void WriteSamplesPerPixelEntry(Stream imageStream, int samplesPerPixel)
	{
		imageStream.WriteByte(21);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(samplesPerPixel);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	private void WriteRowsPerStripEntry(Stream imageStream, int rowsPerStrip)
	{
		imageStream.WriteByte(22);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(rowsPerStrip);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	/// <summary>
	/// Tag 279 as a LONG holding the number of data bytes Write copied or padded.
	/// </summary>
	private void WriteStripByteCountsEntry(Stream imageStream, int byteCount)
	{
		imageStream.WriteByte(23);
		imageStream.WriteByte(1);
		imageStream.WriteByte(4);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(byteCount);
		imageStream.Write(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// Tag 282 with type RATIONAL (5). The 8-byte numerator/denominator pair does not fit in the
	/// value field, so the field holds the pair's offset and the pair itself is queued in
	/// imageData.
	/// </summary>
	private void WriteHorizontalResolutionEntry(Stream imageStream, int numerator, int denominator)
	{
		imageStream.WriteByte(26);
		imageStream.WriteByte(1);
		imageStream.WriteByte(5);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		// Offset = header, image data and count (10 with no data) + 15 entries × 12 bytes (180) +
		// next-directory offset (4) + data already queued. With no image data the first rational
		// is at 10 + 180 + 4 + 0 = 194.
		int tempPosition = headerSize + 12 * HeaderEntrySize + 4 + (int)imageData.Length;
		byte[] bytes = BitConverter.GetBytes(tempPosition);
		imageStream.Write(bytes, 0, bytes.Length);
		bytes = BitConverter.GetBytes(numerator);
		imageData.Write(bytes, 0, bytes.Length);
		bytes = BitConverter.GetBytes(denominator);
		imageData.Write(bytes, 0, bytes.Length);
	}

	private void WriteVerticalResolutionEntry(Stream imageStream, int numerator, int denominator)
	{
		imageStream.WriteByte(27);
		imageStream.WriteByte(1);
		imageStream.WriteByte(5);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		// Same formula as the horizontal entry. The 8 bytes already queued move this value along,
		// to 202 when there is no image data.
		int tempPosition = headerSize + 12 * HeaderEntrySize + 4 + (int)imageData.Length;
		byte[] bytes = BitConverter.GetBytes(tempPosition);
		imageStream.Write(bytes, 0, bytes.Length);
		bytes = BitConverter.GetBytes(numerator);
		imageData.Write(bytes, 0, bytes.Length);
		bytes = BitConverter.GetBytes(denominator);
		imageData.Write(bytes, 0, bytes.Length);
	}

	/// <summary>
	/// Tag 296 as a SHORT; Write passes 2.
	/// </summary>
	private void WriteResolutionUnitEntry(Stream imageStream, int resolutionUnit)
	{
		imageStream.WriteByte(40);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(resolutionUnit);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	/// <summary>
	/// Tag 274 as a SHORT. Write calls this between the strip offsets and samples-per-pixel entries
	/// so the tags stay in ascending order.
	/// </summary>
	private void WriteOrientationEntry(Stream imageStream, int orientation)
	{
		imageStream.WriteByte(18);
		imageStream.WriteByte(1);
		imageStream.WriteByte(3);
		imageStream.WriteByte(0);
		imageStream.WriteByte(1);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
		byte[] bytes = BitConverter.GetBytes(orientation);
		imageStream.WriteByte(bytes[0]);
		imageStream.WriteByte(bytes[1]);
		imageStream.WriteByte(0);
		imageStream.WriteByte(0);
	}

	/// <summary>
	/// Writes four zero bytes as the next-directory offset, which ends the directory chain, then
	/// appends the queued out-of-line data.
	/// </summary>
	private void WriteEndEntry(Stream stream)
	{
		byte[] array = imageData.ToArray();
		stream.WriteByte(0);
		stream.WriteByte(0);
		stream.WriteByte(0);
		stream.WriteByte(0);
		stream.Write(array, 0, array.Length);
	}

	/// <summary>
	/// Tag 305 with type ASCII (2). The text is queued with a trailing zero byte.
	/// </summary>
	private void WriteInfoString(Stream stream, byte[] info)
	{
		stream.WriteByte(49);
		stream.WriteByte(1);
		stream.WriteByte(2);
		stream.WriteByte(0);
		// The count includes the terminating zero, and only its low two bytes are written.
		byte[] bytes = BitConverter.GetBytes(info.Length + 1);
		stream.WriteByte(bytes[0]);
		stream.WriteByte(bytes[1]);
		stream.WriteByte(0);
		stream.WriteByte(0);
		// With no image data this lands after the two rationals, at 194 + 16 = 210.
		int num = headerSize + 12 * HeaderEntrySize + 4 + (int)imageData.Length;
		bytes = BitConverter.GetBytes(num);
		stream.Write(bytes, 0, bytes.Length);
		imageData.Write(info, 0, info.Length);
		imageData.WriteByte(0);
	}
	/// <summary>
	/// Tag 306 with type ASCII and a fixed count of 20. The formatted date must therefore be 19
	/// ASCII characters for the count to match the queued bytes plus their zero.
	/// </summary>
	private void WritingDate(Stream stream, DateTime date)
	{
		stream.WriteByte(50);
		stream.WriteByte(1);
		stream.WriteByte(2);
		stream.WriteByte(0);
		stream.WriteByte(20);
		stream.WriteByte(0);
		stream.WriteByte(0);
		stream.WriteByte(0);
		// Placed after the info string: at 210 + info.Length + 1 when there is no image data.
		int num = headerSize + 12 * HeaderEntrySize + 4 + (int)imageData.Length;
		byte[] bytes = BitConverter.GetBytes(num);
		stream.Write(bytes, 0, bytes.Length);
		string s = date.ToString(StringDecoder2.GetString(1581235308));
		bytes = Encoding.ASCII.GetBytes(s);
		imageData.Write(bytes, 0, bytes.Length);
		imageData.WriteByte(0);
	}

	/// <summary>
	/// Uses the options given to the constructor.
	/// </summary>
	public void Write(Stream origStream, Stream destStream)
	{
		Write(origStream, destStream, options);
	}

	/// <summary>
	/// Releases the out-of-line queue.
	/// </summary>
	public void Dispose()
	{
		if (imageData != null)
		{
			imageData.Dispose();
		}
	}
}
