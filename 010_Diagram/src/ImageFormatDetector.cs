using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

/// <summary>
/// Provides methods to process different format images.
/// </summary>
/// 
/// <internal>
/// This class is central to meta-file or bitmap detection and parsing.
/// </internal>
internal sealed class ImageFormatDetector {
	/// <summary>
	/// Initializes a new instance of the <see cref="ImageFormatDetector"/> class.
	/// It is private to prevent creation of instances of this static class.
	/// </summary>
	///
	private ImageFormatDetector() {
	}

	private const double InchesPerMeter = 39.37007874015748;

	private static readonly byte[] PngSignature = new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
	/// <summary>
	/// Gets the image format of an image file from its raw data.
	/// </summary>
	/// <param name="result">An array of bytes that contains binary image data.</param>
	/// <returns>The image format of the image data.</returns>
	///
	[MarkerAttribute2]
	public static ImageFormat2 DetectFormat(byte[] result) {
		if (result == null || result.Length == 0) {
			return ImageFormat2.Unknown;
		}
		try {
			if (IsWmfStandard(result))
				return ImageFormat2.Wmf;
			if (IsWmfPlaceable(result))
				return ImageFormat2.Wmf;
			if (IsEmf(result))
				return ImageFormat2.Emf;
			if (IsJpeg(result))
				return ImageFormat2.Jpeg;
			if (IsPng(result))
				return ImageFormat2.Png;
			if (IsBmp(result))
				return ImageFormat2.Bmp;
			if (IsPict(result))
				return ImageFormat2.Pict;
			if (IsGif(result))
				return ImageFormat2.Gif;
			if (IsTiff(result))
				return ImageFormat2.Tiff;
		} catch (Exception) {
		}

		return ImageFormat2.Unknown;
	}
	/// <summary>
	/// Gets the image format of an image file from <paramref name="stream"/>.
	/// </summary>
	/// <param name="stream">The raw data of an image.</param>
	/// <returns>The image format of the image data.</returns>
	///
	public static ImageFormat2 DetectFormatFromStream(Stream stream) {
		stream.Position = 0;
		byte[] headerBytes = new byte[64];
		stream.Read(headerBytes, 0, headerBytes.Length);
		stream.Position = 0;

		return DetectFormat(headerBytes);
	}
	/// <summary>
	/// Gets the file extension of the image format.
	/// </summary>
	/// <param name="format">The image format.</param>
	/// <returns>The file extension string of the image.</returns>
	///
	public static string GetMimeType(ImageFormat2 format) {
		switch (format) {
			case ImageFormat2.Bmp:
				return StringTable.GetString2(-231459786);
			case ImageFormat2.Emf:
				return StringTable.GetString2(-231386470);
			case ImageFormat2.Jpeg:
				return StringTable.GetString2(-231459602);
			case ImageFormat2.Png:
				return StringTable.GetString2(-231414093);
			case ImageFormat2.Wmf:
				return StringTable.GetString2(-231388259);
			case ImageFormat2.Pict:
				return StringTable.GetString2(-231305548);
			case ImageFormat2.Gif:
				return StringTable.GetString2(-231388277);
			case ImageFormat2.Tiff:
				return StringTable.GetString2(-231442488);
			default:
				return string.Empty;
		}
	}
	/// <summary>
	/// Gets the image format from the file extension of image.
	/// </summary>
	/// <param name="extension">The file extension string of the image.</param>
	/// <returns>The image format.</returns>
	///
	public static ImageFormat2 ParseFormat(string extension) {
		string ext;
		ext = extension.ToLower();

		if (ext == StringTable.GetString2(-231459786))
			return ImageFormat2.Bmp;
		if (ext == StringTable.GetString2(-231386470))
			return ImageFormat2.Emf;
		if (ext == StringTable.GetString2(-231305585) || ext == StringTable.GetString2(-231459602))
			return ImageFormat2.Jpeg;
		if (ext == StringTable.GetString2(-231414093))
			return ImageFormat2.Png;
		if (ext == StringTable.GetString2(-231388259))
			return ImageFormat2.Wmf;
		if (ext == StringTable.GetString2(-231305548) || ext == StringTable.GetString2(-231305599))
			return ImageFormat2.Pict;
		if (ext == StringTable.GetString2(-231388277))
			return ImageFormat2.Gif;
		if (ext == StringTable.GetString2(-231305573) || ext == StringTable.GetString2(-231442488))
			return ImageFormat2.Tiff;
		return ImageFormat2.Unknown;
	}
	/// <summary>
	/// Gets the image format from <paramref name="format"/>.
	/// </summary>
	/// <param name="format"><see cref="ImageFormat"/> format of the image.</param>
	/// <returns>The image format of the image.</returns>
	///
	public static ImageFormat2 FromImageFormat(ImageFormat format) {
		if (format.Equals(ImageFormat.Jpeg))
			return ImageFormat2.Jpeg;
		else if (format.Equals(ImageFormat.Png))
			return ImageFormat2.Png;
		else if (format.Equals(ImageFormat.Emf))
			return ImageFormat2.Emf;
		else if (format.Equals(ImageFormat.Wmf))
			return ImageFormat2.Wmf;
		else if (format.Equals(ImageFormat.Bmp))
			return ImageFormat2.Bmp;
		else if (format.Equals(ImageFormat.Gif))
			return ImageFormat2.Gif;
		else if (format.Equals(ImageFormat.Tiff))
			return ImageFormat2.Tiff;
		else
			return ImageFormat2.Unknown;
	}
	/// <summary>
	/// Gets the <see cref="ImageFormat"/> matching the
	/// specified <paramref name="format"/>.
	/// </summary>
	/// <param name="format">An <see cref="ImageFormat2"/>
	/// enumeration specifying the format of the image.</param>
	/// <returns>The matching <see cref="ImageFormat"/>.</returns>
	///
	public static ImageFormat ToImageFormat(ImageFormat2 format) {
		switch (format) {
			case ImageFormat2.Wmf:
				return ImageFormat.Wmf;
			case ImageFormat2.Emf:
				return ImageFormat.Emf;
			case ImageFormat2.Bmp:
				return ImageFormat.Bmp;
			case ImageFormat2.Png:
				return ImageFormat.Png;
			case ImageFormat2.Jpeg:
				return ImageFormat.Jpeg;
			case ImageFormat2.Gif:
				return ImageFormat.Gif;
			case ImageFormat2.Tiff:
				return ImageFormat.Tiff;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231349792));
		}
	}
	/// <summary>
	/// Gets the size of the image in pixels.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>The size of the image in pixels.</returns>
	///
	public static ShapeBounds GetImageInfo(byte[] rawData) {
		return ReadImageInfo(rawData, DetectFormat(rawData));
	}
	/// <summary>
	/// Gets the size of the image in pixels.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <param name="imageType">Image type.</param>
	/// <returns>The size of the image in pixels.</returns>
	///
	[MarkerAttribute2]
	public static ShapeBounds ReadImageInfo(byte[] rawData, ImageFormat2 imageType) {
		switch (imageType) {
			case ImageFormat2.Wmf:
				return ReadWmfInfo(rawData);
			case ImageFormat2.Emf:
				return ReadEmfInfo(rawData);
			case ImageFormat2.Pict:
				return ReadPictInfo(rawData);
			case ImageFormat2.Bmp:
				return ReadWmfMetaInfo(rawData);
			case ImageFormat2.Png:
				return ReadPngInfo(rawData);
			case ImageFormat2.Jpeg:
				return ReadJpegInfo(rawData);
			case ImageFormat2.Gif:
				return ReadGifInfo(rawData);
			case ImageFormat2.Tiff:
				return ReadTiffInfo(rawData);
			default:
				return ShapeBounds.CreateWithScale(100, 100, GetScreenDpi(), GetScreenDpi());
		}
	}
	/// <summary>
	/// Returns <B>true</B> if this image is of TIFF format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if this image is of TIFF format;
	/// otherwise, false.</returns>
	///
	public static bool IsTiff(byte[] rawData) {
		return TiffHeaderReader.IsTiffHeader(rawData);
	}
	/// <summary>
	/// Returns <B>true</B> if this image is of Jpeg format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if this image is of Jpeg format;
	/// otherwise, false.</returns>
	///
	public static bool IsJpeg(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			uint marker = dataReader.ReadUInt16();
			if (marker != 0xD8FF) {
				return false;
			}

		} finally {
			stream.Dispose();
		}

		return true;
	}
	/// <summary>
	/// Returns <B>true</B> if this image is of PNG format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if this image is of PNG format;
	/// otherwise, false.</returns>
	///
	public static bool IsPng(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			// PNG image is always started with a header
			// x89 50 4E 47 0D 0A 1A 0A.
			uint signature = dataReader.ReadUInt32();
			if (signature != 0x474E5089) {
				return false;
			}
			uint signature2 = dataReader.ReadUInt32();
			if (signature2 != 0x0A1A0A0D) {
				return false;
			}

		} finally {
			stream.Dispose();
		}

		return true;
	}
	/// <summary>
	/// Returns <B>true</B> if this image is of BMP format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if this image is of BMP format;
	/// otherwise, false.</returns>
	///
	public static bool IsBmp(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			uint bitmapFileSize = dataReader.ReadUInt16();

			if (bitmapFileSize != 0x4D42) //"BM"
				return false;

			bitmapFileSize = dataReader.ReadUInt32();
			uint reserved = dataReader.ReadUInt32();
			uint bitmapHeaderSize = dataReader.ReadUInt32();

			if (bitmapFileSize != 0 && bitmapHeaderSize > bitmapFileSize)
				return false;

			uint bitmapInfoHeaderSize = dataReader.ReadUInt32();
			bool coreSignature = (bitmapInfoHeaderSize == 12);

			if (!coreSignature && bitmapInfoHeaderSize < 16)
				return false;

			if (coreSignature)
				dataReader.ReadUInt32();//width, height
			else {
				dataReader.ReadInt32();//width
				dataReader.ReadInt32();//height
			}

			uint planes = dataReader.ReadUInt16();
			if (planes != 1)
				return false;

			uint bitsPerPixel = dataReader.ReadUInt16();
			switch (bitsPerPixel) {
				case 1:
				case 4:
				case 8:
				case 16:
				case 24:
				case 32:
					//valid one
					break;
				default:
					return false;
			}

		} finally {
			stream.Dispose();
		}


		return true;
	}
	/// <summary>
	/// Returns <B>true</B> if this image is of GIF format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if this image is of GIF format;
	/// otherwise, false.</returns>
	///
	public static bool IsGif(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			//first 3 bytes as 'GIF'
			int signature = dataReader.ReadInt32() & 0xFFFFFF;
			return (signature == 0x464947);

		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Returns <B>true</B> if the image data is of Macintosh Pict image format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if the image data is of
	/// Macintosh Pict image format; otherwise, <B>false</B>.</returns>
	///
	public static bool IsPict(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			//skip the first 10 bytes
			dataReader.ReadUInt16();//size
			dataReader.ReadUInt16();//top
			dataReader.ReadUInt16();//left
			dataReader.ReadUInt16();//bottom
			dataReader.ReadUInt16();//right
			int sync = BitUtilities.SwapUInt16(dataReader.ReadUInt16());
			if (sync == 0x1101)
				return true; //v 1.0  
			else if (sync == 0x0011 && BitUtilities.SwapUInt16(dataReader.ReadUInt16()) == 0x02FF)
				return true; //v 2.0 

		} finally {
			stream.Dispose();
		}

		return false;
	}
	/// <summary>
	/// Returns <B>true</B> if the image data starts with the size of a 40-byte bitmap info header.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if the first word equals 40; otherwise, <B>false</B>.</returns>
	///
	public static bool IsIcon(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			uint headerSize = dataReader.ReadUInt16();
			if (headerSize != 40) {
				return false;
			}

		} finally {
			stream.Dispose();
		}

		return true;
	}
	/// <summary>
	/// Returns <B>true</B> if the image data is a standard Windows metafile.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if the image data is a standard Windows metafile;
	/// otherwise, <B>false</B>.</returns>
	///
	public static bool IsWmfStandard(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			int sync = dataReader.ReadInt16();


			if (sync != 0 && sync != 1)
				return false;

			int magic = dataReader.ReadInt16();
			if (magic != 9)
				return false;

			dataReader.ReadInt16();
			dataReader.ReadInt32();
			dataReader.ReadInt16();
			dataReader.ReadInt32();

			int checksum = dataReader.ReadInt16();

			if (checksum != 0)
				return false;



		} finally {
			stream.Dispose();
		}

		return true;
	}
	/// <summary>
	/// Returns <B>true</B> if image data is in 'Aldus Placeable Metafile' format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if image data is in 'Aldus Placeable Metafile' format.</returns>
	///
	public static bool IsWmfPlaceable(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			uint signature = dataReader.ReadUInt32();
			if (signature != 0x9AC6CDD7) {
				return false;
			}

			int sync = dataReader.ReadInt16();
			if (sync != 0x0000) {
				return false;
			}


			return true;
		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Returns <B>true</B> if image data in either Windows Metafile or Placeable Windows Metafile format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B>
	/// if image data in either Windows Metafile or Placeable Windows Metafile format.</returns>
	///
	public static bool IsAnyWmf(byte[] rawData) {
		return IsWmfStandard(rawData) || IsWmfPlaceable(rawData);
	}
	/// <summary>
	/// Returns <B>true</B> if image data is in 'Enhanced Metafile' format.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>Returns <B>true</B> if image data is in 'Enhanced Metafile' format.</returns>
	///
	public static bool IsEmf(byte[] rawData) {
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			uint iType = dataReader.ReadUInt32(); // Record type 
			if (iType != 0x00000001) {
				return false;
			}

			dataReader.BaseStream.Position = 0x28; // 0x28 - Signature ID (4 bytes) 
			uint emfSignature = dataReader.ReadUInt32();
			if (emfSignature != 0x464D4520L) {
				return false;
			}
		} finally {
			stream.Dispose();
		}

		return true;
	}
	/// <summary>
	/// Converts absolute offset for a bitmap to relative offset.
	/// </summary>
	/// <param name="data">Bitmap data to convert.</param>
	/// <param name="offBits">Absolute offset.</param>
	/// <returns>new bitmap data.</returns>
	public static byte[] AdjustBmpHeight(byte[] data, int offBits) {
		const int hdOffBits = 54; // V3 or V4
		byte b1, b2;
		b1 = data[offBits + hdOffBits - 3];//  offBits
		b2 = data[offBits + hdOffBits];// +1
		if ((b1 != 0 && b2 != 0) || (b1 == 0 && b2 == 0)) {
			offBits += 256;
			return AdjustBmpHeight(data, offBits);
		} else if (b1 == 0 && b2 != 0) { // if b1==0
			data[0x0B] = (byte)(offBits >> 8);
			return data;
		} else
			return data;
	}
	/// <summary>
	/// checks image can represent vectored data.
	/// </summary>
	/// <param name="format">The image format.</param>
	///
	public static bool IsMetafile(ImageFormat2 format) {
		return format == ImageFormat2.Wmf || format == ImageFormat2.Emf;
	}
	/// <summary>
	/// checks image can represent vectored data.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	///
	public static bool IsMetafileData(byte[] rawData) {
		return IsMetafile(DetectFormat(rawData));
	}
	/// <summary>
	/// gets type of enhanced metafile.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	///
	public static EmfKind GetEmfKind(byte[] rawData) {
		EmfKind hmfType;
		if (IsEmf(rawData)) {
			MemoryStream stream = new MemoryStream(rawData);

			try {
				BinaryReader dataReader = new BinaryReader(stream);
				dataReader.ReadUInt32(); // Record type 
				uint offsetToMfs = dataReader.ReadUInt32();
				dataReader.BaseStream.Position = offsetToMfs;
				uint mtType = dataReader.ReadUInt32();
				if (mtType != 70) { // EMR_COMMENT
					hmfType = EmfKind.Emf;
					return hmfType;
				}

				dataReader.ReadInt32();
				dataReader.ReadInt32();
				int sync = dataReader.ReadInt32();
				if (sync == 0x2B464D45) { // "EMF+"
					int version = dataReader.ReadUInt16();
					if (version != 0x4001) {
						hmfType = EmfKind.Emf;
						return hmfType;
					}
					int device = dataReader.ReadUInt16();
					if ((device & 0x0001) == 0x0001) {
						hmfType = EmfKind.VectorEmfPlus;
						return hmfType;
					} else {
						hmfType = EmfKind.VectorEmf;
						return hmfType;
					}
				}

				hmfType = EmfKind.Emf;
			} finally {
				stream.Dispose();

			}
		} else
			return EmfKind.Unknown;

		return hmfType;
	}
	/// <summary>
	/// gets type of windows metafile considering format and real image type.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>The type of windows metafile.</returns>
	public static EmfKind GetMetafileKind(byte[] rawData) {
		if (IsWmfStandard(rawData)) {
			return EmfKind.Wmf;
		}
		if (IsWmfPlaceable(rawData)) {
			return EmfKind.AldusPlaceable;
		}

		return GetEmfKind(rawData);
	}
	/// <summary>
	/// gets type of windows metafile considering format and real image type.
	/// </summary>
	/// <param name="stream">The stream.</param>
	/// <returns>The type of windows metafile.</returns>
	public static EmfKind GetMetafileKindFromStream(Stream stream) {
		stream.Position = 0;
		byte[] data = DataConversionHelper.PeekBytes(stream, 512);

		return GetMetafileKind(data);
	}
	/// <summary>
	/// gets the variant of enhanced metafile.
	/// </summary>
	/// <param name="rawData">The raw image data.</param>
	/// <returns>The variant of enhanced metafile.</returns>
	public static EmfVariant GetEmfVariant(byte[] rawData) {
		if (!IsEmf(rawData)) {
			return EmfVariant.Unknown;
		}

		EmfVariant variant = EmfVariant.Emf;
		MemoryStream stream = new MemoryStream(rawData);
		try {
			BinaryReader dataReader = new BinaryReader(stream);
			dataReader.ReadUInt32(); // Record type 
			uint headerSize = dataReader.ReadUInt32();
			dataReader.BaseStream.Position = headerSize;
			if (dataReader.ReadUInt32() == 70) { // EMR_COMMENT
				dataReader.ReadInt32();
				dataReader.ReadInt32();
				if (dataReader.ReadInt32() == 0x2B464D45 && dataReader.ReadUInt16() == 0x4001) { // "EMF+" header
					int flags = dataReader.ReadUInt16();
					variant = (flags & 0x0001) == 0x0001 ? EmfVariant.VectorEmfPlus : EmfVariant.VectorEmf;
				}
			}
		} finally {
			stream.Dispose();
		}

		return variant;
	}
	/// <summary>
	/// Prepends a bitmap file header to device independent bitmap data read from <paramref name="reader"/>.
	/// </summary>
	/// <param name="reader">The reader positioned at the bitmap info header.</param>
	/// <param name="length">The number of bytes to copy.</param>
	/// <returns>The bitmap file data.</returns>
	public static byte[] WrapWithPlaceableHeader(BinaryReader reader, int length) {
		int startPosition = (int)reader.BaseStream.Position;
		BitmapInfoHeader infoHeader = new BitmapInfoHeader();
		infoHeader.ReadFrom(reader);
		reader.BaseStream.Position = startPosition;

		byte[] result = new byte[14 + length];
		MemoryStream stream = new MemoryStream(result);
		try {
			BinaryWriter writer = new BinaryWriter(stream);
			BitmapFileHeader fileHeader = new BitmapFileHeader();
			fileHeader.fileSize = (uint)(14 + length);
			fileHeader.pixelOffset = (uint)(54 + infoHeader.GetPaletteSize());
			fileHeader.Write(writer);
			writer.Flush();
			reader.Read(result, 14, length);
			return result;
		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Resets the high bytes of the pixel offset of a bitmap whose header is inconsistent.
	/// </summary>
	/// <param name="data">The bitmap data.</param>
	/// <returns>A corrected copy of the bitmap data.</returns>
	public static byte[] ResetBmpPadding(byte[] data) {
		byte[] result = new byte[data.Length];
		Array.Copy(data, 0, result, 0, result.Length);
		MemoryStream stream = new MemoryStream(data);
		try {
			BinaryReader reader = new BinaryReader(stream);
			uint signature = reader.ReadUInt16();
			if (signature != 0x4D42) { //"BM"
				return result;
			}

			uint fileSize = reader.ReadUInt32();
			reader.ReadUInt32();
			uint offBits = reader.ReadUInt32();
			if (fileSize != 0) {
				if (offBits > fileSize || (data[10] == 54 && data[12] != 0)) {
					result[11] = 0;
					result[12] = 0;
					return result;
				}
			}
		} finally {
			stream.Dispose();
		}

		return result;
	}
	/// <summary>
	/// Prepends a bitmap file header to device independent bitmap data.
	/// </summary>
	/// <param name="data">The device independent bitmap data.</param>
	/// <returns>The bitmap file data.</returns>
	public static byte[] ReadWmfWithHeader(byte[] data) {
		MemoryStream stream = new MemoryStream(data);
		try {
			BinaryReader reader = new BinaryReader(stream);
			return WrapWithPlaceableHeader(reader, data.Length);
		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Builds bitmap file data from a bitmap info header and pixel data that follows it at some distance.
	/// </summary>
	/// <param name="reader">The reader positioned at the bitmap info header.</param>
	/// <param name="headerLength">The distance from the info header to the pixel data.</param>
	/// <param name="dataLength">The length of the pixel data.</param>
	/// <returns>The bitmap file data.</returns>
	public static byte[] BuildWmfWithData(BinaryReader reader, int headerLength, int dataLength) {
		int startPosition = (int)reader.BaseStream.Position;
		BitmapInfoHeader infoHeader = new BitmapInfoHeader();
		infoHeader.ReadFrom(reader);
		int headerSize = 40 + infoHeader.GetPaletteSize();
		byte[] palette = reader.ReadBytes(infoHeader.GetPaletteSize());
		reader.BaseStream.Position = startPosition + headerLength;

		byte[] result = new byte[14 + headerSize + dataLength];
		MemoryStream stream = new MemoryStream(result);
		try {
			BinaryWriter writer = new BinaryWriter(stream);
			BitmapFileHeader fileHeader = new BitmapFileHeader();
			fileHeader.fileSize = (uint)(14 + headerSize + dataLength);
			fileHeader.pixelOffset = (uint)(14 + headerSize);
			fileHeader.Write(writer);
			infoHeader.WriteTo(writer);
			writer.Write(palette);
			writer.Flush();
			reader.Read(result, 14 + headerSize, dataLength);
			return result;
		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Builds bitmap file data from a bitmap info header and pixel data found at given positions.
	/// </summary>
	/// <param name="reader">The source reader.</param>
	/// <param name="headerPosition">The position of the bitmap info header.</param>
	/// <param name="headerLength">The length of the bitmap info header.</param>
	/// <param name="dataPosition">The position of the pixel data.</param>
	/// <param name="dataLength">The length of the pixel data.</param>
	/// <returns>The bitmap file data.</returns>
	public static byte[] ExtractWmfRegion(BinaryReader reader, long headerPosition, long headerLength, long dataPosition, long dataLength) {
		reader.BaseStream.Position = headerPosition;
		BitmapInfoHeader infoHeader = new BitmapInfoHeader();
		infoHeader.ReadFrom(reader);
		int headerSize = 40 + infoHeader.GetPaletteSize();
		byte[] palette = reader.ReadBytes(infoHeader.GetPaletteSize());
		reader.BaseStream.Position = dataPosition;

		byte[] result = new byte[14 + headerSize + dataLength];
		MemoryStream stream = new MemoryStream(result);
		try {
			BinaryWriter writer = new BinaryWriter(stream);
			BitmapFileHeader fileHeader = new BitmapFileHeader();
			fileHeader.fileSize = (uint)(14 + headerSize + dataLength);
			fileHeader.pixelOffset = (uint)(14 + headerSize);
			fileHeader.Write(writer);
			infoHeader.WriteTo(writer);
			writer.Write(palette);
			writer.Flush();
			reader.Read(result, 14 + headerSize, (int)dataLength);
			return result;
		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Loads a bitmap from device independent bitmap data read from <paramref name="reader"/>.
	/// </summary>
	/// <param name="reader">The reader positioned at the bitmap info header.</param>
	/// <param name="length">The number of bytes to read.</param>
	/// <returns>The loaded bitmap.</returns>
	public static Bitmap LoadBitmapFromReader(BinaryReader reader, int length) {
		MemoryStream stream = new MemoryStream(WrapWithPlaceableHeader(reader, length));
		return (Bitmap)Image.FromStream(stream);
	}
	/// <summary>
	/// Loads a bitmap from a bitmap info header and pixel data; returns <c>null</c> if loading fails.
	/// </summary>
	/// <param name="reader">The reader positioned at the bitmap info header.</param>
	/// <param name="headerLength">The distance from the info header to the pixel data.</param>
	/// <param name="dataLength">The length of the pixel data.</param>
	/// <returns>The loaded bitmap or <c>null</c>.</returns>
	public static Bitmap LoadBitmapSafe(BinaryReader reader, int headerLength, int dataLength) {
		MemoryStream stream = new MemoryStream(BuildWmfWithData(reader, headerLength, dataLength));
		Bitmap bitmap = null;
		try {
			bitmap = (Bitmap)Image.FromStream(stream);
		} catch {
		}
		return bitmap;
	}
	/// <summary>
	/// Builds a monochrome bitmap file from packed pixel rows stored top-down.
	/// </summary>
	/// <param name="width">The width in pixels.</param>
	/// <param name="height">The height in pixels.</param>
	/// <param name="xPelsPerMeter">The horizontal resolution.</param>
	/// <param name="yPelsPerMeter">The vertical resolution.</param>
	/// <param name="planes">The number of planes, must be 1.</param>
	/// <param name="bitCount">The bits per pixel, must be 1.</param>
	/// <param name="bytesPerRow">The number of bytes per source row.</param>
	/// <param name="pixels">The pixel rows.</param>
	/// <returns>The bitmap file data.</returns>
	public static byte[] BuildDibFromPixels(int width, int height, int xPelsPerMeter, int yPelsPerMeter, int planes, int bitCount, int bytesPerRow, byte[] pixels) {
		if (planes != 1) {
			throw new InvalidOperationException(StringTable.GetString2(-231305875));
		}
		if (bitCount != 1) {
			throw new InvalidOperationException(StringTable.GetString2(-231305905));
		}

		int size = 62 + DataConversionHelper.RoundUpToMultiple((long)bytesPerRow, 4) * height;
		byte[] result = new byte[size];
		MemoryStream stream = new MemoryStream(result);
		try {
			BinaryWriter writer = new BinaryWriter(stream);
			BitmapFileHeader fileHeader = new BitmapFileHeader();
			fileHeader.fileSize = (uint)size;
			fileHeader.pixelOffset = 62;
			fileHeader.Write(writer);

			BitmapInfoHeader infoHeader = new BitmapInfoHeader();
			infoHeader.Width = width;
			infoHeader.Height = height;
			infoHeader.Planes = (ushort)planes;
			infoHeader.BitCount = (ushort)bitCount;
			infoHeader.XPelsPerMeter = xPelsPerMeter;
			infoHeader.YPelsPerMeter = yPelsPerMeter;
			infoHeader.WriteTo(writer);

			// palette: black and white
			writer.Write(0);
			writer.Write(0xFFFFFF);
			writer.Flush();

			int paddedRow = DataConversionHelper.RoundUpToMultiple((long)bytesPerRow, 4);
			int padding = paddedRow - bytesPerRow;
			int offset = (int)fileHeader.pixelOffset;
			for (int row = height - 1; row >= 0; row--) {
				for (int col = 0; col < bytesPerRow; col++) {
					result[offset] = pixels[row * bytesPerRow + col];
					offset++;
				}
				for (int pad = 0; pad < padding; pad++) {
					result[offset] = 0;
					offset++;
				}
			}
		} finally {
			stream.Dispose();
		}

		return result;
	}
	/// <summary>
	/// Gets meta-info about bitmap.
	/// </summary>
	///
	public static ShapeBounds ReadWmfMetaInfo(byte[] data) {
		MemoryStream buf = new MemoryStream(data);
		try {
			buf.Position = 14;

			BinaryReader reader = new BinaryReader(buf);
			BitmapInfoHeader bitmapHeader = new BitmapInfoHeader();
			bitmapHeader.ReadFrom(reader);
			ShapeBounds result = ShapeBounds.CreateWithScale(bitmapHeader.Width, Math.Abs(bitmapHeader.Height), bitmapHeader.XPelsPerMeter / InchesPerMeter, bitmapHeader.YPelsPerMeter / InchesPerMeter);
			return result;
		} finally {
			buf.Dispose();
		}
	}
	/// <summary>
	/// Gets meta-info about Gif image.
	/// </summary>
	///
	public static ShapeBounds ReadGifInfo(byte[] data) {
		MemoryStream buf = new MemoryStream(data);
		try {
			buf.Position = 6;
			BinaryReader br = new BinaryReader(buf);
			ushort Width = br.ReadUInt16();
			ushort Height = br.ReadUInt16();

			ShapeBounds gi = ShapeBounds.CreateWithScale(Width, Height, 0, 0);
			return gi;
		} finally {
			buf.Dispose();
		}
	}
	/// <summary>
	/// Gets meta-info about Png image.
	/// </summary>
	///
	public static ShapeBounds ReadPngInfo(byte[] data) {
		MemoryStream stream = new MemoryStream(data);
		try {
			EndianReader reader = new EndianReader(stream);
			stream.Position = 8;
			bool end = false;
			string chunkName;

			int Width = 0, Height = 0;
			double hdpi = 0, vdpi = 0;

			end = false;
			while (!end && stream.Position < stream.Length) {
				uint chunkLength = reader.ReadUInt();
				chunkName = new string(reader.ReadByteChars(4)); //ASCII encoded

				if (chunkName == StringTable.GetString2(-231368492)) {
					Width = reader.ReadInt();
					Height = reader.ReadInt();
					stream.Seek(-8, SeekOrigin.Current);
				} else if (chunkName == StringTable.GetString2(-231305951)) {
					uint xDensity = reader.ReadUInt();
					uint yDensity = reader.ReadUInt();
					short unit = reader.ReadByte();
					if (unit == 1) {
						hdpi = xDensity / InchesPerMeter;
						vdpi = yDensity / InchesPerMeter;
					}
					end = true;
				} else if (chunkName == StringTable.GetString2(-231368529)) {
					end = true;
				}

				stream.Seek(chunkLength + 4, SeekOrigin.Current);
			}

			return ShapeBounds.CreateWithScale(Width, Height, hdpi, vdpi);
		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Gets meta-info about jpg image.
	/// </summary>
	///
	public static ShapeBounds ReadJpegInfo(byte[] data) {
		EndianReader br;

		MemoryStream ms = new MemoryStream(data);
		try {
			br = new EndianReader(ms);
			br.ReadUShort();
			ushort byte0 = br.ReadUShort();

			PointF pt = PointF.Empty;
			while ((byte0 & 0xFFF0) != 0xFFC0 || byte0 == 0xFFC4 || byte0 == 0xFFCC) {
				bool found = ReadJpegSegment(byte0, br, ref pt);

				if (!found) {
					// Jump to next header
					ushort sectionSizep = br.ReadUShort();
					ms.Seek(sectionSizep - 2, SeekOrigin.Current);
				}

				byte0 = br.ReadUShort();
			}

			ms.Seek(3, SeekOrigin.Current);
			int height = br.ReadUShort();
			int width = br.ReadUShort();

			return ShapeBounds.CreateWithScale(width, height, pt.X, pt.Y);
		} finally {
			ms.Dispose();
		}
	}
	private static bool ReadJpegSegment(ushort header, EndianReader br, ref PointF pt) {
		if (header == 0xFFE0) {
			ReadJfifDensity(br, ref pt);
			return true;
		} else if (header == 0xFFE1) {
			ReadExifDensity(br, ref pt);
			return true;
		} else
			return false;
	}
	private static void ReadJfifDensity(EndianReader br, ref PointF pt) {
		ushort sectionSizep0 = br.ReadUShort();
		//Note: Identifier should start with JFIF        
		br.GetBaseStream().Seek(7, SeekOrigin.Current);//skip section    
		short uiUnit = br.ReadByte();
		ushort XSize = br.ReadUShort();
		ushort YSize = br.ReadUShort();

		switch (uiUnit) {
			case 0x1://dpi
				pt = new PointF(XSize, YSize);
				break;
			case 0x2://dpcm - needs to be converted to dpi
				pt = new PointF((float)(XSize * 2.54), (float)(YSize * 2.54));
				break;
			case 0x0://unknown
				break;
		}
		br.GetBaseStream().Seek(sectionSizep0 - 14, SeekOrigin.Current);
	}
	private static void ReadExifDensity(EndianReader br, ref PointF pt) {
		long posi = br.GetBaseStream().Position;
		ushort sectionSizep0 = br.ReadUShort();
		string Identifier = new string(br.ReadByteChars(6));
		if (Identifier.StartsWith(StringTable.GetString2(-231305932))) {
			TiffHeaderReader tire = new TiffHeaderReader(br);
			if (tire.XResolution() > 0 && tire.YResolution() > 0) {
				pt = new PointF((float)tire.XResolution(), (float)tire.YResolution());
			}
		}

		br.GetBaseStream().Position = posi + sectionSizep0;
	}
	/// <summary>
	/// Gets meta-info about tif image.
	/// </summary>
	///
	public static ShapeBounds ReadTiffInfo(byte[] data) {
		TiffHeaderReader reader = new TiffHeaderReader(data);
		return ShapeBounds.CreateWithScale(reader.Width(), reader.Height(), reader.XResolution(), reader.YResolution());
	}
	/// <summary>
	/// Gets meta-info about windows metafile.
	/// </summary>
	///
	public static ShapeBounds ReadWmfInfo(byte[] data) {
		if (IsWmfStandard(data)) {
			return ReadWmfSize(data);
		} else if (IsWmfPlaceable(data)) {
			MemoryStream stream = new MemoryStream(data);

			try {
				BinaryReader reader = new BinaryReader(stream);
				BinaryHeaderReader header = new BinaryHeaderReader();
				header.Read(reader);
				RectangleF bounds = header.GetBounds();
				ShapeBounds gri = ShapeBounds.CreateFromCorners((int)bounds.Left, (int)bounds.Top, (int)bounds.Right, (int)bounds.Bottom,
					header.GetResolution(), header.GetResolution());
				if (gri.GetWidth() > 0 || gri.GetHeight() > 0) {
					return gri;
				} else {
					return ReadWmfSize(data);
				}
			} finally {
				stream.Dispose();
			}
		}
		throw new InvalidOperationException(StringTable.GetString2(-231349792));
	}
	private static ShapeBounds ReadWmfSize(byte[] data) {
		ImageReader reader = new ImageReader(data);

		SizeF size = reader.GetSize();
		return ShapeBounds.CreateWithScale((int)size.Width, (int)reader.GetSize().Height, reader.GetDpiX(), reader.GetDpiY());
	}
	/// <summary>
	/// Gets meta-info about Emf.
	/// </summary>
	///
	public static ShapeBounds ReadEmfInfo(byte[] data) {
		MemoryStream stream = new MemoryStream(data);
		try {
			BinaryReader reader = new BinaryReader(stream);
			PageMetrics header = new PageMetrics();
			header.ReadHeader(reader);
			Rectangle dims = header.GetBounds();
			ShapeBounds griProps = ShapeBounds.CreateFromCorners(
				dims.Left,
				dims.Top,
				dims.Right,
				dims.Bottom,
				header.GetWidthMm(),
				header.GetHeightMm()
				);

			return griProps;
		} finally {
			stream.Dispose();
		}
	}
	/// <summary>
	/// Gets meta-info about Pict images.
	/// </summary>
	///
	public static ShapeBounds ReadPictInfo(byte[] data) {
		MemoryStream buf = new MemoryStream(data);
		try {
			BinaryReader reader = new BinaryReader(buf);
			reader.ReadUInt16();

			int top = BitUtilities.SwapUInt16(reader.ReadUInt16());
			int left = BitUtilities.SwapUInt16(reader.ReadUInt16());
			int bottom = BitUtilities.SwapUInt16(reader.ReadUInt16());
			int right = BitUtilities.SwapUInt16(reader.ReadUInt16());
			int width = UnitConverter2.PointsToEmus(right - left);
			int height = UnitConverter2.PointsToEmus(bottom - top);

			return ShapeBounds.CreateFromCornersInUnits(left, top, right, bottom, width, height);
		} finally {
			buf.Dispose();
		}
	}
	/// <summary>
	/// Finds the PNG signature in the data and returns the data starting from it.
	/// </summary>
	/// <param name="data">The raw data.</param>
	/// <returns>The PNG data or <c>null</c> if no signature is found.</returns>
	public static byte[] FindPngStart(byte[] data) {
		for (int start = 0; start < data.Length - PngSignature.Length; start++) {
			if (MatchesAt(data, start, PngSignature)) {
				int length = data.Length;
				if (length > start) {
					int count = length - start;
					byte[] result = new byte[count];
					Array.Copy(data, start, result, 0, count);
					return result;
				}
			}
		}
		return null;
	}
	private static bool MatchesAt(byte[] data, int position, byte[] pattern) {
		if (position + pattern.Length > data.Length) {
			return false;
		}
		for (int i = 0; i < pattern.Length; i++) {
			if (data[position + i] != pattern[i]) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Adds placeable header with user defined &quot;inch&quot; value thus ensure proper scale of image.
	/// </summary>
	/// <param name="data">The raw data.</param>
	/// <param name="boundsRect">The bound.</param>
	/// <returns><c>.Wmf</c> with A.P.M.</returns>
	public static byte[] BuildPlaceableHeader(byte[] data, ShapeBounds boundsRect) {
		MemoryStream stream = new MemoryStream();
		try {
			BinaryWriter BinWr = new BinaryWriter(stream, System.Text.Encoding.Unicode);

			// MetaHeader
			int checksum = 0;
			BinWr.Write((ushort)0xCDD7);

			checksum ^= 0xCDD7;
			BinWr.Write((ushort)0x9AC6);
			checksum ^= 0x9AC6;
			BinWr.Write((short)0x0000);
			checksum ^= 0x0000;
			BinWr.Write((short)boundsRect.GetLeft()); // hm, left
			checksum ^= boundsRect.GetLeft();
			BinWr.Write((short)boundsRect.GetTop()); // hm, top
			checksum ^= boundsRect.GetTop();
			BinWr.Write((short)boundsRect.GetRight()); // hm, right
			checksum ^= boundsRect.GetRight();
			BinWr.Write((short)boundsRect.GetBottom()); // hm, bottom
			checksum ^= boundsRect.GetBottom();
			BinWr.Write((short)boundsRect.GetScaleX()); // inch 
			checksum ^= (int)boundsRect.GetScaleX();
			BinWr.Write((short)0x0000);
			checksum ^= 0x0000;
			BinWr.Write((short)0x0000);
			checksum ^= 0x0000;
			BinWr.Write((ushort)checksum);

			// data
			BinWr.Write(data);

			return stream.ToArray();
		} finally {
			stream.Dispose();
		}

	}
	/// <summary>
	/// Removes placeable header from a placeable metafile.
	/// </summary>
	/// <param name="data">Raw data.</param>
	/// <returns>Metafile without header or original data.</returns>
	public static byte[] StripPlaceableHeader(byte[] data) {
		if (IsWmfPlaceable(data)) {
			byte[] res = new byte[data.Length - 22];
			Array.Copy(data, 22, res, 0, res.Length);
			return res;
		}
		return data;
	}
	/// <summary>
	/// Converts bitmap image to regular GDI metafile.
	/// </summary>
	/// <param name="data">The bitmap data.</param>
	/// <returns>regular GDI metafile as raw data.</returns>
	public static byte[] ConvertToWmf(byte[] data) {
		MemoryStream oMs = new MemoryStream(data);
		BinaryReader br = new BinaryReader(oMs);
		BitmapFileHeader ctx = new BitmapFileHeader();
		ctx.Read(br);
		BitmapInfoHeader header = new BitmapInfoHeader();
		header.ReadFrom(br);
		oMs.Seek(-(40), SeekOrigin.Current);

		byte[] MetaData = new byte[data.Length - 14];
		oMs.Read(MetaData, 0, MetaData.Length);

		int TiffOffset = (MetaData.Length + 26 + 1) / 2; // in WORDs                                  

		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		// Metafile header
		bw.Write((ushort)0x0001);
		bw.Write((ushort)0x0009);
		bw.Write((ushort)0x0300);
		bw.Write((uint)(30 + TiffOffset + 4 + 3));
		bw.Write((ushort)0x0000);
		bw.Write((uint)TiffOffset);
		bw.Write((ushort)0x0000);
		// Records
		bw.Write(0x00000004u);
		bw.Write((ushort)0x0103); // SetMapMode
		bw.Write((ushort)0x0008); // MM_ANISOTROPIC
		bw.Write(0x00000005u);
		bw.Write((ushort)0x020B); // SetWindowOrg
		bw.Write((ushort)0x0000); // 
		bw.Write((ushort)0x0000); // 
		bw.Write(0x00000005u);
		bw.Write((ushort)0x020C); // SetWindowExt			
		bw.Write((ushort)(header.Height + 1)); // 
		bw.Write((ushort)(header.Width + 1)); //    
		bw.Write(0x00000003u); // 3 words
		bw.Write((ushort)0x001E); // SaveDC

		bw.Write(0x00000004u);
		bw.Write((ushort)0x0107); // SetStretchBltMode
		bw.Write((ushort)0x0004); // HALFTONE

		bw.Write((uint)TiffOffset); // DIBStretchBlt record size
		bw.Write((ushort)0x0B41); // DIBStretchBlt
		bw.Write((uint)0x00CC0020); // dwRop (0x00cc0020 - SRCCOPY)
		bw.Write((ushort)header.Height); // wTrgHeight
		bw.Write((ushort)header.Width); // wTrgWidth
		bw.Write((ushort)0x0000); // wTrgY
		bw.Write((ushort)0x0000); // wTrgX
		bw.Write((ushort)header.Height); // wSrcHeight
		bw.Write((ushort)header.Width); // wSrcWidth
		bw.Write((ushort)0x0000); // wSrcY
		bw.Write((ushort)0x0000); // wSrcX
		bw.Write(MetaData);
		if (DataConversionHelper.IsOddValue(MetaData.Length)) { // pad to a whole number of words
			bw.Write((byte)0);
		}

		bw.Write(0x00000004u);
		bw.Write((ushort)0x0127); // RestoreDC
		bw.Write((ushort)0xFFFF); // wSavedDC (-1, restores last saved)
		bw.Write(0x00000003u); // 3 words
		bw.Write((ushort)0x0000); // EOF 
		bw.Close();
		byte[] res = ms.ToArray();
		return res;
	}
	/// <summary>
	/// Builds an empty Windows metafile with the given window extent.
	/// </summary>
	/// <param name="height">The vertical window extent.</param>
	/// <param name="width">The horizontal window extent.</param>
	/// <returns>Windows metafile.</returns>
	///
	public static byte[] BuildEmptyWmf(int height, int width) {
		MemoryStream oMs = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(oMs);
		// Metafile header
		bw.Write((ushort)0x0001);
		bw.Write((ushort)0x0009);
		bw.Write((ushort)0x0300);
		bw.Write(26u);
		bw.Write((ushort)0x0000);
		bw.Write(5u);
		bw.Write((ushort)0x0000);
		// Records
		bw.Write(0x00000004u);
		bw.Write((ushort)0x0103); // SetMapMode
		bw.Write((ushort)0x0008); // MM_ANISOTROPIC
		bw.Write(0x00000005u);
		bw.Write((ushort)0x020B); // SetWindowOrg
		bw.Write((ushort)0x0000); // 
		bw.Write((ushort)0x0000); // 
		bw.Write(0x00000005u);
		bw.Write((ushort)0x020C); // SetWindowExt
		bw.Write((ushort)(height + 1)); // 
		bw.Write((ushort)(width + 1)); //   
		bw.Write(0x00000003u); // 3 words
		bw.Write((ushort)0x0000); // EOF 

		bw.Close();
		byte[] res = oMs.ToArray();
		return res;
	}
	/// <summary>
	/// Renders the image into a PNG sized according to its resolution.
	/// </summary>
	/// <param name="image">The image to convert.</param>
	/// <returns>PNG image as raw data.</returns>
	public static byte[] ResizeByAspect(byte[] image) {
		ShapeBounds bounds = GetImageInfo(image);
		SizeF size = new SizeF((float)bounds.GetScaleX(), (float)bounds.GetScaleY());
		if (size.Height == 0 && size.Width != 0) {
			size = new SizeF(size.Width, size.Width);
		} else if (size.Height != 0 && size.Width == 0) {
			size = new SizeF(size.Height, size.Height);
		} else if (size.Height == 0 && size.Width == 0) {
			size = new SizeF(GetScreenDpi(), GetScreenDpi());
		}

		return ResizeToPngBySize(image, size);
	}
	/// <summary>
	/// Renders the image into a PNG at up to 300 DPI.
	/// </summary>
	/// <param name="image">The image to convert.</param>
	/// <param name="size">The resolution of image.</param>
	/// <returns>PNG image as raw data.</returns>
	public static byte[] ResizeToPngBySize(byte[] image, SizeF size) {
		using (Image img = Image.FromStream(new MemoryStream(image))) {
			int dpi = 300;
			float vf, hf;
			int newWidth, newHeight;
			while (true) {
				vf = dpi / size.Height;
				hf = dpi / size.Width;
				newWidth = (int)(img.Size.Width * hf);
				newHeight = (int)(img.Size.Height * vf);
				if (!IsOversized(newWidth, newHeight)) {
					break;
				}
				dpi /= 2;
			}
			using (Bitmap bitImg = new Bitmap(newWidth, newHeight)) {
				bitImg.SetResolution(dpi, dpi);
				using (Graphics g = CreateGraphics(bitImg)) {
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawImage(img, 0, 0);
				}
				using (MemoryStream ms = new MemoryStream()) {
					bitImg.Save(ms, ImageFormat.Png);
					return DataConversionHelper.ReadAllBytes(ms);
				}
			}
		}
	}
	/// <summary>
	/// Renders the image into a PNG of the given size.
	/// </summary>
	/// <param name="image">The image to convert.</param>
	/// <param name="width">The width of image.</param>
	/// <param name="height">The height of image.</param>
	/// <returns>PNG image as raw data.</returns>
	public static byte[] ResizeToPngDimensions(byte[] image, double width, double height) {
		using (Image img = Image.FromStream(new MemoryStream(image))) {
			int newWidth = img.Width > 0 ? img.Width : (int)width;
			int newHeight = img.Height > 0 ? img.Height : (int)height;

			while (true) {
				if (!IsOversized(newWidth, newHeight)) {
					break;
				}
				newWidth /= 2;
				newHeight /= 2;
			}

			using (Bitmap bitImg = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb)) {
				using (Graphics g = Graphics.FromImage(bitImg)) {
					g.DrawImage(img, 0, 0, newWidth, newHeight);
				}
				using (MemoryStream ms = new MemoryStream()) {
					bitImg.Save(ms, ImageFormat.Png);
					return ms.ToArray();
				}

			}
		}
	}
	/// <summary>
	/// Creates a Graphics object for the image.
	/// </summary>
	/// <param name="img">The img.</param>
	/// <returns>Graphics object.</returns>
	public static Graphics CreateGraphics(Image img) {
		Graphics graphics = Graphics.FromImage(img);
		return graphics;
	}
	/// <summary>
	/// Creates a Graphics object for the image with the given interpolation mode.
	/// </summary>
	/// <param name="img">The img.</param>
	/// <param name="interpolationMode">The interpolation mode.</param>
	/// <returns>Graphics object.</returns>
	public static Graphics CreateGraphicsWithMode(Image img, InterpolationMode interpolationMode) {
		Graphics graphics = CreateGraphics(img);
		graphics.InterpolationMode = interpolationMode;
		return graphics;
	}
	/// <summary>
	/// Determines whether image with given dimensions have too big area for creation with GDI+.
	/// </summary>
	/// <param name="width"></param>
	/// <param name="height"></param>
	/// <returns></returns>
	public static bool IsOversized(int width, int height) {
		return Math.Abs(width * height) > 33554432;
	}
	/// <summary>
	/// Returns true if the PixelFormat has an alpha channel.
	/// </summary>
	/// <param name="pixfmt"></param>
	/// <returns></returns>
	public static bool HasAlphaChannel(PixelFormat pixfmt) {
		return ((pixfmt & PixelFormat.Alpha) != 0);
	}
	/// <summary>
	/// Returns true if the PixelFormat is indexed (1, 4, 8 bits per pixel)
	/// </summary>
	/// <param name="pixfmt"></param>
	/// <returns></returns>
	public static bool IsIndexedFormat(PixelFormat pixfmt) {
		return ((pixfmt & PixelFormat.Indexed) != 0);
	}
	/// <summary>
	/// Returns the number of bits per color component for a given PixelFormat.
	/// </summary>
	/// <param name="pixfmt"></param>
	/// <returns></returns>
	public static int GetBitsPerPixel(PixelFormat pixfmt) {
		switch (pixfmt) {
			case PixelFormat.Format1bppIndexed:
				return 1;
			case PixelFormat.Format4bppIndexed:
				return 4;
			case PixelFormat.Format8bppIndexed:
			case PixelFormat.Format24bppRgb:
			case PixelFormat.Format32bppRgb:
			case PixelFormat.Format32bppPArgb:
			case PixelFormat.Format32bppArgb:
				return 8;
			case PixelFormat.Format48bppRgb:
			case PixelFormat.Format64bppPArgb:
			case PixelFormat.Format64bppArgb:
				return 16;
			default:
				throw new InvalidOperationException(StringTable.GetString2(-231305969));
		}
	}
	/// <summary>
	/// Updates image to make transparent one.
	/// </summary>
	/// <param name="data">Image to make transparent.</param>
	/// <returns>Image with transparent color.</returns>
	public static byte[] MakeTransparentPng(byte[] data) {
		byte[] res = null;
		Bitmap image = new Bitmap(new MemoryStream(data));
		try {
			image.MakeTransparent();
			MemoryStream buf = new MemoryStream();
			try {
				image.Save(buf, ImageFormat.Png);
				res = buf.ToArray();
			} finally {
				buf.Dispose();
			}
		} finally {
			image.Dispose();
		}
		return res;
	}
	/// <summary>
	/// Gets raw data of Png if conversion of a 32-bit bitmap has been successful.
	/// </summary>
	/// <param name="data">Any input.</param>
	/// <returns>Png data or the original data.</returns>
	public static byte[] ConvertBmpToPng(byte[] data) {
		byte[] res = data;
		int redMask = 0;
		int greenMask = 0;
		int blueMask = 0;
		byte result;
		byte result2;
		int headerSize;
		int offBits;
		int width;
		int height;
		int bitCount;
		int compression;
		BinaryReader reader = new BinaryReader(new MemoryStream(data));
		try {
			result = reader.ReadByte();
			result2 = reader.ReadByte();
			reader.ReadInt32();
			reader.ReadInt32();
			offBits = reader.ReadInt32();
			headerSize = reader.ReadInt32();
			width = Math.Abs(reader.ReadInt32());
			height = Math.Abs(reader.ReadInt32());
			reader.ReadInt16();
			bitCount = reader.ReadInt16();
			compression = reader.ReadInt16();
			if (offBits > 32 && (long)offBits + 12 < data.Length &&
				(long)offBits + 12 + (long)width * height * 4 <= data.Length) {
				// skips to the bfHeader.bfOffBits
				reader.ReadBytes(offBits - 32);
				// here are the masks, which may be followed by pixel data
				redMask = reader.ReadInt32();
				greenMask = reader.ReadInt32();
				blueMask = reader.ReadInt32();
			}

		} finally {
			reader.Dispose();
		}
		//check whether we have got the bmp!
		if (result == 0x42 && result2 == 0x4D && headerSize == 40 && bitCount == 32) { // "BM"
			if (redMask == 0x00FF0000 && greenMask == 0xFF00 && blueMask == 0xFF) {
				offBits += 12;
			}
			if (offBits < 0 || (long)offBits + (long)width * height * 4 > data.Length) {
				return res;
			}
			Bitmap bmp;
			if (compression == 0) {
				bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			} else {
				bmp = new Bitmap(width, height, PixelFormat.Format32bppRgb);
			}
			for (int i = 0; i < height; i++) {
				Rectangle rect = new Rectangle(0, i, width, 1);
				BitmapData bitmapData = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);
				System.Runtime.InteropServices.Marshal.Copy(data, offBits + (height - i - 1) * Math.Abs(bitmapData.Stride), bitmapData.Scan0,
					Math.Abs(bitmapData.Stride));
				bmp.UnlockBits(bitmapData);
			}

			MemoryStream ms = new MemoryStream();
			try {
				bmp.Save(ms, ImageFormat.Png);
				res = ms.ToArray();
			} finally {
				ms.Dispose();
				bmp.Dispose();
			}

		}

		return res;
	}
	/// <summary>
	/// Fills every pixel of the bitmap with the given color.
	/// </summary>
	/// <param name="data">Input bitmap.</param>
	/// <param name="clr">Some color.</param>
	/// <returns>Filled bitmap as Png.</returns>
	public static byte[] FillWithColor(byte[] data, Color clr) {
		byte[] res = null;
		Bitmap image = new Bitmap(new MemoryStream(data));
		try {
			for (int row = 0; row < image.Height; row++) {
				for (int col = 0; col < image.Width; col++) {
					image.SetPixel(col, row, clr);
				}
			}

			MemoryStream buf = new MemoryStream();
			try {
				image.Save(buf, ImageFormat.Png);
				res = buf.ToArray();
			} finally {
				buf.Dispose();
			}
		} finally {
			image.Dispose();
		}
		return res;
	}
	/// <summary>
	/// Gets DPI, applied to draw image.
	/// </summary>
	/// <returns>A <see cref="float"/> object representing the DPI.</returns>
	public static float GetScreenDpi() {
		float result = 96f;
		try {
			using (Graphics screen = Graphics.FromHwnd(IntPtr.Zero)) {
				result = screen.DpiX;
			}
		} catch {
		}
		return result;
	}
	/// <summary>
	/// Converts a per-meter value to a per-inch value.
	/// </summary>
	/// <param name="sz">value per meter.</param>
	/// <returns>value per inch.</returns>
	internal static double PixelsToMeters(int sz) {
		return Convert.ToDouble(sz) / InchesPerMeter;
	}
	/// <summary>
	/// Converts a per-inch value to a per-meter value.
	/// </summary>
	/// <param name="sz">value per inch.</param>
	/// <returns>value per meter.</returns>
	internal static int MetersToPixels(double sz) {
		return (int)(sz * InchesPerMeter);
	}

}
