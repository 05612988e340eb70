/*
 * Parses a TIFF header and its first image directory to learn the image size, resolution and
 * colour layout, then uses IsSupported to judge whether that combination is handled. All reading
 * happens during construction. The byte-order mark decides whether each 16- and 32-bit value is
 * byte-swapped, and every offset is taken relative to the stream position at construction, so the
 * header may start mid-stream. Tags missing from the directory keep the field defaults, and
 * IsTiffHeader offers a quick mark check before construction.
 */
using System;
using System.Drawing.Imaging;
using System.IO;

internal sealed class TiffHeaderReader
{
	public TiffHeaderReader(byte[] data) : this(new EndianReader(new MemoryStream(data)))
	{
	}

	/// <summary>
	/// Defaults stand in for absent tags: one sample per pixel, one bits-per-sample entry of 0,
	/// four inks, contiguous planes, inch units and no compression.
	/// </summary>
	private uint width;
	private uint height;
	private double xResolution;
	private double yResolution;
	private Compression2 compression = Compression2.None;
	private PhotometricKind photometric = PhotometricKind.Unknown;
	private ResolutionUnitKind resolutionUnit = ResolutionUnitKind.Inch;
	private PlanarConfigKind planarConfig = PlanarConfigKind.Contiguous;
	private SampleFormatKind inkSet = SampleFormatKind.UnsignedInteger;
	private ushort samplesPerPixel = 1;
	private ushort numberOfInks = 4;
	private ushort[] bitsPerSample = new ushort[1];
	private readonly long startPosition;

	public TiffHeaderReader(EndianReader reader)
	{
		startPosition = reader.GetBaseStream().Position;
		ReadHeader(reader);
	}

	private void ReadHeader(EndianReader reader)
	{
		bool sameByteOrder;
		short byteOrder = reader.ReadShort();

		// Values are used as EndianReader returns them when the mark is 19789, and byte-swapped
		// otherwise.
		sameByteOrder = (byteOrder == 19789);

		ushort magic = ReadUInt16(reader, sameByteOrder);

		// With a wrong magic number, reading stops and every field keeps its default.
		if (magic != 42)
		{
			// Not a valid TIFF
			return;
		}

		uint firstDirectoryOffset = ReadUInt32(reader, sameByteOrder);
		reader.GetBaseStream().Position = startPosition + firstDirectoryOffset;

		ushort entryCount = ReadUInt16(reader, sameByteOrder);
		// Entries are 12 bytes each. The next entry's position is tracked separately because
		// reading a value may seek elsewhere in the stream.
		long entryPosition = reader.GetBaseStream().Position;

		for (int i = 0; i < entryCount; i++)
		{
			reader.GetBaseStream().Position = entryPosition;
			entryPosition += 12;

			ushort tag = ReadUInt16(reader, sameByteOrder);
			ushort type = ReadUInt16(reader, sameByteOrder);
			uint count = ReadUInt32(reader, sameByteOrder);

			// Following the TIFF field types, a value wider than the 4-byte slot is stored at an
			// offset: bytes or ASCII longer than 4, shorts beyond 2, longs beyond 1, and every
			// rational. Any other value is read in place.
			if (((type == 1) || (type == 2)) && (count > 4))
			{
				uint valueOffset = ReadUInt32(reader, sameByteOrder);
				reader.GetBaseStream().Position = startPosition + valueOffset;
			}
			else if ((type == 3) && (count > 2))
			{
				uint valueOffset = ReadUInt32(reader, sameByteOrder);
				reader.GetBaseStream().Position = startPosition + valueOffset;
			}
			else if ((type == 4) && (count > 1))
			{
				uint valueOffset = ReadUInt32(reader, sameByteOrder);
				reader.GetBaseStream().Position = startPosition + valueOffset;
			}
			else if (type == 5)
			{
				uint valueOffset = ReadUInt32(reader, sameByteOrder);
				reader.GetBaseStream().Position = startPosition + valueOffset;
			}

			// Unlisted tags are ignored. Directory order does not matter, because each case sets
			// only its own field.
			switch (tag)
			{
				case 256:
					{
						// Width and height accept a SHORT (type 3); any other type is read as a
						// 32-bit value.
						if (type == 3)
						{
							this.width = ReadUInt16(reader, sameByteOrder);
						}
						else
						{
							this.width = ReadUInt32(reader, sameByteOrder);
						}
						break;
					}
				case 257:
					{
						if (type == 3)
						{
							this.height = ReadUInt16(reader, sameByteOrder);
						}
						else
						{
							this.height = ReadUInt32(reader, sameByteOrder);
						}
						break;
					}

				case 262:
					{
						this.photometric = (PhotometricKind)ReadUInt16(reader, sameByteOrder);
						break;
					}
				case 259:
					{
						this.compression = (Compression2)ReadUInt16(reader, sameByteOrder);
						break;
					}
				case 258:
					{
						this.bitsPerSample = ReadUInt16Array(reader, sameByteOrder, count);
						break;
					}
				case 277:
					{
						this.samplesPerPixel = ReadUInt16(reader, sameByteOrder);
						break;
					}
				case 282:
					{
						this.xResolution = ReadRational(reader, sameByteOrder);
						break;
					}
				case 283:
					{
						this.yResolution = ReadRational(reader, sameByteOrder);
						break;
					}
				case 296:
					{
						this.resolutionUnit = (ResolutionUnitKind)ReadUInt16(reader, sameByteOrder);
						break;
					}
				case 284:
					{
						this.planarConfig = (PlanarConfigKind)ReadUInt16(reader, sameByteOrder);
						break;
					}
				case 332:
					{
						this.inkSet = (SampleFormatKind)ReadUInt16(reader, sameByteOrder);
						break;
					}
				case 334:
					{
						this.numberOfInks = ReadUInt16(reader, sameByteOrder);
						break;
					}
			}
		}
	}

