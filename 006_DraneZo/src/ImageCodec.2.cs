/*
 * Recognises image formats from their leading bytes, reads each format's pixel size and resolution
 * into an ImageData2, and builds or rewrites bitmap and metafile byte layouts. Byte-array
 * operations wrap the data in their own MemoryStream, and many operations also have a Stream form
 * that seeks to a known position itself before reading. DetectFormat runs the Is* signature checks
 * in a fixed order, and ReadInfo hands the detected kind to the matching Read*Info reader.
 * ScaleToDefault chains ReadInfo with RenderScaled to re-render an image at up to 300 DPI as PNG.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

/// <summary>
/// Holds no state apart from the extension dictionary that FormatFromExtension builds once in
/// CharMapTables.CharMapTable01.
/// </summary>
internal static class ImageCodec
{
	/// <summary>
	/// Checks run in a fixed order and the first match wins, so a buffer that satisfies two
	/// signatures gets the earlier kind. Plain and placeable metafiles both map to Wmf. Null or
	/// empty input returns Unknown without reading anything.
	/// </summary>
	[Codec]
	public static ImageKind DetectFormat(byte[] data)
	{
		ImageKind result = ImageKind.Unknown;
		if (data != null && data.Length != 0)
		{
			// Each check reads a fixed number of bytes through BinaryReader, which throws
			// EndOfStreamException on a buffer too short for it. The catch turns that into
			// Unknown, and the remaining checks are not tried.
			try
			{
				if (IsWmf(data))
				{
					result = ImageKind.Wmf;
				}
				else if (IsPlaceableWmf(data))
				{
					result = ImageKind.Wmf;
				}
				else if (IsEmf(data))
				{
					result = ImageKind.Emf;
				}
				else if (IsJpeg(data))
				{
					result = ImageKind.Jpeg;
				}
				else if (IsPng(data))
				{
					result = ImageKind.Png;
				}
				else if (IsBmp(data))
				{
					result = ImageKind.Bmp;
				}
				else if (IsTiff(data))
				{
					result = ImageKind.Pict;
				}
				else if (IsGif(data))
				{
					result = ImageKind.Gif;
				}
				else if (IsIcon(data))
				{
					result = ImageKind.JpegXr;
				}
				else if (IsSvg(data))
				{
					result = ImageKind.Tiff;
				}
			}
			catch (Exception)
			{
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the extension string held in StringTable5 for each kind. Unknown, and any value
	/// without a case, throws InvalidOperationException.
	/// </summary>
	public static string GetExtension(ImageKind kind)
	{
		switch (kind)
		{
		case ImageKind.Bmp:
			return StringTable5.Lookup(-844748990);
		case ImageKind.Emf:
			return StringTable5.Lookup(-844748984);
		case ImageKind.Jpeg:
			return StringTable5.Lookup(-844749129);
		case ImageKind.Png:
			return StringTable5.Lookup(-844749156);
		case ImageKind.Wmf:
			return StringTable5.Lookup(-844748962);
		case ImageKind.Pict:
			return StringTable5.Lookup(-844725564);
		case ImageKind.Gif:
			return StringTable5.Lookup(-844749124);
		case ImageKind.Tiff:
			return StringTable5.Lookup(-845051783);
		case ImageKind.JpegXr:
			return StringTable5.Lookup(-845051889);
		default:
			throw new InvalidOperationException(StringTable5.Lookup(-845051883));
		}
	}

	public static ImageKind FormatFromExtension(string path)
	{
		string text = Path.GetExtension(path);
		// Input that StreamCopier.HasText rejects returns Unknown before Substring(1) strips the
		// leading dot that Path.GetExtension keeps.
		if (!StreamCopier.HasText(text))
		{
			return ImageKind.Unknown;
		}
		// Lower-casing makes the lookup ignore case, so an extension of ".ABC" is looked up as
		// "abc".
		string extension = text.Substring(1).ToLower();
		if (extension != null)
		{
			// The dictionary is built on the first call and reused afterwards. Its eleven keys map
			// to case numbers 0 to 10, and several keys share a kind in the switch below.
			if (CharMapTables.CharMapTable01 == null)
			{
				CharMapTables.CharMapTable01 = new Dictionary<string, int>(11)
				{
					{ StringTable5.Lookup(-844748990), 0 },
					{ StringTable5.Lookup(-844748984), 1 },
					{ StringTable5.Lookup(-844735834), 2 },
					{ StringTable5.Lookup(-844749129), 3 },
					{ StringTable5.Lookup(-844749156), 4 },
					{ StringTable5.Lookup(-844748962), 5 },
					{ StringTable5.Lookup(-844725564), 6 },
					{ StringTable5.Lookup(-845095562), 7 },
					{ StringTable5.Lookup(-844749124), 8 },
					{ StringTable5.Lookup(-845051783), 9 },
					{ StringTable5.Lookup(-844749150), 10 }
				};
			}
			// Keys absent from the dictionary fall through to Unknown. No key maps to JpegXr.
			if (CharMapTables.CharMapTable01.TryGetValue(extension, out var value))
			{
				switch (value)
				{
				case 0:
					return ImageKind.Bmp;
				case 1:
					return ImageKind.Emf;
				case 2:
				case 3:
					return ImageKind.Jpeg;
				case 4:
					return ImageKind.Png;
				case 5:
					return ImageKind.Wmf;
				case 6:
				case 7:
					return ImageKind.Pict;
				case 8:
					return ImageKind.Gif;
				case 9:
				case 10:
					return ImageKind.Tiff;
				}
			}
		}
		return ImageKind.Unknown;
	}

	/// <summary>
	/// The kind is detected first, so an unrecognised buffer gets the 100×100, 96 DPI placeholder
	/// from the default arm.
	/// </summary>
	public static ImageData2 ReadInfo(byte[] data)
	{
		return ReadInfo(data, DetectFormat(data));
	}

	/// <summary>
	/// Picks the reader by kind, so passing a wrong kind makes a reader parse the bytes under the
	/// wrong layout. Unknown, and any kind without an arm such as JpegXr, return a fixed 100×100
	/// image at 96 DPI.
	/// </summary>
	[Codec]
	public static ImageData2 ReadInfo(byte[] data, ImageKind kind)
	{
		return kind switch
		{
			ImageKind.Wmf => ReadWmfInfo(data), 
			ImageKind.Emf => ReadEmfInfo(data), 
			ImageKind.Pict => ReadBoxInfo(data), 
			ImageKind.Bmp => ReadBmpInfo(data), 
			ImageKind.Png => ReadChunkInfo(data), 
			ImageKind.Jpeg => ReadJpegInfo(data), 
			ImageKind.Gif => ReadGifInfo(data), 
			ImageKind.Tiff => ReadSvgInfo(data), 
			_ => ImageData2.Create(100, 100, 96.0, 96.0), 
		};
	}

	public static bool IsSvg(byte[] data)
	{
		return MetaReader.IsMatch(data);
	}

	/// <summary>
	/// Compares the first four bytes, read as a little-endian 32-bit value, with one constant.
	/// Fewer than four bytes throws EndOfStreamException.
	/// </summary>
	public static bool IsIcon(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		if (binaryReader.ReadUInt32() == 29116745u)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the first two bytes are compared, read as a little-endian 16-bit value.
	/// </summary>
	public static bool IsJpeg(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		uint marker = binaryReader.ReadUInt16();
		if (marker != 55551)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Needs two consecutive 32-bit constants, so eight leading bytes must match. A mismatch in the
	/// first word returns before the second word is read.
	/// </summary>
	public static bool IsPng(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		uint signature1 = binaryReader.ReadUInt32();
		if (signature1 != 1196314761)
		{
			return false;
		}
		uint signature2 = binaryReader.ReadUInt32();
		if (signature2 != 169478669)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// After the two-byte signature it also checks header consistency, so data that merely starts
	/// with the same two bytes is less likely to pass.
	/// </summary>
	public static bool IsBmp(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		uint signature = binaryReader.ReadUInt16();
		if (signature != 19778)
		{
			return false;
		}
		uint fileSize = binaryReader.ReadUInt32();
		binaryReader.ReadUInt32();
		uint dataOffset = binaryReader.ReadUInt32();
		// A zero file size skips this test. Otherwise the pixel-data offset may not lie past the
		// declared file size.
		if (fileSize != 0 && dataOffset > fileSize)
		{
			return false;
		}
		uint headerSize = binaryReader.ReadUInt32();
		// A 12-byte header stores width and height as two 16-bit fields, read here as one 32-bit
		// value. Larger headers use two 32-bit fields. Header sizes below 12 and from 13 to 15 are
		// rejected.
		bool isCoreHeader = headerSize == 12;
		if (!isCoreHeader && headerSize < 16)
		{
			return false;
		}
		if (isCoreHeader)
		{
			binaryReader.ReadUInt32();
		}
		else
		{
			binaryReader.ReadInt32();
			binaryReader.ReadInt32();
		}
		// Planes must be 1, and the bit depth must be 1, 4, 8, 16, 24 or 32, for the buffer to
		// count as a bitmap.
		uint planes = binaryReader.ReadUInt16();
		if (planes != 1)
		{
			return false;
		}
		uint bitCount = binaryReader.ReadUInt16();
		switch (bitCount)
		{
		default:
			return false;
		case 1:
		case 4:
		case 8:
		case 16:
		case 24:
		case 32:
			return true;
		}
	}

	public static bool IsGif(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		// Masks the first little-endian 32-bit word to its low 24 bits, so only the first three
		// bytes decide. At least four bytes must still be readable.
		int signature = binaryReader.ReadInt32() & 0xFFFFFF;
		return signature == 4606279;
	}

	/// <summary>
	/// Skips the first ten bytes and reads a big-endian 16-bit word at offset 10. It accepts 273
	/// outright, or 17 followed by 767 at offset 12. DetectFormat reports a match as Pict.
	/// </summary>
	public static bool IsTiff(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		int version = ByteOrder.Swap(binaryReader.ReadUInt16());
		if (version == 273)
		{
			return true;
		}
		if (version == 17)
		{
			int subVersion = ByteOrder.Swap(binaryReader.ReadUInt16());
			if (subVersion == 767)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reads only the first 16 bits, little-endian, and requires them to equal 40.
	/// </summary>
	public static bool IsDibHeader(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		uint headerSize = binaryReader.ReadUInt16();
		if (headerSize != 40)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Accepts a first word of 0 or 1 and a second word of 9, skips the next 12 bytes, and requires
	/// the 16-bit word at offset 16 to be 0. At least 18 bytes must therefore be readable.
	/// </summary>
	public static bool IsWmf(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		int type = binaryReader.ReadInt16();
		if (type != 0 && type != 1)
		{
			return false;
		}
		int headerSize = binaryReader.ReadInt16();
		if (headerSize != 9)
		{
			return false;
		}
		binaryReader.ReadInt16();
		binaryReader.ReadInt32();
		binaryReader.ReadInt16();
		binaryReader.ReadInt32();
		int parameterCount = binaryReader.ReadInt16();
		if (parameterCount != 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Matches a 32-bit key followed by a zero 16-bit word. WrapInPlaceable writes exactly this
	/// pair at the start of its output.
	/// </summary>
	public static bool IsPlaceableWmf(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		uint key = binaryReader.ReadUInt32();
		if (key != 2596720087u)
		{
			return false;
		}
		int handle = binaryReader.ReadInt16();
		if (handle != 0)
		{
			return false;
		}
		return true;
	}

	public static bool IsWindowsMetafile(byte[] data)
	{
		if (IsWmf(data))
		{
			return true;
		}
		return IsPlaceableWmf(data);
	}

	/// <summary>
	/// Requires the first 32-bit value to be 1 and the 32-bit value at offset 40 to equal a
	/// constant, so at least 44 bytes are read.
	/// </summary>
	public static bool IsEmf(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(input);
		uint recordType = binaryReader.ReadUInt32();
		if (recordType != 1)
		{
			return false;
		}
		binaryReader.BaseStream.Position = 40L;
		uint signature = binaryReader.ReadUInt32();
		if (signature != 1179469088)
		{
			return false;
		}
		return true;
	}

	public static bool IsMetafile(ImageKind kind)
	{
		if (kind != ImageKind.Wmf)
		{
			return kind == ImageKind.Emf;
		}
		return true;
	}

	/// <summary>
	/// Decided by byte signatures alone. A placeable metafile counts because DetectFormat maps it
	/// to Wmf.
	/// </summary>
	public static bool IsMetafile(byte[] data)
	{
		return IsMetafile(DetectFormat(data));
	}

	/// <summary>
	/// Tells a plain EMF apart from one whose first record after the header carries an identified
	/// payload. Input that fails IsEmf gives Unknown.
	/// </summary>
	public static ImageClass ClassifyEmf(byte[] data)
	{
		if (IsEmf(data))
		{
			using MemoryStream input = new MemoryStream(data);
			BinaryReader binaryReader = new BinaryReader(input);
			binaryReader.ReadUInt32();
			// The second 32-bit field is used as the offset of the first record, so the header
			// length comes from the file itself.
			uint headerSize = binaryReader.ReadUInt32();
			binaryReader.BaseStream.Position = headerSize;
			uint recordType = binaryReader.ReadUInt32();
			// Any other first record type makes the file plain Emf.
			if (recordType != 70)
			{
				return ImageClass.Emf;
			}
			// Two 32-bit fields are skipped before the identifier is read.
			binaryReader.ReadInt32();
			binaryReader.ReadInt32();
			int commentId = binaryReader.ReadInt32();
			if (commentId == 726027589)
			{
				int plusRecordType = binaryReader.ReadUInt16();
				if (plusRecordType != 16385)
				{
					return ImageClass.Emf;
				}
				int flags = binaryReader.ReadUInt16();
				// Bit 0 of the flags word chooses between the two EmfPlus classes: set gives
				// EmfPlusDual, clear gives EmfPlusOnly.
				if ((flags & 1) == 1)
				{
					return ImageClass.EmfPlusDual;
				}
				return ImageClass.EmfPlusOnly;
			}
			return ImageClass.Emf;
		}
		return ImageClass.Unknown;
	}

	/// <summary>
	/// Plain WMF is tested before placeable WMF, and then EMF classification runs. Anything else
	/// ends as Unknown through ClassifyEmf.
	/// </summary>
	public static ImageClass DetectKind(byte[] data)
	{
		if (IsWmf(data))
		{
			return ImageClass.Wmf;
		}
		if (IsPlaceableWmf(data))
		{
			return ImageClass.PlaceableWmf;
		}
		return ClassifyEmf(data);
	}

	public static ImageClass DetectKind(Stream stream)
	{
		stream.Position = 0L;
		// Rewinds, then passes the leading 512 bytes returned by StreamCopier.ReadBytes to the
		// byte-array overload.
		return DetectKind(StreamCopier.ReadBytes(stream, 512));
	}

	/// <summary>
	/// Puts a 14-byte file header in front of length bytes of DIB data read from the reader's
	/// current position. The info header is parsed first only to learn the palette size. The
	/// position is then restored, so the copied bytes begin with that header. DataOffset is 54 (14
	/// file-header bytes plus a 40-byte info header) plus the palette bytes, so an 8-byte palette
	/// gives 62.
	/// </summary>
	public static byte[] ReadDibBlock(BinaryReader reader, int length)
	{
		int position = (int)reader.BaseStream.Position;
		BitmapInfoHeader2 infoHeader = new BitmapInfoHeader2();
		infoHeader.Read(reader);
		reader.BaseStream.Position = position;
		byte[] array = new byte[14 + length];
		using MemoryStream output = new MemoryStream(array);
		BinaryWriter writer = new BinaryWriter(output);
		FileHeader4 fileHeader = new FileHeader4();
		fileHeader.FileSize = (uint)(14 + length);
		fileHeader.DataOffset = (uint)(54 + infoHeader.GetPaletteByteCount());
		fileHeader.Write(writer);
		writer.Flush();
		reader.Read(array, 14, length);
		return array;
	}

	/// <summary>
	/// Rebuilds a standalone bitmap from an info header and palette at the current position, plus
	/// pixel data found startPosition bytes further on. The output holds a 14-byte file header, the
	/// 40-byte info header, the palette, then imageRawDataSize pixel bytes, so DataOffset is 14 +
	/// 40 + palette size.
	/// </summary>
	public static byte[] ReadDibBlockWithPalette(BinaryReader reader, int startPosition, int imageRawDataSize)
	{
		int position = (int)reader.BaseStream.Position;
		BitmapInfoHeader2 infoHeader = new BitmapInfoHeader2();
		infoHeader.Read(reader);
		int headerSize = 40 + infoHeader.GetPaletteByteCount();
		byte[] palette = reader.ReadBytes(infoHeader.GetPaletteByteCount());
		// startPosition counts from where the info header began, not from the end of the palette.
		reader.BaseStream.Position = position + startPosition;
		byte[] array = new byte[14 + headerSize + imageRawDataSize];
		using MemoryStream output = new MemoryStream(array);
		BinaryWriter writer = new BinaryWriter(output);
		FileHeader4 fileHeader = new FileHeader4();
		fileHeader.FileSize = (uint)(14 + headerSize + imageRawDataSize);
		fileHeader.DataOffset = (uint)(14 + headerSize);
		fileHeader.Write(writer);
		infoHeader.Write(writer);
		writer.Write(palette);
		writer.Flush();
		reader.Read(array, 14 + headerSize, imageRawDataSize);
		return array;
	}

	/// <summary>
	/// Builds a 1-bit bitmap file. A 14-byte file header, a 40-byte info header and two 4-byte
	/// palette entries make the fixed 62-byte prefix. Any plane count other than 1, or any bit
	/// depth other than 1, throws InvalidOperationException.
	/// </summary>
	public static byte[] BuildIcoImage(int width, int height, int xPixelsPerMeter, int yPixelsPerMeter, int planes, int bitCount, int stride, byte[] imageData)
	{
		if (planes != 1)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-845051846));
		}
		if (bitCount != 1)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-845051688));
		}
		// The file size is the 62-byte prefix plus one aligned row length for each of the height
		// rows.
		int fileSize = 62 + StreamCopier.AlignUp(stride, 4) * height;
		byte[] array = new byte[fileSize];
		using MemoryStream output = new MemoryStream(array);
		BinaryWriter writer = new BinaryWriter(output);
		FileHeader4 fileHeader = new FileHeader4();
		fileHeader.FileSize = (uint)fileSize;
		fileHeader.DataOffset = 62u;
		fileHeader.Write(writer);
		BitmapInfoHeader2 infoHeader = new BitmapInfoHeader2();
		infoHeader.width = width;
		infoHeader.height = height;
		infoHeader.planes = (ushort)planes;
		infoHeader.bitCount = (ushort)bitCount;
		infoHeader.xPixelsPerMeter = xPixelsPerMeter;
		infoHeader.yPixelsPerMeter = yPixelsPerMeter;
		infoHeader.Write(writer);
		// The two palette entries are written as 32-bit values: 0 for index 0 and 0xFFFFFF
		// (16777215) for index 1.
		writer.Write(0);
		writer.Write(16777215);
		writer.Flush();
		int paddedStride = StreamCopier.AlignUp(stride, 4);
		int padding = paddedStride - stride;
		int offset = (int)fileHeader.DataOffset;
		// Row height-1 of imageData is written first and row 0 last, which is the bottom-up order
		// a positive height implies in a BMP. Each row is followed by zero bytes up to the aligned
		// length.
		for (int row = height - 1; row >= 0; row--)
		{
			for (int i = 0; i < stride; i++)
			{
				int index = row * stride + i;
				array[offset] = imageData[index];
				offset++;
			}
			for (int j = 0; j < padding; j++)
			{
				array[offset] = 0;
				offset++;
			}
		}
		return array;
	}

	/// <summary>
	/// Skips the 14-byte file header and reads the info header. A negative height is made positive
	/// with Math.Abs, and the pixels-per-metre fields become DPI through PerMeterToDpi.
	/// </summary>
	public static ImageData2 ReadBmpInfo(byte[] data)
	{
		using MemoryStream memoryStream = new MemoryStream(data);
		memoryStream.Position = 14L;
		BinaryReader reader = new BinaryReader(memoryStream);
		BitmapInfoHeader2 infoHeader = new BitmapInfoHeader2();
		infoHeader.Read(reader);
		return ImageData2.Create(infoHeader.width, Math.Abs(infoHeader.height), PerMeterToDpi(infoHeader.xPixelsPerMeter), PerMeterToDpi(infoHeader.yPixelsPerMeter));
	}

	/// <summary>
	/// Width and height are little-endian 16-bit values at offsets 6 and 8. No resolution is read,
	/// so both DPI values are 0 and ScaleToDefault substitutes 96.
	/// </summary>
	public static ImageData2 ReadGifInfo(byte[] data)
	{
		using MemoryStream memoryStream = new MemoryStream(data);
		memoryStream.Position = 6L;
		BinaryReader binaryReader = new BinaryReader(memoryStream);
		ushort width = binaryReader.ReadUInt16();
		ushort height = binaryReader.ReadUInt16();
		return ImageData2.Create(width, height, 0.0, 0.0);
	}

	/// <summary>
	/// Walks chunks after the 8-byte signature using big-endian reads. Each chunk is a 32-bit
	/// length, a four-character type, length data bytes and a 4-byte trailer. Dimensions come from
	/// one StringTable5 chunk type. The walk stops at the resolution chunk, at a second listed
	/// type, or at the end of the data.
	/// </summary>
	public static ImageData2 ReadChunkInfo(byte[] data)
	{
		using MemoryStream memoryStream = new MemoryStream(data);
		BigEndianReader reader = new BigEndianReader(memoryStream);
		memoryStream.Position = 8L;
		bool done = false;
		int width = 0;
		int height = 0;
		double xdpi = 0.0;
		double ydpi = 0.0;
		while (!done && memoryStream.Position < memoryStream.Length)
		{
			uint length = reader.ReadUInt32();
			string chunkType = new string(reader.ReadChars(4));
			if (chunkType == StringTable5.Lookup(-845077401))
			{
				width = reader.ReadInt32();
				height = reader.ReadInt32();
				// Rewinds the 8 bytes just read, so the common seek below skips from the start of
				// the chunk data.
				memoryStream.Seek(-8L, SeekOrigin.Current);
			}
			else if (chunkType == StringTable5.Lookup(-845051762))
			{
				int xPixelsPerUnit = (int)reader.ReadUInt32();
				int yPixelsPerUnit = (int)reader.ReadUInt32();
				// The two per-unit counts are converted as pixels per metre only when the 16-bit
				// field after them is 1. Otherwise both DPI values stay 0.
				short unit = reader.ReadInt16();
				if (unit == 1)
				{
					xdpi = PerMeterToDpi(xPixelsPerUnit);
					ydpi = PerMeterToDpi(yPixelsPerUnit);
				}
				done = true;
			}
			else if (chunkType == StringTable5.Lookup(-845077396))
			{
				done = true;
			}
			// Skips the data and the 4-byte trailer. For example, a chunk of length 13 moves 17
			// bytes ahead to the next length field.
			memoryStream.Seek(length + 4, SeekOrigin.Current);
		}
		return ImageData2.Create(width, height, xdpi, ydpi);
	}

	/// <summary>
	/// Skips the 2-byte start marker, then reads big-endian marker words until it reaches the frame
	/// marker that carries the size. That is any marker whose upper 12 bits give 65472, except
	/// 65476 and 65484. On the way, the two resolution segments fill resolution, and every other
	/// segment is skipped by its length.
	/// </summary>
	public static ImageData2 ReadJpegInfo(byte[] data)
	{
		using MemoryStream memoryStream = new MemoryStream(data);
		BigEndianReader reader = new BigEndianReader(memoryStream);
		reader.ReadUInt16();
		ushort marker = reader.ReadUInt16();
		PointF resolution = PointF.Empty;
		while ((marker & 0xFFF0) != 65472 || marker == 65476 || marker == 65484)
		{
			if (!TryReadResolutionMarker(marker, reader, ref resolution))
			{
				ushort length = reader.ReadUInt16();
				// The length word counts itself, so after reading it, length - 2 bytes remain in
				// the segment.
				memoryStream.Seek(length - 2, SeekOrigin.Current);
			}
			marker = reader.ReadUInt16();
		}
		// Three bytes are skipped before height and then width, both big-endian.
		memoryStream.Seek(3L, SeekOrigin.Current);
		int height = reader.ReadUInt16();
		int width = reader.ReadUInt16();
		return ImageData2.Create(width, height, resolution.X, resolution.Y);
	}

	/// <summary>
	/// Sends markers 65505 and 65504 to readers that consume the whole segment. Returning false
	/// tells the caller to skip the segment itself.
	/// </summary>
	private static bool TryReadResolutionMarker(ushort markerType, BigEndianReader reader, ref PointF resolution)
	{
		switch (markerType)
		{
		case 65505:
			ReadApp1Resolution(reader, ref resolution);
			return true;
		case 65504:
			ReadApp0Resolution(reader, ref resolution);
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Consumes exactly the segment. The 2-byte length, 7 skipped bytes, 1 unit byte and two 2-byte
	/// densities add up to 14, hence the final seek of length - 14. Unit 1 copies the densities as
	/// DPI. Unit 2 multiplies them by 2.54, so 118 becomes 299.72. Unit 0, or any other value,
	/// leaves resolution unchanged.
	/// </summary>
	private static void ReadApp0Resolution(BigEndianReader reader, ref PointF resolution)
	{
		ushort length = reader.ReadUInt16();
		reader.GetBaseStream().Seek(7L, SeekOrigin.Current);
		short units = (short)reader.GetBaseStream().ReadByte();
		ushort xDensity = reader.ReadUInt16();
		ushort yDensity = reader.ReadUInt16();
		switch (units)
		{
		case 0:
			break;
		case 1:
			resolution = new PointF(xDensity, yDensity);
			break;
		case 2:
			resolution = new PointF((float)((double)xDensity * 2.54), (float)((double)yDensity * 2.54));
			break;
		}
		reader.GetBaseStream().Seek(length - 14, SeekOrigin.Current);
	}

	/// <summary>
	/// Remembers the position of the length word so it can jump to the segment end however much
	/// MetaReader reads. Only a segment whose first six characters start with the StringTable5
	/// prefix is parsed. Resolution is replaced only when both DPI values are positive.
	/// </summary>
	private static void ReadApp1Resolution(BigEndianReader reader, ref PointF resolution)
	{
		long position = reader.GetBaseStream().Position;
		ushort length = reader.ReadUInt16();
		string text = new string(reader.ReadChars(6));
		if (text.StartsWith(StringTable5.Lookup(-845051757)))
		{
			MetaReader metaReader = new MetaReader(reader);
			if (metaReader.GetDpiX() > 0.0 && metaReader.GetDpiY() > 0.0)
			{
				resolution = new PointF((float)metaReader.GetDpiX(), (float)metaReader.GetDpiY());
			}
		}
		reader.GetBaseStream().Position = position + length;
	}

	public static ImageData2 ReadSvgInfo(byte[] data)
	{
		MetaReader metaReader = new MetaReader(data);
		return ImageData2.Create(metaReader.GetWidth(), metaReader.GetHeight(), metaReader.GetDpiX(), metaReader.GetDpiY());
	}

	/// <summary>
	/// Plain metafiles are sized by SizeReader. Placeable ones use the header bounds and header
	/// DPI, and fall back to SizeReader when width and height are both zero or less. Data matching
	/// neither signature throws InvalidOperationException.
	/// </summary>
	public static ImageData2 ReadWmfInfo(byte[] data)
	{
		if (IsWmf(data))
		{
			return ReadWmfSize(data);
		}
		if (IsPlaceableWmf(data))
		{
			using MemoryStream input = new MemoryStream(data);
			BinaryReader reader = new BinaryReader(input);
			MetafileHeader header = new MetafileHeader();
			header.Read(reader);
			RectangleF bounds = header.GetBounds();
			ImageData2 info = ImageData2.Create((int)bounds.Left, (int)bounds.Top, (int)bounds.Right, (int)bounds.Bottom, header.GetDpi(), header.GetDpi());
			// Either positive dimension is enough to accept the header bounds.
			if (info.GetWidth() > 0 || info.GetHeight() > 0)
			{
				return info;
			}
			return ReadWmfSize(data);
		}
		throw new InvalidOperationException(StringTable5.Lookup(-845079541));
	}

	private static ImageData2 ReadWmfSize(byte[] data)
	{
		// SizeReader parses the whole buffer. Its floating-point size is truncated to whole units.
		SizeReader sizeReader = new SizeReader(data);
		SizeF size = sizeReader.GetSize();
		int width = (int)size.Width;
		size = sizeReader.GetSize();
		return ImageData2.Create(width, (int)size.Height, sizeReader.GetDpiX(), sizeReader.GetDpiY());
	}

	/// <summary>
	/// PlaceableHeader parses from offset 0, and the rectangle edges and both DPI values go
	/// straight into ImageData2.
	/// </summary>
	public static ImageData2 ReadEmfInfo(byte[] data)
	{
		using MemoryStream input = new MemoryStream(data);
		BinaryReader reader = new BinaryReader(input);
		PlaceableHeader header = new PlaceableHeader();
		header.Read(reader);
		Rectangle rectangle = header.GetBounds();
		return ImageData2.Create(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom, header.GetDpiX(), header.GetDpiY());
	}

	/// <summary>
	/// Skips the first 16-bit word, then reads top, left, bottom and right as big-endian words. The
	/// pixel size is UnitConverter2.ToPixels of right - left and bottom - top, and the raw edges
	/// are kept as the bounds.
	/// </summary>
	public static ImageData2 ReadBoxInfo(byte[] data)
	{
		using MemoryStream memoryStream = new MemoryStream(data);
		BinaryReader binaryReader = new BinaryReader(memoryStream);
		binaryReader.ReadUInt16();
		int top = ByteOrder.Swap(binaryReader.ReadUInt16());
		int left = ByteOrder.Swap(binaryReader.ReadUInt16());
		int bottom = ByteOrder.Swap(binaryReader.ReadUInt16());
		int right = ByteOrder.Swap(binaryReader.ReadUInt16());
		int width = UnitConverter2.ToPixels(right - left);
		int height = UnitConverter2.ToPixels(bottom - top);
		return ImageData2.CreateFromBounds(left, top, right, bottom, width, height);
	}

	/// <summary>
	/// Puts a 22-byte header of eleven 16-bit words in front of data: two key words, a zero handle,
	/// the four edges from info, X DPI, two zeros and a checksum. Written little-endian, the first
	/// two words form the 32-bit value IsPlaceableWmf looks for, and the zero handle passes its
	/// second check. StripPlaceableHeader removes these same 22 bytes. The Unicode encoding has no
	/// effect here, because only integers and raw bytes are written.
	/// </summary>
	public static byte[] WrapInPlaceable(byte[] data, ImageData2 info)
	{
		using MemoryStream memoryStream = new MemoryStream();
		using BinaryWriter binaryWriter = new BinaryWriter(memoryStream, Encoding.Unicode);
		// The checksum XORs the ten preceding words. Values are XORed as ints, but only the low 16
		// bits are written, and those equal the XOR of the truncated words.
		int checksum = 0;
		binaryWriter.Write((ushort)52695);
		checksum ^= 0xCDD7;
		binaryWriter.Write((ushort)39622);
		checksum ^= 0x9AC6;
		binaryWriter.Write((short)0);
		checksum ^= 0;
		binaryWriter.Write((short)info.GetLeft());
		checksum ^= info.GetLeft();
		binaryWriter.Write((short)info.GetTop());
		checksum ^= info.GetTop();
		binaryWriter.Write((short)info.GetRight());
		checksum ^= info.GetRight();
		binaryWriter.Write((short)info.GetBottom());
		checksum ^= info.GetBottom();
		// DPI is truncated to an integer, so 95.9 is written as 95.
		binaryWriter.Write((short)info.GetDpiX());
		checksum ^= (int)info.GetDpiX();
		binaryWriter.Write((short)0);
		checksum ^= 0;
		binaryWriter.Write((short)0);
		checksum ^= 0;
		binaryWriter.Write((ushort)checksum);
		binaryWriter.Write(data);
		return memoryStream.ToArray();
	}

	/// <summary>
	/// Drops the 22-byte header that WrapInPlaceable writes. Data without the placeable key comes
	/// back as the same array, not a copy.
	/// </summary>
	public static byte[] StripPlaceableHeader(byte[] data)
	{
		if (IsPlaceableWmf(data))
		{
			byte[] array = new byte[data.Length - 22];
			Array.Copy(data, 22, array, 0, array.Length);
			return array;
		}
		return data;
	}

	/// <summary>
	/// Wraps a bitmap file in a metafile. The output is a 9-word header, five setup records, one
	/// record holding the bitmap without its 14-byte file header, then two closing records. All
	/// sizes are counted in 16-bit words.
	/// </summary>
	public static byte[] ConvertToWmf(byte[] data)
	{
		using MemoryStream memoryStream = new MemoryStream(data);
		using (BinaryReader binaryReader = new BinaryReader(memoryStream))
		{
			FileHeader4 fileHeader = new FileHeader4();
			// The file header is read only to move past it. The info header supplies width and
			// height for the records below.
			fileHeader.Read(binaryReader);
			BitmapInfoHeader2 infoHeader = new BitmapInfoHeader2();
			infoHeader.Read(binaryReader);
			memoryStream.Seek(14L, SeekOrigin.Begin);
			byte[] array = new byte[data.Length - 14];
			memoryStream.Read(array, 0, array.Length);
			// Record size in words is 26 bytes of fixed fields (4-byte size, 2-byte function,
			// 4-byte value and eight 2-byte words) plus the DIB, rounded up. For example, a
			// 101-byte DIB gives (101 + 27) / 2 = 64 words, or 128 bytes including one pad byte.
			int recordSize = (array.Length + 26 + 1) / 2;
			using MemoryStream memoryStream2 = new MemoryStream();
			using BinaryWriter binaryWriter = new BinaryWriter(memoryStream2);
			binaryWriter.Write((ushort)1);
			binaryWriter.Write((ushort)9);
			binaryWriter.Write((ushort)768);
			// Total size in words: the 9-word header plus setup records of 4, 5, 5, 3 and 4 words
			// make 30. The bitmap record follows, then the 4-word and 3-word closing records.
			binaryWriter.Write((uint)(30 + recordSize + 4 + 3));
			binaryWriter.Write((ushort)0);
			// The bitmap record is the largest record, so its size is the maximum stored here.
			binaryWriter.Write((uint)recordSize);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write(4u);
			binaryWriter.Write((ushort)259);
			binaryWriter.Write((ushort)8);
			binaryWriter.Write(5u);
			binaryWriter.Write((ushort)523);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write(5u);
			binaryWriter.Write((ushort)524);
			// Height and width plus one are stored as 16-bit words, so only their low 16 bits
			// survive.
			binaryWriter.Write((ushort)(infoHeader.height + 1));
			binaryWriter.Write((ushort)(infoHeader.width + 1));
			binaryWriter.Write(3u);
			binaryWriter.Write((ushort)30);
			binaryWriter.Write(4u);
			binaryWriter.Write((ushort)263);
			binaryWriter.Write((ushort)4);
			binaryWriter.Write((uint)recordSize);
			binaryWriter.Write((ushort)2881);
			binaryWriter.Write(13369376u);
			binaryWriter.Write((ushort)infoHeader.height);
			binaryWriter.Write((ushort)infoHeader.width);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write((ushort)infoHeader.height);
			binaryWriter.Write((ushort)infoHeader.width);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write((ushort)0);
			binaryWriter.Write(array);
			// Pads an odd-length DIB with one byte, so the record fills the whole words that
			// recordSize counted.
			if (StreamCopier.IsOdd(array.Length))
			{
				binaryWriter.Write((byte)0);
			}
			binaryWriter.Write(4u);
			binaryWriter.Write((ushort)295);
			binaryWriter.Write(ushort.MaxValue);
			binaryWriter.Write(3u);
			binaryWriter.Write((ushort)0);
			binaryWriter.Close();
			return memoryStream2.ToArray();
		}
	}

	/// <summary>
	/// Writes a metafile with only the 9-word header, the 4-, 5- and 5-word setup records and a
	/// 3-word end record. That gives 9 + 14 + 3 = 26 words, the size field written below, with 5 as
	/// the largest record.
	/// </summary>
	public static byte[] BuildEmptyImage(int width, int height)
	{
		using MemoryStream memoryStream = new MemoryStream();
		using BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
		binaryWriter.Write((ushort)1);
		binaryWriter.Write((ushort)9);
		binaryWriter.Write((ushort)768);
		binaryWriter.Write(26u);
		binaryWriter.Write((ushort)0);
		binaryWriter.Write(5u);
		binaryWriter.Write((ushort)0);
		binaryWriter.Write(4u);
		binaryWriter.Write((ushort)259);
		binaryWriter.Write((ushort)8);
		binaryWriter.Write(5u);
		binaryWriter.Write((ushort)523);
		binaryWriter.Write((ushort)0);
		binaryWriter.Write((ushort)0);
		binaryWriter.Write(5u);
		binaryWriter.Write((ushort)524);
		binaryWriter.Write((ushort)(height + 1));
		binaryWriter.Write((ushort)(width + 1));
		binaryWriter.Write(3u);
		binaryWriter.Write((ushort)0);
		binaryWriter.Close();
		return memoryStream.ToArray();
	}

	/// <summary>
	/// Fills a missing DPI from the other axis, or uses 96 for both when neither is known, so
	/// RenderScaled never gets a zero DPI. A GIF, for instance, reports 0 and 0 and is rendered as
	/// if at 96 DPI.
	/// </summary>
	public static byte[] ScaleToDefault(byte[] data)
	{
		ImageData2 info = ReadInfo(data);
		SizeF sizeF = new SizeF((float)info.GetDpiX(), (float)info.GetDpiY());
		if (sizeF.Height == 0f && sizeF.Width != 0f)
		{
			sizeF = new SizeF(sizeF.Width, sizeF.Width);
		}
		else if (sizeF.Height != 0f && sizeF.Width == 0f)
		{
			sizeF = new SizeF(sizeF.Height, sizeF.Height);
		}
		else if (sizeF.Height == 0f && sizeF.Width == 0f)
		{
			sizeF = new SizeF(96f, 96f);
		}
		return RenderScaled(data, sizeF);
	}

	/// <summary>
	/// Scales the image to a 300 DPI target relative to its source DPI, halving the target until
	/// the pixel count passes IsTooLarge. It then draws bicubically into a new bitmap and returns
	/// it as PNG bytes. For example, 1000×800 at 96 DPI scales by 3.125 to 3125×2500, about 7.8
	/// million pixels, so 300 is kept.
	/// </summary>
	public static byte[] RenderScaled(byte[] data, SizeF dpi)
	{
		using Image image = Image.FromStream(new MemoryStream(data));
		int targetDpi = 300;
		int width;
		int height;
		while (true)
		{
			float yScale = (float)targetDpi / dpi.Height;
			float xScale = (float)targetDpi / dpi.Width;
			width = (int)((float)image.Size.Width * xScale);
			height = (int)((float)image.Size.Height * yScale);
			if (!IsTooLarge(width, height))
			{
				break;
			}
			// Each pass halves the target, for example 300, then 150, then 75.
			targetDpi /= 2;
		}
		using Bitmap bitmap = new Bitmap(width, height);
		// The bitmap records the DPI finally chosen, not the source DPI.
		bitmap.SetResolution(targetDpi, targetDpi);
		using (Graphics graphics = CreateGraphics(bitmap))
		{
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.DrawImage(image, 0, 0);
		}
		using MemoryStream memoryStream = new MemoryStream();
		bitmap.Save(memoryStream, ImageFormat.Png);
		return StreamCopier.ToArray(memoryStream);
	}

	public static Graphics CreateGraphics(Image image)
	{
		return Graphics.FromImage(image);
	}

	/// <summary>
	/// The limit is 20,971,520 pixels (20 × 1024 × 1024). The product is taken as a long, so large
	/// dimensions cannot overflow int. For example, 6000×4000 = 24,000,000 counts as too large.
	/// </summary>
	public static bool IsTooLarge(int width, int height)
	{
		return (long)width * height > 20971520;
	}

	/// <summary>
	/// Divides by inches per metre (100 / 2.54), so 3780 pixels per metre gives about 96.01 DPI.
	/// </summary>
	internal static double PerMeterToDpi(int pixelsPerMeter)
	{
		return (double)pixelsPerMeter / 39.370078740157481;
	}

	/// <summary>
	/// Inverse of PerMeterToDpi, truncated, so 96 DPI gives 3779.
	/// </summary>
	internal static int DpiToPerMeter(double dpi)
	{
		return (int)(dpi * 39.370078740157479);
	}

	/// <summary>
	/// Uses the same order and mapping as the byte-array overload, but without the IsIcon check, so
	/// it never yields JpegXr. Each check seeks to position 0 first, so earlier checks do not
	/// disturb later ones. Any read failure leaves Unknown.
	/// </summary>
	[Codec]
	public static ImageKind DetectFormat(Stream stream)
	{
		ImageKind result = ImageKind.Unknown;
		if (stream != null && stream.Length != 0)
		{
			try
			{
				if (IsWmf(stream))
				{
					result = ImageKind.Wmf;
				}
				else if (IsPlaceableWmf(stream))
				{
					result = ImageKind.Wmf;
				}
				else if (IsEmf(stream))
				{
					result = ImageKind.Emf;
				}
				else if (IsJpeg(stream))
				{
					result = ImageKind.Jpeg;
				}
				else if (IsPng(stream))
				{
					result = ImageKind.Png;
				}
				else if (IsBmp(stream))
				{
					result = ImageKind.Bmp;
				}
				else if (IsTiff(stream))
				{
					result = ImageKind.Pict;
				}
				else if (IsGif(stream))
				{
					result = ImageKind.Gif;
				}
				else if (IsSvg(stream))
				{
					result = ImageKind.Tiff;
				}
			}
			catch (Exception)
			{
			}
		}
		return result;
	}

	public static byte[] ReadAllBytes(Stream stream)
	{
		// The buffer is sized from Length after rewinding, so the stream must support seeking and
		// Length.
		stream.Position = 0L;
		byte[] array = new byte[stream.Length];
		stream.Read(array, 0, array.Length);
		return array;
	}

	public static ImageData2 ReadInfo(Stream stream)
	{
		// Rewinds before detection. Each per-kind reader then sets its own start position.
		stream.Position = 0L;
		return ReadInfo(stream, DetectFormat(stream));
	}

	/// <summary>
	/// Stream counterpart of the byte-array dispatcher, with the same arms and the same default
	/// placeholder.
	/// </summary>
	[Codec]
	public static ImageData2 ReadInfo(Stream stream, ImageKind kind)
	{
		return kind switch
		{
			ImageKind.Wmf => ReadWmfInfo(stream), 
			ImageKind.Emf => ReadEmfInfo(stream), 
			ImageKind.Pict => ReadBoxInfo(stream), 
			ImageKind.Bmp => ReadBmpInfo(stream), 
			ImageKind.Png => ReadChunkInfo(stream), 
			ImageKind.Jpeg => ReadJpegInfo(stream), 
			ImageKind.Gif => ReadGifInfo(stream), 
			ImageKind.Tiff => ReadSvgInfo(stream), 
			_ => ImageData2.Create(100, 100, 96.0, 96.0), 
		};
	}

	public static bool IsSvg(Stream stream)
	{
		stream.Position = 0L;
		return MetaReader.IsMatch(stream);
	}

	public static bool IsJpeg(Stream stream)
	{
		stream.Position = 0L;
		// The BinaryReader is not disposed here or in the other stream checks, because disposing
		// it would also close the caller's stream.
		BinaryReader binaryReader = new BinaryReader(stream);
		uint marker = binaryReader.ReadUInt16();
		if (marker != 55551)
		{
			return false;
		}
		return true;
	}

	public static bool IsPng(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		uint signature1 = binaryReader.ReadUInt32();
		if (signature1 != 1196314761)
		{
			return false;
		}
		uint signature2 = binaryReader.ReadUInt32();
		if (signature2 != 169478669)
		{
			return false;
		}
		return true;
	}

	public static bool IsBmp(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		uint signature = binaryReader.ReadUInt16();
		if (signature != 19778)
		{
			return false;
		}
		uint fileSize = binaryReader.ReadUInt32();
		binaryReader.ReadUInt32();
		uint dataOffset = binaryReader.ReadUInt32();
		if (fileSize != 0 && dataOffset > fileSize)
		{
			return false;
		}
		uint headerSize = binaryReader.ReadUInt32();
		bool isCoreHeader = headerSize == 12;
		if (!isCoreHeader && headerSize < 16)
		{
			return false;
		}
		if (isCoreHeader)
		{
			binaryReader.ReadUInt32();
		}
		else
		{
			binaryReader.ReadInt32();
			binaryReader.ReadInt32();
		}
		uint planes = binaryReader.ReadUInt16();
		if (planes != 1)
		{
			return false;
		}
		uint bitCount = binaryReader.ReadUInt16();
		switch (bitCount)
		{
		default:
			return false;
		case 1:
		case 4:
		case 8:
		case 16:
		case 24:
		case 32:
			return true;
		}
	}

	public static bool IsGif(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		int signature = binaryReader.ReadInt32() & 0xFFFFFF;
		return signature == 4606279;
	}

	public static bool IsTiff(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		binaryReader.ReadUInt16();
		int version = ByteOrder.Swap(binaryReader.ReadUInt16());
		if (version == 273)
		{
			return true;
		}
		if (version == 17)
		{
			int subVersion = ByteOrder.Swap(binaryReader.ReadUInt16());
			if (subVersion == 767)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsWmf(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		int type = binaryReader.ReadInt16();
		if (type != 0 && type != 1)
		{
			return false;
		}
		int headerSize = binaryReader.ReadInt16();
		if (headerSize != 9)
		{
			return false;
		}
		binaryReader.ReadInt16();
		binaryReader.ReadInt32();
		binaryReader.ReadInt16();
		binaryReader.ReadInt32();
		int parameterCount = binaryReader.ReadInt16();
		if (parameterCount != 0)
		{
			return false;
		}
		return true;
	}

	public static bool IsPlaceableWmf(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		uint key = binaryReader.ReadUInt32();
		if (key != 2596720087u)
		{
			return false;
		}
		int handle = binaryReader.ReadInt16();
		if (handle != 0)
		{
			return false;
		}
		return true;
	}

	public static bool IsEmf(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		uint recordType = binaryReader.ReadUInt32();
		if (recordType != 1)
		{
			return false;
		}
		binaryReader.BaseStream.Position = 40L;
		uint signature = binaryReader.ReadUInt32();
		if (signature != 1179469088)
		{
			return false;
		}
		return true;
	}

	public static bool IsMetafile(Stream stream)
	{
		return IsMetafile(DetectFormat(stream));
	}

	public static ImageData2 ReadBmpInfo(Stream stream)
	{
		stream.Position = 0L;
		// Setting Position to 0 and then to 14 lands at the info header either way.
		stream.Position = 14L;
		BinaryReader reader = new BinaryReader(stream);
		BitmapInfoHeader2 infoHeader = new BitmapInfoHeader2();
		infoHeader.Read(reader);
		return ImageData2.Create(infoHeader.width, Math.Abs(infoHeader.height), PerMeterToDpi(infoHeader.xPixelsPerMeter), PerMeterToDpi(infoHeader.yPixelsPerMeter));
	}

	public static ImageData2 ReadGifInfo(Stream stream)
	{
		// Seeks straight to offset 6 instead of relying on the caller's position.
		stream.Position = 6L;
		BinaryReader binaryReader = new BinaryReader(stream);
		ushort width = binaryReader.ReadUInt16();
		ushort height = binaryReader.ReadUInt16();
		return ImageData2.Create(width, height, 0.0, 0.0);
	}

	public static ImageData2 ReadChunkInfo(Stream stream)
	{
		// Same chunk walk as the byte-array form. The stream must support seeking, because the
		// size chunk is rewound and chunks are skipped with Seek.
		BigEndianReader reader = new BigEndianReader(stream);
		stream.Position = 8L;
		bool done = false;
		int width = 0;
		int height = 0;
		double xdpi = 0.0;
		double ydpi = 0.0;
		while (!done && stream.Position < stream.Length)
		{
			uint length = reader.ReadUInt32();
			string chunkType = new string(reader.ReadChars(4));
			if (chunkType == StringTable5.Lookup(-845077401))
			{
				width = reader.ReadInt32();
				height = reader.ReadInt32();
				stream.Seek(-8L, SeekOrigin.Current);
			}
			else if (chunkType == StringTable5.Lookup(-845051762))
			{
				int xPixelsPerUnit = (int)reader.ReadUInt32();
				int yPixelsPerUnit = (int)reader.ReadUInt32();
				short unit = reader.ReadInt16();
				if (unit == 1)
				{
					xdpi = PerMeterToDpi(xPixelsPerUnit);
					ydpi = PerMeterToDpi(yPixelsPerUnit);
				}
				done = true;
			}
			else if (chunkType == StringTable5.Lookup(-845077396))
			{
				done = true;
			}
			stream.Seek(length + 4, SeekOrigin.Current);
		}
		return ImageData2.Create(width, height, xdpi, ydpi);
	}

	public static ImageData2 ReadJpegInfo(Stream stream)
	{
		// Rewinds so the first two bytes skipped are the start marker. The marker loop then
		// matches the byte-array form.
		stream.Position = 0L;
		BigEndianReader reader = new BigEndianReader(stream);
		reader.ReadUInt16();
		ushort marker = reader.ReadUInt16();
		PointF resolution = PointF.Empty;
		while ((marker & 0xFFF0) != 65472 || marker == 65476 || marker == 65484)
		{
			if (!TryReadResolutionMarker(marker, reader, ref resolution))
			{
				ushort length = reader.ReadUInt16();
				stream.Seek(length - 2, SeekOrigin.Current);
			}
			marker = reader.ReadUInt16();
		}
		stream.Seek(3L, SeekOrigin.Current);
		int height = reader.ReadUInt16();
		int width = reader.ReadUInt16();
		return ImageData2.Create(width, height, resolution.X, resolution.Y);
	}

	public static ImageData2 ReadSvgInfo(Stream stream)
	{
		stream.Position = 0L;
		// Wraps the stream in a BigEndianReader for MetaReader, whereas the byte-array form hands
		// MetaReader the buffer directly.
		MetaReader metaReader = new MetaReader(new BigEndianReader(stream));
		return ImageData2.Create(metaReader.GetWidth(), metaReader.GetHeight(), metaReader.GetDpiX(), metaReader.GetDpiY());
	}

	public static ImageData2 ReadWmfInfo(Stream stream)
	{
		// Each signature check rewinds the stream, and the placeable branch rewinds again before
		// reading the header.
		if (IsWmf(stream))
		{
			return ReadWmfSize(stream);
		}
		if (IsPlaceableWmf(stream))
		{
			stream.Position = 0L;
			BinaryReader reader = new BinaryReader(stream);
			MetafileHeader header = new MetafileHeader();
			header.Read(reader);
			RectangleF bounds = header.GetBounds();
			ImageData2 info = ImageData2.Create((int)bounds.Left, (int)bounds.Top, (int)bounds.Right, (int)bounds.Bottom, header.GetDpi(), header.GetDpi());
			if (info.GetWidth() > 0 || info.GetHeight() > 0)
			{
				return info;
			}
			return ReadWmfSize(stream);
		}
		throw new InvalidOperationException(StringTable5.Lookup(-845079541));
	}

	private static ImageData2 ReadWmfSize(Stream stream)
	{
		// Rewinds so SizeReader starts at the first byte.
		stream.Position = 0L;
		SizeReader sizeReader = new SizeReader(stream);
		SizeF size = sizeReader.GetSize();
		int width = (int)size.Width;
		size = sizeReader.GetSize();
		return ImageData2.Create(width, (int)size.Height, sizeReader.GetDpiX(), sizeReader.GetDpiY());
	}

	public static ImageData2 ReadEmfInfo(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader reader = new BinaryReader(stream);
		PlaceableHeader header = new PlaceableHeader();
		header.Read(reader);
		Rectangle rectangle = header.GetBounds();
		return ImageData2.Create(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom, header.GetDpiX(), header.GetDpiY());
	}

	public static ImageData2 ReadBoxInfo(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader binaryReader = new BinaryReader(stream);
		binaryReader.ReadUInt16();
		int top = ByteOrder.Swap(binaryReader.ReadUInt16());
		int left = ByteOrder.Swap(binaryReader.ReadUInt16());
		int bottom = ByteOrder.Swap(binaryReader.ReadUInt16());
		int right = ByteOrder.Swap(binaryReader.ReadUInt16());
		int width = UnitConverter2.ToPixels(right - left);
		int height = UnitConverter2.ToPixels(bottom - top);
		return ImageData2.CreateFromBounds(left, top, right, bottom, width, height);
	}

	public static Stream ScaleToDefault(Stream stream)
	{
		ImageData2 info = ReadInfo(stream);
		SizeF sizeF = new SizeF((float)info.GetDpiX(), (float)info.GetDpiY());
		if (sizeF.Height == 0f && sizeF.Width != 0f)
		{
			sizeF = new SizeF(sizeF.Width, sizeF.Width);
		}
		else if (sizeF.Height != 0f && sizeF.Width == 0f)
		{
			sizeF = new SizeF(sizeF.Height, sizeF.Height);
		}
		else if (sizeF.Height == 0f && sizeF.Width == 0f)
		{
			sizeF = new SizeF(96f, 96f);
		}
		// Detection and reading leave the stream elsewhere, so it is rewound before the image is
		// decoded again.
		stream.Position = 0L;
		return RenderScaled(stream, sizeF);
	}

	/// <summary>
	/// Unlike the byte-array form, the PNG goes into a new TempFileStream that is returned without
	/// being disposed, so the caller owns it and must dispose it.
	/// </summary>
	public static Stream RenderScaled(Stream stream, SizeF dpi)
	{
		using Image image = Image.FromStream(stream);
		int targetDpi = 300;
		int width;
		int height;
		while (true)
		{
			float yScale = (float)targetDpi / dpi.Height;
			float xScale = (float)targetDpi / dpi.Width;
			width = (int)((float)image.Size.Width * xScale);
			height = (int)((float)image.Size.Height * yScale);
			if (!IsTooLarge(width, height))
			{
				break;
			}
			targetDpi /= 2;
		}
		using Bitmap bitmap = new Bitmap(width, height);
		bitmap.SetResolution(targetDpi, targetDpi);
		using (Graphics graphics = CreateGraphics(bitmap))
		{
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.DrawImage(image, 0, 0);
		}
		TempFileStream output = new TempFileStream();
		bitmap.Save(output, ImageFormat.Png);
		return output;
	}
}
