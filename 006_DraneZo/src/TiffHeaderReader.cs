/*
 * Reads a TIFF header and its first image directory once, at construction, and keeps the few tags
 * needed to size an image and decide whether it can be handled. Offsets in the file are resolved
 * relative to the stream position at construction. Byte order comes from the first two bytes, and
 * ReadUInt16 and ReadUInt32 swap bytes for little-endian files. IsSupportedFormat checks the
 * resolution unit and then tries each colour model test in turn. IsTiffData is a separate quick
 * check of the byte-order mark.
 */
using System;
using System.IO;

internal sealed class TiffHeaderReader
{
	private readonly long startPosition;

	private uint width;

	private uint height;

	private double xResolution;

	private double yResolution;

	private PhotometricInterpretation photometric = PhotometricInterpretation.Unknown;

	private SvgUnit resolutionUnit = SvgUnit.Inch;

	private ExportFormat compression = ExportFormat.None;

	private PlanarConfiguration planarConfiguration = PlanarConfiguration.Contiguous;

	private InkSet inkSet = InkSet.Cmyk;

	private ushort samplesPerPixel = 1;

	private ushort numberOfInks = 4;

	/// <summary>
	/// The default is one zero entry, so indexing element 0 works when the file has no
	/// BitsPerSample tag.
	/// </summary>
	private ushort[] bitsPerSample = new ushort[1];

	public TiffHeaderReader(BinaryStreamReader reader)
	{
		startPosition = reader.GetBaseStream().Position;
		ReadHeader(reader);
	}

	internal SvgUnit GetResolutionUnit()
	{
		return resolutionUnit;
	}

	private void ReadHeader(BinaryStreamReader reader)
	{
		// 0x4D4D marks big-endian; any other value, including garbage, is read as little-endian.
		bool bigEndian = reader.ReadInt16() == 19789;
		// If the version number is not 42, the method stops and every field keeps its default.
		if (ReadUInt16(reader, bigEndian) != 42)
		{
			return;
		}
		uint directoryOffset = ReadUInt32(reader, bigEndian);
		reader.GetBaseStream().Position = startPosition + directoryOffset;
		ushort entryCount = ReadUInt16(reader, bigEndian);
		// Each directory entry is 12 bytes, and position tracks the next entry, so jumps to
		// out-of-line values don't disturb the walk.
		long position = reader.GetBaseStream().Position;
		for (int i = 0; i < entryCount; i++)
		{
			reader.GetBaseStream().Position = position;
			position += 12;
			ushort tag = ReadUInt16(reader, bigEndian);
			ushort fieldType = ReadUInt16(reader, bigEndian);
			uint count = ReadUInt32(reader, bigEndian);
			// Values that don't fit in the entry's 4-byte value field are stored elsewhere, and
			// the field holds their offset. Example: BitsPerSample with three SHORTs needs 6
			// bytes, so the reader jumps to the offset, while a single SHORT width is read in
			// place. RATIONAL values take 8 bytes each and are always out of line.
			if ((fieldType == 1 || fieldType == 2) && count > 4 || (fieldType == 3 && count > 2) || (fieldType == 4 && count > 1) || fieldType == 5)
			{
				uint valueOffset = ReadUInt32(reader, bigEndian);
				reader.GetBaseStream().Position = startPosition + valueOffset;
			}
			switch (tag)
			{
			case 256:
				// A SHORT width is read as 16 bits; any other type is read as 32 bits.
				width = ((fieldType == 3) ? ReadUInt16(reader, bigEndian) : ReadUInt32(reader, bigEndian));
				break;
			case 257:
				height = ((fieldType == 3) ? ReadUInt16(reader, bigEndian) : ReadUInt32(reader, bigEndian));
				break;
			case 282:
				xResolution = ReadRational(reader, bigEndian);
				break;
			case 283:
				yResolution = ReadRational(reader, bigEndian);
				break;
			case 262:
				photometric = (PhotometricInterpretation)ReadUInt16(reader, bigEndian);
				break;
			case 296:
				resolutionUnit = (SvgUnit)ReadUInt16(reader, bigEndian);
				break;
			case 259:
				compression = (ExportFormat)ReadUInt16(reader, bigEndian);
				break;
			case 258:
				bitsPerSample = ReadUInt16Array(reader, bigEndian, count);
				break;
			case 284:
				planarConfiguration = (PlanarConfiguration)ReadUInt16(reader, bigEndian);
				break;
			case 277:
				samplesPerPixel = ReadUInt16(reader, bigEndian);
				break;
			case 332:
				inkSet = (InkSet)ReadUInt16(reader, bigEndian);
				break;
			case 334:
				numberOfInks = ReadUInt16(reader, bigEndian);
				break;
			}
		}
	}

	public static bool IsTiffData(byte[] data)
	{
		MemoryStream stream = new MemoryStream(data);
		try
		{
			short num = new BinaryReader(stream).ReadInt16();
			// The two accepted values are the little- and big-endian byte-order marks, and each
			// reads the same in either byte order, so BinaryReader's own order doesn't matter.
			return num == 18761 || num == 19789;
		}
		finally
		{
			((IDisposable)stream).Dispose();
		}
	}

	private static ushort ReadUInt16(BinaryStreamReader reader, bool bigEndian)
	{
		// The raw read is taken as big-endian, so for little-endian files the bytes are swapped.
		ushort result = reader.ReadUInt16();
		if (!bigEndian)
		{
			result = BitUtils.ReverseBytesUShort(result);
		}
		return result;
	}

	private static uint ReadUInt32(BinaryStreamReader reader, bool bigEndian)
	{
		uint result = reader.ReadUInt32();
		if (!bigEndian)
		{
			result = BitUtils.ReverseBytesUInt(result);
		}
		return result;
	}