	public static bool IsTiffHeader(byte[] data)
	{
		MemoryStream memoryStream = new MemoryStream(data);
		try
		{
			BinaryReader stream = new BinaryReader(memoryStream);
			// Reads the first two bytes little-endian. Each accepted value consists of two equal
			// bytes, so byte order does not matter. Input shorter than two bytes makes
			// BinaryReader throw EndOfStreamException, and the magic number is not checked.
			int num = stream.ReadInt16();
			return (num == 18761) || (num == 19789);
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}

	private static ushort ReadUInt16(EndianReader reader, bool sameByteOrder)
	{
		ushort num = reader.ReadUShort();
		if (!sameByteOrder)
		{
			num = BitUtilities.SwapUInt16(num);
		}
		return num;
	}

	private static uint ReadUInt32(EndianReader reader, bool sameByteOrder)
	{
		uint num = reader.ReadUInt();
		if (!sameByteOrder)
		{
			num = BitUtilities.SwapUInt32(num);
		}
		return num;
	}

	private static ushort[] ReadUInt16Array(EndianReader reader, bool sameByteOrder, uint count)
	{
		// Rejects a count above half the remaining bytes before allocating. For example, with 10
		// bytes left, a count of 6 throws EndOfStreamException.
		long available = reader.GetBaseStream().Length - reader.GetBaseStream().Position;
		if (count > available / 2)
		{
			throw new EndOfStreamException();
		}
		ushort[] array = new ushort[(int)count];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = ReadUInt16(reader, sameByteOrder);
		}
		return array;
	}

	private static double ReadRational(EndianReader reader, bool sameByteOrder)
	{
		uint numerator = ReadUInt32(reader, sameByteOrder);
		uint denominator = ReadUInt32(reader, sameByteOrder);
		// Integer division drops the fraction, so 300/1 gives 300 and 7/2 gives 3. A zero
		// denominator gives 0.
		return (uint)((denominator != 0) ? ((int)(numerator / denominator)) : 0);
	}

	public int Width()
	{
		// A missing or zero width reports 100, and Height does the same.
		if (width == 0u)
		{
			return 100;
		}
		return (int)width;
	}

	public int Height()
	{
		if (height == 0u)
		{
			return 100;
		}
		return (int)height;
	}

	public double XResolution()
	{
		return xResolution;
	}

	public double YResolution()
	{
		return yResolution;
	}

