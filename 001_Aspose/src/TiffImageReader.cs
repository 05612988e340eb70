/*
 * Reads the first image file directory of TIFF data and keeps the tags needed for image size,
 * resolution, and a check of the colour model, bit depth and compression. The constructor records
 * the starting stream position as the base for every offset and parses straight away. Every getter
 * reflects that parse, and absent tags keep their field defaults. If the header does not show 42,
 * parsing stops early and all fields stay at their defaults.
 */
using System.IO;

internal sealed class TiffImageReader
{
	private readonly long startPosition;

	private uint width;

	private uint height;

	private double xResolution;

	private double yResolution;

	public TiffImageReader(byte[] data) : this(new LittleEndianReader(new MemoryStream(data)))
	{
	}

	private Photometric photometric = Photometric.Unknown;

	private ResolutionUnitKind resolutionUnit = ResolutionUnitKind.Inch;

	private ImageLayer compression = ImageLayer.None;

	private PlanarMode planarConfiguration = PlanarMode.Contiguous;

	private InkSetType inkSet = InkSetType.Cmyk;

	private ushort samplesPerPixel = 1;

	private ushort numberOfInks = 4;

	/// <summary>
	/// Starts as one zero entry, so a missing BitsPerSample tag reads as depth 0, which the bilevel
	/// check accepts.
	/// </summary>
	private ushort[] bitsPerSample = new ushort[1];

	public TiffImageReader(LittleEndianReader reader)
	{
		startPosition = reader.GetStream().Position;
		this.ReadHeader(reader);
	}

	private void ReadHeader(LittleEndianReader reader)
	{
		// 0x4D4D has two equal bytes, so the marker compares the same whichever way the reader
		// orders bytes.
		bool bigEndian = reader.ReadInt16Le() == 0x4D4D;
		if (ReadUInt16(reader, bigEndian) != 42)
		{
			return;
		}

		uint ifd0Offset = ReadUInt32(reader, bigEndian);
		reader.GetStream().Position = startPosition + ifd0Offset;
		ushort numTags = ReadUInt16(reader, bigEndian);
		// Each entry is 12 bytes. pos tracks the next entry separately, because reading a value
		// may seek to an offset elsewhere.
		long pos = reader.GetStream().Position;
		for (int i = 0; i < numTags; i++)
		{
			reader.GetStream().Position = pos;
			pos += 12L;
			ushort tag = ReadUInt16(reader, bigEndian);
			ushort type = ReadUInt16(reader, bigEndian);
			uint count = ReadUInt32(reader, bigEndian);
			// A value larger than four bytes does not fit in the entry and is found at an offset
			// from the start position instead. This applies to BYTE or ASCII with more than 4
			// items, SHORT with more than 2, LONG with more than 1, and every RATIONAL. Other
			// types are read in place.
			if (((type == 1 || type == 2) && count > 4) || (type == 3 && count > 2) || (type == 4 && count > 1 || type == 5))
			{
				uint offsetInLong = ReadUInt32(reader, bigEndian);
				reader.GetStream().Position = startPosition + offsetInLong;
			}

			switch (tag)
			{
				case 256:
				{
					// A SHORT width or height is read as 16 bits and any other type as 32 bits.
					width = (type == 3) ? ReadUInt16(reader, bigEndian) : ReadUInt32(reader, bigEndian);
					break;
				}
				case 257:
				{
					height = (type == 3) ? ReadUInt16(reader, bigEndian) : ReadUInt32(reader, bigEndian);
					break;
				}
				case 282:
				{
					xResolution = ReadRational(reader, bigEndian);
					break;
				}
				case 283:
				{
					yResolution = ReadRational(reader, bigEndian);
					break;
				}
				case 262:
				{
					photometric = (Photometric)(ReadUInt16(reader, bigEndian));
					break;
				}
				case 296:
				{
					resolutionUnit = (ResolutionUnitKind)(ReadUInt16(reader, bigEndian));
					break;
				}
				case 259:
				{
					compression = (ImageLayer)(ReadUInt16(reader, bigEndian));
					break;
				}
				case 258:
				{
					// With three samples the count exceeds 2, so the values come from an offset.
					bitsPerSample = ReadUInt16Array(reader, bigEndian, count);
					break;
				}
				case 284:
				{
					planarConfiguration = (PlanarMode)(ReadUInt16(reader, bigEndian));
					break;
				}
				case 277:
				{
					samplesPerPixel = ReadUInt16(reader, bigEndian);
					break;
				}
				case 332:
				{
					inkSet = (InkSetType)(ReadUInt16(reader, bigEndian));
					break;
				}
				case 334:
				{
					numberOfInks = ReadUInt16(reader, bigEndian);
					break;
				}
				default:
				{
					break;
				}
			}
		}
	}

	public static bool IsTiffData(byte[] data)
	{
		// Accepts either marker, 18761 (0x4949) or 0x4D4D. Both have equal bytes, so
		// BinaryReader's byte order does not matter. Data shorter than two bytes throws
		// EndOfStreamException.
		MemoryStream encMemoryStream = new MemoryStream(data);
		try
		{
			BinaryReader encBinaryReader = new BinaryReader(encMemoryStream);
			short encTIFFBYTEORDER_BIGENDIAN = encBinaryReader.ReadInt16();
			return encTIFFBYTEORDER_BIGENDIAN == 18761 || encTIFFBYTEORDER_BIGENDIAN == 0x4D4D;
		}
		finally
		{
			encMemoryStream.Dispose();
		}
	}