	private static ushort[] ReadUInt16Array(BinaryStreamReader reader, bool bigEndian, uint count)
	{
		Stream stream = reader.GetBaseStream();
		// The count is checked against the bytes left before allocating, so a huge count from the
		// file throws EndOfStreamException instead of creating an oversized array. Example: a
		// count of 1000 with 100 bytes left gives 1000 > 50 and throws.
		long remaining = stream.Length - stream.Position;
		if (remaining < 0 || count > remaining / 2)
		{
			throw new EndOfStreamException();
		}
		ushort[] array = new ushort[count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = ReadUInt16(reader, bigEndian);
		}
		return array;
	}

	private static double ReadRational(BinaryStreamReader reader, bool bigEndian)
	{
		uint numerator = ReadUInt32(reader, bigEndian);
		uint denominator = ReadUInt32(reader, bigEndian);
		// The fraction is kept, e.g. 300/1 gives 300 and 7/2 gives 3.5; a zero denominator
		// yields 0.
		return (denominator == 0) ? 0 : ((double)numerator / denominator);
	}

	/// <summary>
	/// A missing or zero width reports 100 instead of 0; GetHeight does the same for height.
	/// </summary>
	internal int GetWidth()
	{
		if (width == 0)
		{
			return 100;
		}
		return (int)width;
	}

	internal int GetHeight()
	{
		if (height == 0)
		{
			return 100;
		}
		return (int)height;
	}

	internal double GetXResolution()
	{
		return xResolution;
	}

	internal double GetYResolution()
	{
		return yResolution;
	}

	internal bool IsSupportedFormat()
	{
		// Units None, Inch and Centimeter are accepted; any other unit rejects the image before
		// any colour model is checked.
		if (resolutionUnit != SvgUnit.None && resolutionUnit != SvgUnit.Inch && resolutionUnit != SvgUnit.Centimeter)
		{
			return false;
		}
		return IsBilevel() || IsGrayscale() || IsPalette() || IsRgb() || IsCmyk();
	}

	private bool IsBilevel()
	{
		if (photometric != PhotometricInterpretation.WhiteIsZero && photometric != PhotometricInterpretation.BlackIsZero)
		{
			return false;
		}
		// 0 is allowed because the default array holds 0 when the file has no BitsPerSample tag.
		if (bitsPerSample[0] != 0 && bitsPerSample[0] != 1)
		{
			return false;
		}
		if (compression == ExportFormat.None || compression == ExportFormat.CcittRle || compression == ExportFormat.CcittGroup3 || compression == ExportFormat.CcittGroup4 || compression == ExportFormat.Lzw)
		{
			return true;
		}
		return compression == ExportFormat.PackBits;
	}

	private bool IsGrayscale()
	{
		if (photometric != PhotometricInterpretation.WhiteIsZero && photometric != PhotometricInterpretation.BlackIsZero)
		{
			return false;
		}
		if (bitsPerSample[0] != 4 && bitsPerSample[0] != 8 && bitsPerSample[0] != 16)
		{
			return false;
		}
		if (compression == ExportFormat.None || compression == ExportFormat.Lzw)
		{
			return true;
		}
		return compression == ExportFormat.PackBits;
	}

	private bool IsPalette()
	{
		if (photometric != PhotometricInterpretation.Palette)
		{
			return false;
		}
		if (bitsPerSample[0] != 1 && bitsPerSample[0] != 4 && bitsPerSample[0] != 8)
		{
			return false;
		}
		if (compression == ExportFormat.None || compression == ExportFormat.Lzw)
		{
			return true;
		}
		return compression == ExportFormat.PackBits;
	}

	private bool IsRgb()
	{
		if (photometric != PhotometricInterpretation.Rgb)
		{
			return false;
		}
		if (planarConfiguration != PlanarConfiguration.Contiguous)
		{
			return false;
		}
		// One bits entry per sample is required; for example, RGB with samplesPerPixel 3 needs
		// three entries.
		if (bitsPerSample.Length != samplesPerPixel)
		{
			return false;
		}
		if (!HasUniformBits())
		{
			return false;
		}
		// None, LZW, OldJpeg and PackBits are accepted, and every other compression fails.
		if (compression != ExportFormat.None && compression != ExportFormat.Lzw && compression != ExportFormat.OldJpeg)
		{
			return compression == ExportFormat.PackBits;
		}
		return true;
	}

	private bool IsCmyk()
	{
		if (photometric != PhotometricInterpretation.Separated)
		{
			return false;
		}
		if (planarConfiguration != PlanarConfiguration.Contiguous)
		{
			return false;
		}
		// Only a four-ink CMYK set is accepted.
		if (inkSet != InkSet.Cmyk)
		{
			return false;
		}
		if (numberOfInks != 4)
		{
			return false;
		}
		if (bitsPerSample.Length != samplesPerPixel)
		{
			return false;
		}
		if (!HasUniformBits())
		{
			return false;
		}
		if (compression != ExportFormat.None && compression != ExportFormat.Lzw && compression != ExportFormat.OldJpeg)
		{
			return compression == ExportFormat.PackBits;
		}
		return true;
	}

	private bool HasUniformBits()
	{
		// Example: {8,8,8} and {16,16,16} pass, {8,8,16} fails on the third entry, and {4,4,4}
		// fails because the first value must be 8 or 16.
		bool uniform = bitsPerSample[0] == 8 || bitsPerSample[0] == 16;
		for (int i = 0; i < bitsPerSample.Length; i++)
		{
			uniform = uniform && bitsPerSample[i] == bitsPerSample[0];
		}
		return uniform;
	}
}