	public bool IsSupported()
	{
		// The resolution unit must be None, Inch or Centimeter before any colour layout is tested.
		// After that, one matching layout is enough.
		if (((resolutionUnit != ResolutionUnitKind.None) && (resolutionUnit != ResolutionUnitKind.Inch)) && (resolutionUnit != ResolutionUnitKind.Centimeter))
		{
			return false;
		}

		if (IsBilevelSupported() || IsGrayscaleSupported() || IsPaletteSupported() || IsRgbSupported() || IsCmykSupported())
		{
			return true;
		}

		return false;
	}

	private bool IsBilevelSupported()
	{
		if ((photometric == PhotometricKind.WhiteIsZero) || (photometric == PhotometricKind.BlackIsZero))
		{
			// A bits-per-sample of 0 is accepted alongside 1, which covers the default when tag
			// 258 is absent.
			if ((bitsPerSample[0] == 0) || (bitsPerSample[0] == 1))
			{
				if (((compression == Compression2.None) || (compression == Compression2.Rle)) || (compression == Compression2.Ccitt3) || (compression == Compression2.Ccitt4) || (compression == Compression2.Lzw) || (compression == Compression2.PackBits))
				{
					return true;
				}
			}
		}

		return false;
	}

	private bool IsGrayscaleSupported()
	{
		if ((photometric == PhotometricKind.WhiteIsZero) || (photometric == PhotometricKind.BlackIsZero))
		{
			// Grayscale allows 4, 8 or 16 bits, but only with uncompressed, Rle or PackBits data.
			if ((bitsPerSample[0] == 4) || (bitsPerSample[0] == 8) || (bitsPerSample[0] == 16))
			{
				if ((compression == Compression2.None) || (compression == Compression2.Rle) || (compression == Compression2.PackBits))
				{
					return true;
				}
			}
		}

		return false;
	}

	private bool IsPaletteSupported()
	{
		if (photometric == PhotometricKind.RGBPalette)
		{
			if (((bitsPerSample[0] == 1) || (bitsPerSample[0] == 4)) || (bitsPerSample[0] == 8))
			{
				if ((compression == Compression2.None) || (compression == Compression2.Lzw) || (compression == Compression2.PackBits))
				{
					return true;
				}
			}
		}

		return false;
	}

	private bool IsRgbSupported()
	{
		if (photometric == PhotometricKind.RGB)
		{
			if (planarConfig == PlanarConfigKind.Contiguous)
			{
				// Requires one bits-per-sample entry per sample, all 8 or all 16, and allows Jpeg
				// in addition to the other listed compressions.
				if (bitsPerSample.Length == samplesPerPixel)
				{
					if (HasUniformBitDepth())
					{
						if ((compression == Compression2.None) || (compression == Compression2.Lzw) || (compression == Compression2.Jpeg) || (compression == Compression2.PackBits))
						{
							return true;
						}
					}
				}
			}
		}

		return false;
	}

	private bool IsCmykSupported()
	{
		if (photometric == PhotometricKind.Cmyk)
		{
			if (planarConfig == PlanarConfigKind.Contiguous)
			{
				// CMYK also requires the tag 332 value to be UnsignedInteger and exactly four
				// inks; four is the default.
				if (inkSet == SampleFormatKind.UnsignedInteger)
				{
					if (numberOfInks == 4)
					{
						if (bitsPerSample.Length == samplesPerPixel)
						{
							if (HasUniformBitDepth())
							{
								if ((compression == Compression2.None) || (compression == Compression2.Lzw) || (compression == Compression2.Jpeg) || (compression == Compression2.PackBits))
								{
									return true;
								}
							}
						}
					}
				}
			}
		}

		return false;
	}

	private bool HasUniformBitDepth()
	{
		// True only when the first entry is 8 or 16 and every entry equals it. For example, {8, 8,
		// 8} passes, while {8, 8, 16} and {4, 4, 4} fail.
		bool flag = ((bitsPerSample[0] == 8) || (bitsPerSample[0] == 16));
		for (int i = 0; i < bitsPerSample.Length; i++)
		{
			flag = (flag && (bitsPerSample[i] == bitsPerSample[0]));
		}
		return flag;
	}
}