	private static ushort ReadUInt16(LittleEndianReader reader, bool bigEndian)
	{
		ushort s = reader.ReadUInt16Le();
		// The value read is byte-swapped whenever the header marker was not 0x4D4D.
		if (!bigEndian)
		{
			s = BitOps3.SwapBytes(s);
		}

		return s;
	}

	private static uint ReadUInt32(LittleEndianReader reader, bool bigEndian)
	{
		uint i = reader.ReadUInt32Le();
		if (!bigEndian)
		{
			i = BitOps3.SwapBytes(i);
		}

		return i;
	}

	private static ushort[] ReadUInt16Array(LittleEndianReader reader, bool bigEndian, uint count)
	{
		Stream stream = reader.GetStream();
		long available = stream.Length - stream.Position;
		// Rejects a count larger than the remaining bytes could hold before allocating. For
		// example, 10 bytes left allow at most 5 values.
		if (count > available / 2)
		{
			throw new EndOfStreamException();
		}

		ushort[] v = new ushort[(int)(count)];
		for (int i = 0; i < v.Length; ++i)
		{
			v[i] = ReadUInt16(reader, bigEndian);
		}

		return v;
	}

	private static double ReadRational(LittleEndianReader reader, bool bigEndian)
	{
		uint num = ReadUInt32(reader, bigEndian);
		uint num2 = ReadUInt32(reader, bigEndian);
		// A zero denominator yields 0 instead of infinity. 300/1 gives 300.0.
		return (num2 == 0u) ? 0.0 : ((double)num / num2);
	}

	public int GetWidth()
	{
		// Width 0, whether the tag is absent or zero, is reported as 100. GetHeight does the same.
		if (width == 0)
		{
			return 100;
		}

		return ((int)width);
	}

	public int GetHeight()
	{
		if (height == 0)
		{
			return 100;
		}

		return ((int)height);
	}

	public double GetXResolution()
	{
		return xResolution;
	}

	public double GetYResolution()
	{
		return yResolution;
	}

	public bool IsSupported()
	{
		// Any resolution unit other than None, Inch or Centimeter is rejected before the colour
		// models are checked.
		if (resolutionUnit != ResolutionUnitKind.None && resolutionUnit != ResolutionUnitKind.Inch && resolutionUnit != ResolutionUnitKind.Centimeter)
		{
			return false;
		}

		return this.IsBilevelSupported() || this.IsGrayscaleSupported() || this.IsPaletteSupported() || this.IsRgbSupported() || this.IsCmykSupported();
	}

	private bool IsBilevelSupported()
	{
		if (photometric == Photometric.MinIsWhite || photometric == Photometric.MinIsBlack)
		{
			if (bitsPerSample[0] == 0 || bitsPerSample[0] == 1)
			{
				return compression == ImageLayer.None || compression == ImageLayer.Rle || compression == ImageLayer.Ccitt3 || compression == ImageLayer.Ccitt4 || compression == ImageLayer.Lzw || compression == ImageLayer.PackBits;
			}
		}

		return false;
	}

	private bool IsGrayscaleSupported()
	{
		if (photometric == Photometric.MinIsWhite || photometric == Photometric.MinIsBlack)
		{
			if (bitsPerSample[0] == 4 || bitsPerSample[0] == 8 || bitsPerSample[0] == 16)
			{
				return compression == ImageLayer.None || compression == ImageLayer.Rle || compression == ImageLayer.PackBits;
			}
		}

		return false;
	}

	private bool IsPaletteSupported()
	{
		if (photometric == Photometric.Palette)
		{
			if (bitsPerSample[0] == 1 || bitsPerSample[0] == 4 || bitsPerSample[0] == 8)
			{
				return compression == ImageLayer.None || compression == ImageLayer.Lzw || compression == ImageLayer.PackBits;
			}
		}

		return false;
	}

	private bool IsRgbSupported()
	{
		// The count of depths must equal samplesPerPixel, and all depths must be equal. For
		// example, 3 samples at 8,8,8 pass, while 8,8,16 fails.
		return photometric == Photometric.Rgb && planarConfiguration == PlanarMode.Contiguous && bitsPerSample.Length == samplesPerPixel && this.HasUniformBitDepth() && (compression == ImageLayer.None || compression == ImageLayer.Lzw || compression == ImageLayer.Jpeg || compression == ImageLayer.PackBits);
	}

	private bool IsCmykSupported()
	{
		if (photometric == Photometric.Separated && planarConfiguration == PlanarMode.Contiguous && inkSet == InkSetType.Cmyk && numberOfInks == 4 && bitsPerSample.Length == samplesPerPixel && this.HasUniformBitDepth())
		{
			return compression == ImageLayer.None || compression == ImageLayer.Lzw || compression == ImageLayer.Jpeg || compression == ImageLayer.PackBits;
		}

		return false;
	}

	private bool HasUniformBitDepth()
	{
		// The first depth must be 8 or 16, and each later entry must match it.
		bool result = bitsPerSample[0] == 8 || bitsPerSample[0] == 16;
		for (int i = 0; i < bitsPerSample.Length; i++)
		{
			result = (result && bitsPerSample[i] == bitsPerSample[0]);
		}

		return result;
	}
}
