using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

/// <summary>
/// Specialised utility class - helps in format detection and other image manipulations
/// </summary>
internal sealed class ImageFormatHelper
{
	private const int FileHeaderSize = 14;

	/// <summary>
	/// Private constructor to stop making instances of the class
	/// </summary>
	private ImageFormatHelper()
	{
	}

	/// <summary>
	/// Detects whether the image is in the TIFF format
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the format of the image matches TIFF format; otherwise false</returns>
	public static bool IsTiff(byte[] content)
	{
		if (content == null || content.Length < 4)
			return false;
		if (content[0] == 0x49 && content[1] == 0x49
			&& content[2] == 0x2A && content[3] == 0x00)
		{
			return true;
		}
		if (content[0] == 0x4D && content[1] == 0x4D
			&& content[2] == 0x00 && content[3] == 0x2A)
		{
			return true;
		}
		if (content[0] == 0x49 && content[1] == 0x49
			&& content[2] == 0x2B && content[3] == 0x00)
		{
			return true;
		}
		if (content[0] == 0x4D && content[1] == 0x4D
			&& content[2] == 0x00 && content[3] == 0x2B)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Detects whether the image is in the JPEG format.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the content starts with the JPEG SOI marker; otherwise false</returns>
	public static bool IsJpeg(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadUInt16() != 0xD8FF)
				return false; //not jpeg
			return true;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects whether the image is in the PNG format.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the format of the image matches PNG format; otherwise false</returns>
	public static bool IsPng(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadInt32() != 0x474e5089)
				return false; //not png
			if (reader.ReadInt32() != 0x0a1a0a0d)
				return false; //not png				
		}
		finally
		{
			ms.Dispose();
		}
		return true;//is png
	}

	/// <summary>
	/// Detects whether the image is in the BMP format.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the format of the image matches BMP format; otherwise false</returns>
	public static bool IsBmp(byte[] content)
	{
		const int bitmapCoreHeaderSize = 12;
		const int minimumInfoHeaderSize = 16;

		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadUInt16() != 0x4d42)
				return false; // not bmp

			uint fileSize = reader.ReadUInt32(); //Size specified in bitmap file header.
			reader.ReadUInt32(); //reserved
			uint offset = reader.ReadUInt32();
			if (fileSize != 0 && offset > fileSize)
			{
				// Error. Duff value.
				return false;
			}
			uint headerSize = reader.ReadUInt32();

			bool coreHeader = (headerSize == bitmapCoreHeaderSize);
			if (!coreHeader && headerSize < minimumInfoHeaderSize)
				return false;// Error unknown header.

			if (coreHeader)
			{
				// Core header uses 16 bit values for cx, cy.
				reader.ReadUInt32();
			}
			else //uses WinInfoHeader
			{
				reader.ReadInt32(); //cx
				reader.ReadInt32(); //cy
			}

			if (reader.ReadUInt16() != 1)
				return false; //error num planes should equal 1

			ushort bitCount = reader.ReadUInt16();
			if (bitCount != 1 && bitCount != 4 && bitCount != 8 && bitCount != 16 && bitCount != 24 && bitCount != 32)
				return false; //Error invalid value for BitCount

			return true;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects whether the image is in the GIF format.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the format of the image matches GIF format; otherwise false</returns>
	public static bool IsGif(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			return (reader.ReadInt32() & 0x00FFFFFF) == 0x464947;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects the picture format with an optional 512-byte preamble.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the version opcode is found; otherwise false</returns>
	public static bool IsIcon(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		BinaryReader reader;
		try
		{
			reader = new BinaryReader(ms);
			if (reader.ReadUInt16() == 0x00)
			{
				if (content.Length < 0x202)
					return false;

				ms.Seek(0x200, SeekOrigin.Begin);
				if (BinaryHelpers.SwapEndian(reader.ReadUInt16()) != content.Length - 0x200)
					return false;
			}
			if ((reader.BaseStream.Position + 10) > content.Length) //can't read any more
				return false;
			reader.ReadUInt16();
			reader.ReadUInt16();
			reader.ReadUInt16();
			reader.ReadUInt16();
			int actualMarker = BinaryHelpers.SwapEndian(reader.ReadUInt16());

			if (actualMarker == 0x0111)
				return true;

			if (actualMarker == 0x0011)
			{
				if (BinaryHelpers.SwapEndian(reader.ReadUInt16()) == 0x02FF)
					return true;
			}

			return false;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects whether the content starts with a 40-byte DIB header.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the content starts with a DIB header; otherwise false</returns>
	public static bool IsDibHeader(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadUInt16() != 40)
				return false;
			return true;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects whether the content is a PDF document.
	/// </summary>
	/// <param name="content">The content</param>
	/// <returns>True if the content starts with the PDF signature; otherwise false</returns>
	public static bool IsPdf(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadUInt32() != 0x46445025)
				return false;
			return true;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects whether the image is in the WMF format (without placeable header).
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the content starts with a valid WMF header; otherwise false</returns>
	public static bool IsWmf(byte[] content)
	{
		if (content == null || content.Length == 0)
			return false;
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			int type = reader.ReadInt16();
			if (type != 0 && type != 1)
				return false; //MetaFileType
			if (reader.ReadInt16() != 9)
				return false; //HeaderSize
			reader.ReadInt16(); //Version
			reader.ReadInt32(); //Size
			reader.ReadInt16(); //NumberOfObjects
			reader.ReadInt32(); //MaxRecord
			if (reader.ReadInt16() != 0)
				return false; //NumberOfMembers
			return true;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects whether the image is a WMF with placeable header.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the content starts with the placeable key; otherwise false</returns>
	public static bool IsPlaceableWmf(byte[] content)
	{
		if (content == null)
			return false;
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadUInt32() != 0x9AC6CDD7)
				return false;
			if (reader.ReadInt16() != 0)
				return false; //handle
			return true;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Detects whether the image is a WMF with or without placeable header.
	/// </summary>
	public static bool IsMetafile(byte[] content)
	{
		return IsWmf(content) || IsPlaceableWmf(content);
	}

	/// <summary>
	/// Detects whether the image is in the EMF format.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>True if the format of the image matches EMF format; otherwise false</returns>
	public static bool IsEmf(byte[] content)
	{
		if (content == null)
			return false;
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadUInt32() != 0x0001)
				return false; //not EMF
			reader.BaseStream.Position = 40; //position for id
			if (reader.ReadUInt32() != 0x464D4520)
				return false; //not EMF
		}
		finally
		{
			ms.Dispose();
		}
		return true;//is emf
	}

	/// <summary>
	/// Determines whether an EMF holds EMF+ records, and whether they are dual.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>The kind of the metafile</returns>
	public static DisplayMode GetMetafileKind(byte[] content)
	{
		if (IsEmf(content))
		{
			MemoryStream ms = new MemoryStream(content);
			try
			{
				BinaryReader reader = new BinaryReader(ms);
				reader.ReadUInt32(); //record type
				uint headerSize = reader.ReadUInt32();
				reader.BaseStream.Position = headerSize;
				if (reader.ReadUInt32() != 70)
					return DisplayMode.Emf; //no comment record
				reader.ReadInt32(); //record size
				reader.ReadInt32(); //data size
				if (reader.ReadInt32() == 0x2B464D45) //"EMF+"
				{
					if (reader.ReadUInt16() != 0x4001)
						return DisplayMode.Emf; //no EMF+ header
					if ((reader.ReadUInt16() & 1) == 1)
						return DisplayMode.EmfPlusDual;
					return DisplayMode.EmfPlusOnly;
				}
				return DisplayMode.Emf;
			}
			finally
			{
				ms.Dispose();
			}
		}
		else
			return DisplayMode.None;
	}

	/// <summary>
	/// Converts the DIB content to BMP structure.
	/// </summary>
	/// <param name="content">The DIB content</param>
	/// <returns>Array of byte contained the BMP content</returns>
	public static byte[] ConvertDibToBmp(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			return BuildBmpFromDib(new BinaryReader(ms), content.Length);
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Converts the DIB to BMP structre.
	/// </summary>
	/// <param name="reader">The BinaryReader object</param>
	/// <param name="imageSize">The DIB size in bytes</param>
	/// <returns>Array of byte contained the BMP content</returns>
	private static byte[] BuildBmpFromDib(BinaryReader reader, int imageSize)
	{
		int offset = (int)reader.BaseStream.Position;
		BitmapInfoHeader dibHeader = new BitmapInfoHeader();
		dibHeader.ReadFrom(reader);
		reader.BaseStream.Position = offset;

		byte[] b = new byte[FileHeaderSize + imageSize];

		MemoryStream ms = new MemoryStream(b);
		try
		{
			BinaryWriter writer = new BinaryWriter(ms);

			BitmapFileHeader bitmapFileHeader = new BitmapFileHeader();
			bitmapFileHeader.SetFileSize((uint)(FileHeaderSize + imageSize));
			bitmapFileHeader.SetOffBits((uint)(54 + dibHeader.GetPaletteSize()));
			bitmapFileHeader.WriteTo(writer);
			writer.Flush();

			reader.Read(b, FileHeaderSize, imageSize);
			return b;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Converts the DIB at the current position to BMP structure.
	/// </summary>
	/// <param name="reader">The BinaryReader object</param>
	/// <param name="headerSize">The size of the DIB header</param>
	/// <param name="imageSize">The image size in bytes</param>
	/// <returns>Array of byte contained the BMP content</returns> 
	public static byte[] ReadBitmapBlock(BinaryReader reader, int headerSize, int imageSize)
	{
		long offset = reader.BaseStream.Position;
		return ReadBitmapBlockAt(reader, offset, headerSize, offset + headerSize, imageSize);
	}

	/// <summary>
	/// Converts the DIB to BMP structure.
	/// </summary>
	/// <param name="reader">The BinaryReader object</param>
	/// <param name="dibHeaderOffset">The offset of DIB header in file/stream</param>
	/// <param name="dibHeaderSize">The size of DIB header</param>
	/// <param name="imagePosition">The position of image data</param>
	/// <param name="imageSize">The image size in bytes</param>
	/// <returns>Array of byte contained the BMP content</returns>
	public static byte[] ReadBitmapBlockAt(BinaryReader reader, long dibHeaderOffset, long dibHeaderSize,
								long imagePosition, long imageSize)
	{
		reader.BaseStream.Position = dibHeaderOffset;
		BitmapInfoHeader dibHeader = new BitmapInfoHeader();
		dibHeader.ReadFrom(reader);
		int paletteSize = dibHeader.GetPaletteSize();
		long streamLength = reader.BaseStream.Length;
		if (paletteSize < 0 || paletteSize > streamLength - reader.BaseStream.Position
			|| imagePosition < 0 || imageSize < 0 || imageSize > streamLength - imagePosition
			|| FileHeaderSize + 40L + paletteSize + imageSize > int.MaxValue)
			throw new InvalidDataException();
		int newHeaderOffset = 40 + paletteSize;
		byte[] palette = reader.ReadBytes(paletteSize);
		reader.BaseStream.Position = imagePosition;
		byte[] b = new byte[FileHeaderSize + newHeaderOffset + imageSize];

		MemoryStream ms = new MemoryStream(b);
		try
		{
			BinaryWriter writer = new BinaryWriter(ms);
			BitmapFileHeader fileHeader = new BitmapFileHeader();
			fileHeader.SetFileSize((uint)(FileHeaderSize + newHeaderOffset + imageSize));
			fileHeader.SetOffBits((uint)(FileHeaderSize + newHeaderOffset));
			fileHeader.WriteTo(writer);
			dibHeader.WriteTo(writer);
			//write palette
			writer.Write(palette);
			writer.Flush();

			reader.Read(b, FileHeaderSize + newHeaderOffset, (int)imageSize);
			return b;
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Gets the image from the stream
	/// </summary>
	/// <param name="reader">The binary reader associsated with the stream.</param>
	/// <param name="length">The length of image data to read.</param>
	/// <returns>A Bitmap object representing the image</returns>
	public static Bitmap ReadBitmap(BinaryReader reader, int length)
	{
		return (Bitmap)Bitmap.FromStream(new MemoryStream(BuildBmpFromDib(reader, length)));
	}

	public static Bitmap TryReadBitmap(BinaryReader reader, int headerSize, int length)
	{
		MemoryStream ms = new MemoryStream(ReadBitmapBlock(reader, headerSize, length));
		Bitmap bitmap = null;
		try
		{
			bitmap = (Bitmap)Bitmap.FromStream(ms);
		}
		catch
		{
		}
		return bitmap;
	}

	/// <summary>
	/// Builds a monochrome DIB from the image rows.
	/// </summary>
	/// <param name="width">The image width in pixels.</param>
	/// <param name="height">The image height in pixels</param>
	/// <param name="hResolution">The horizontal resolution of image in pixels/meter</param>
	/// <param name="vResolution">The vertical resolution of the image in pixels/meter</param>
	/// <param name="nPlanes">The number of color planes of target device</param>
	/// <param name="bitsPerPixel">The bits per pixel.</param>
	/// <param name="rowBytes">The number of bytes in an image row</param>
	/// <param name="colors">The image rows.</param>
	/// <returns>The bitmap structure with image content</returns>
	public static byte[] BuildDibFromPixels(int width, int height, int hResolution, int vResolution, int nPlanes, int bitsPerPixel, int rowBytes, byte[] colors)
	{
		if (nPlanes != 1)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301249801));
		}
		else if (bitsPerPixel != 1)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301249835));
		}

		int dibSize = 62 + BinaryHelpers.RoundUpToMultiple(rowBytes, 4) * height;
		//14 - size of file header
		//40 - size of DIB header
		//8 - two palette entries

		byte[] dib = new byte[dibSize];

		MemoryStream stream = new MemoryStream(dib);
		try
		{
			BinaryWriter writer = new BinaryWriter(stream);
			BitmapFileHeader hdr = new BitmapFileHeader();
			hdr.SetFileSize((uint)dibSize);
			hdr.SetOffBits(62);//offBits
			hdr.WriteTo(writer);

			BitmapInfoHeader temp = new BitmapInfoHeader();
			temp.SetWidth(width);
			temp.SetHeight(height);
			temp.SetPlanes((ushort)nPlanes);
			temp.SetBitCount((ushort)bitsPerPixel);
			temp.SetXPixelsPerMeter(hResolution);
			temp.SetYPixelsPerMeter(vResolution);
			temp.WriteTo(writer);

			//black palette entry
			writer.Write(0);

			//white palette entry
			writer.Write(0x00ffffff);
			writer.Flush();

			int extraWidthBytes = BinaryHelpers.RoundUpToMultiple(rowBytes, 4) - rowBytes;
			int currentPosition = (int)hdr.GetOffBits();

			// copies image content to dib structure reversing the order of image rows.
			for (int i = height - 1; i >= 0; i--)
			{
				for (int j = 0; j < rowBytes; j++)
				{
					int index = i * rowBytes + j;
					dib[currentPosition] = colors[index];
					currentPosition++;
				}
				//alignment to 4 bytes 
				for (int j = 0; j < extraWidthBytes; j++)
				{
					dib[currentPosition] = 0;
					++currentPosition;
				}
			}
		}
		finally
		{
			stream.Dispose();
		}

		return dib;
	}

	/// <summary>
	/// Gets the image size and DPI resolutions.
	/// </summary>
	/// <param name="content">The image in BMP format.</param>
	/// <returns>The size and resolutions of the image.</returns>
	public static ImageMetrics ReadDibMetrics(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			ms.Position = FileHeaderSize;
			BinaryReader reader = new BinaryReader(ms);
			BitmapInfoHeader header = new BitmapInfoHeader();
			header.ReadFrom(reader);
			ImageMetrics dpi = ImageMetrics.Create(header.GetWidth(), header.GetHeight(), header.GetXPixelsPerMeter() / 39.37007874015748, header.GetYPixelsPerMeter() / 39.37007874015748);
			//image has no horizontal and vertical resolution
			if (dpi.GetHorizontalDpi() == 0)
				dpi.SetHorizontalDpi(96); //set system value
			if (dpi.GetVerticalDpi() == 0)
				dpi.SetVerticalDpi(96);
			return dpi;
		}
		finally
		{
			ms.Dispose();
		}
	}

	public static ImageMetrics ReadGifMetrics(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			ms.Position = 6; //Gif Logical Screen Width 2 bytes offset 6,7h , Gif Logical Screen Height offset 8
			BinaryReader reader = new BinaryReader(ms);
			ushort width = reader.ReadUInt16();
			ushort height = reader.ReadUInt16();
			return ImageMetrics.Create((int)width, (int)height, 96d, 96d);
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Computes and gets the size and dpi resolutions for PNG.
	/// </summary>
	/// <param name="content">The image content in PNG format</param>
	/// <returns>The size and dpi resolutions</returns>
	public static ImageMetrics ReadPngMetrics(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			return ReadPngChunkMetrics(ms);
		}
		finally
		{
			ms.Dispose();
		}
	}

	public static ImageMetrics ReadPngChunkMetrics(Stream ms)
	{
		ImageMetrics dpi = ImageMetrics.Create();

		LittleEndianReader reader = new LittleEndianReader(ms);
		ms.Position = 8;
		bool stop = false;
		while (!stop && ms.Position < ms.Length)
		{
			uint chunkLength = reader.ReadUInt32Le();

			string chunkHeader = new string(reader.ReadChars(4));
			if (chunkHeader == StringTable.GetString(-301250013))
			{
				dpi.SetWidth(reader.ReadInt32Le());
				dpi.SetHeight(reader.ReadInt32Le());
				ms.Seek(-8, SeekOrigin.Current);
			}
			else if (chunkHeader == StringTable.GetString(-301237899))
			{
				uint x = reader.ReadUInt32Le();
				uint y = reader.ReadUInt32Le();
				if (reader.ReadUInt8() == 1)
				{
					//pixels per metre to dots per inch
					dpi.SetHorizontalDpi(x / 39.37007874015748);
					dpi.SetVerticalDpi(y / 39.37007874015748);
				}
				stop = true;
			}
			else if (chunkHeader == StringTable.GetString(-301237921))
			{
				stop = true;
			}
			ms.Seek((long)(chunkLength + 4), SeekOrigin.Current);
		}
		return dpi;
	}

	/// <summary>
	/// Gets the size and dpi resolutions from the image in JPG format.
	/// </summary>
	/// <param name="content">The image content in JPG format.</param>
	/// <returns>The size and dpi resolutions.</returns>
	public static ImageMetrics ReadJpegMetrics(byte[] content)
	{
		MemoryStream stream = new MemoryStream(content);
		try
		{
			ImageMetrics dpi = ImageMetrics.Create();
			LittleEndianReader reader = new LittleEndianReader(stream);

			reader.ReadUInt16Le(); //SOI marker
			ushort marker = reader.ReadUInt16Le();
			//walk the segments until a start of frame marker
			while ((marker & 0xFFF0) != 0xFFC0 || (marker == 0xFFC4 || marker == 0xFFCC))
			{
				if (!ReadJpegSegment(marker, reader, dpi))
				{
					ushort length = reader.ReadUInt16Le();
					stream.Seek((long)(length - 2), SeekOrigin.Current);
				}
				marker = reader.ReadUInt16Le();
				if (marker == 0)
				{
					for (int i = (int)stream.Position; i < content.Length; i++)
					{
						if (content[i] == 0xFF)
						{
							stream.Seek((long)i, SeekOrigin.Begin);
							break;
						}
					}
					marker = reader.ReadUInt16Le();
				}
			}
			if (dpi.GetHorizontalDpi() <= 1d)
				dpi.SetHorizontalDpi(96d);
			if (dpi.GetVerticalDpi() <= 1d)
				dpi.SetVerticalDpi(96d);
			//skip length and precision
			stream.Seek(3, SeekOrigin.Current);
			dpi.SetHeight((int)reader.ReadUInt16Le());
			dpi.SetWidth((int)reader.ReadUInt16Le());
			return dpi;
		}
		finally
		{
			stream.Dispose();
		}
	}

	private static bool ReadJpegSegment(ushort marker, LittleEndianReader reader, ImageMetrics dpi)
	{
		if (marker == 0xFFE0) //APP0
		{
			ReadJfifSegment(reader, dpi);
			return true;
		}
		if (marker == 0xFFE1) //APP1
		{
			ReadExifSegment(reader, dpi);
			return true;
		}
		return false;
	}

	private static void ReadJfifSegment(LittleEndianReader reader, ImageMetrics dpi)
	{
		ushort length = reader.ReadUInt16Le();
		reader.GetStream().Seek(7, SeekOrigin.Current);
		byte xyDensity = reader.ReadUInt8();
		ushort xDensity = reader.ReadUInt16Le();
		ushort yDensity = reader.ReadUInt16Le();
		switch (xyDensity)
		{
			case 1:
				//dots per inch
				dpi.SetHorizontalDpi((double)xDensity);
				dpi.SetVerticalDpi((double)yDensity);
				break;
			case 2:
				//Image has dots per cm
				dpi.SetHorizontalDpi(xDensity * 2.54);
				dpi.SetVerticalDpi(yDensity * 2.54);
				break;
			case 0:
				//pixel aspect ratio
				break;
		}
		if (dpi.GetHorizontalDpi() == 0d)
			dpi.SetHorizontalDpi(96d);
		if (dpi.GetVerticalDpi() == 0d)
			dpi.SetVerticalDpi(96d);
		reader.GetStream().Seek((long)(length - 14), SeekOrigin.Current);
	}

	private static void ReadExifSegment(LittleEndianReader reader, ImageMetrics dpi)
	{
		long segmentStart = reader.GetStream().Position;
		ushort length = reader.ReadUInt16Le();
		string exifHeader = new string(reader.ReadChars(6));
		int resolutionUnit = 2;
		bool hasYResolution = false;
		bool hasXResolution = false;
		if (exifHeader.StartsWith(StringTable.GetString(-301250024)))
		{
			long tiffStart = reader.GetStream().Position;
			bool isBE = reader.ReadInt16Le() == 0x4D4D;
			ReadUInt16Ordered(reader, isBE); //magic number
			uint ifdOffset = ReadUInt32Ordered(reader, isBE);
			reader.GetStream().Seek((long)(ifdOffset - 8u), SeekOrigin.Current);
			ushort nEntries = ReadUInt16Ordered(reader, isBE);
			for (int i = 0; i < nEntries; i++)
			{
				ushort tag = ReadUInt16Ordered(reader, isBE);
				ushort type = ReadUInt16Ordered(reader, isBE);
				ReadUInt32Ordered(reader, isBE); //count
				uint valueOffset = ReadUInt32Ordered(reader, isBE);
				if (tag == 282) //XResolution
				{
					dpi.SetHorizontalDpi(ReadRational(reader, tiffStart + valueOffset, isBE));
					hasXResolution = true;
				}
				else if (tag == 283) //YResolution
				{
					dpi.SetVerticalDpi(ReadRational(reader, tiffStart + valueOffset, isBE));
					hasYResolution = true;
				}
				else if (tag == 296 && type == 3) //ResolutionUnit
				{
					resolutionUnit = isBE ? (int)(valueOffset >> 16 & 0xFFFF) : (int)(valueOffset & 0xFFFF);
				}
			}
		}
		//resolution given per centimetre
		if (resolutionUnit == 3)
		{
			if (hasXResolution)
				dpi.SetHorizontalDpi(dpi.GetHorizontalDpi() * 2.54);
			if (hasYResolution)
				dpi.SetVerticalDpi(dpi.GetVerticalDpi() * 2.54);
		}
		reader.GetStream().Position = segmentStart + length;
	}

	private static double ReadRational(LittleEndianReader reader, long offset, bool isBE)
	{
		long position = reader.GetStream().Position;
		reader.GetStream().Position = offset;
		uint numerator = ReadUInt32Ordered(reader, isBE);
		uint denominator = ReadUInt32Ordered(reader, isBE);
		reader.GetStream().Position = position;
		return (double)numerator / denominator;
	}

	private static ushort ReadUInt16Ordered(LittleEndianReader reader, bool isBE)
	{
		ushort value = reader.ReadUInt16Le();
		if (!isBE)
			value = BinaryHelpers.SwapEndian(value);
		return value;
	}

	private static uint ReadUInt32Ordered(LittleEndianReader reader, bool isBE)
	{
		uint value = reader.ReadUInt32Le();
		if (!isBE)
			value = BinaryHelpers.SwapEndian(value);
		return value;
	}

	/// <summary>
	/// Gets the bounds and dpi resolutions of a WMF image.
	/// </summary>
	/// <param name="content">The image content in WMF format</param>
	/// <returns>The bounds and dpi resolutions</returns>
	public static ImageMetrics ReadImageMetrics(byte[] content)
	{
		if (IsWmf(content))
			return ReadMetricsFromImageInfo(content);

		if (IsPlaceableWmf(content))
		{
			MemoryStream ms = new MemoryStream(content);
			try
			{
				BinaryReader reader = new BinaryReader(ms);
				MetafileReader header = new MetafileReader();
				header.Read(reader);
				Rectangle bounds = header.GetBounds();
				ImageMetrics dpi = ImageMetrics.Create(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom,
					(double)header.GetDpi(), (double)header.GetDpi());
				if (dpi.GetWidth() > 0 || dpi.GetHeight() > 0)
					return dpi;
				return ReadMetricsFromImageInfo(content);
			}
			finally
			{
				ms.Dispose();
			}
		}

		throw new InvalidOperationException(StringTable.GetString(-301418765));
	}

	private static ImageMetrics ReadMetricsFromImageInfo(byte[] content)
	{
		ImageInfoReader info = new ImageInfoReader(content, false);
		return ImageMetrics.Create((int)info.GetSize().Width, (int)info.GetSize().Height,
			(double)info.GetHorizontalDpi(), (double)info.GetVerticalDpi());
	}

	/// <summary>
	/// Computes and gets the bounds and dpi resolutions from a placeable header.
	/// </summary>
	/// <param name="content">The image content</param>
	/// <returns>The bounds and dpi resolutions</returns>
	public static ImageMetrics ReadPlaceableMetrics(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			PlaceableHeaderReader header = new PlaceableHeaderReader();
			header.Read(reader);
			ImageMetrics dpi = ImageMetrics.Create(
				(int)System.Math.Ceiling((double)header.GetBounds().Left),
				(int)System.Math.Ceiling((double)header.GetBounds().Top),
				(int)System.Math.Ceiling((double)header.GetBounds().Right),
				(int)System.Math.Ceiling((double)header.GetBounds().Bottom),
				(double)header.GetHorizontalDpi(),
				(double)header.GetVerticalDpi());
			return dpi;
		}
		finally
		{
			ms.Dispose();
		}
	}

	public static ImageMetrics ReadRectMetrics(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		try
		{
			BinaryReader reader = new BinaryReader(ms);
			if (reader.ReadUInt16() == 0x00)
			{
				ms.Seek(512, SeekOrigin.Begin);
				if (BinaryHelpers.SwapEndian(reader.ReadUInt16()) != content.Length - 512) //integrity error
					ms.Seek(2, SeekOrigin.Begin);
			}
			int top = BinaryHelpers.SwapEndian(reader.ReadUInt16()), left = BinaryHelpers.SwapEndian(reader.ReadUInt16());
			int bottom = BinaryHelpers.SwapEndian(reader.ReadUInt16()), right = BinaryHelpers.SwapEndian(reader.ReadUInt16());
			int width = UnitConverter2.PointsToEmu((double)(right - left));
			int height = UnitConverter2.PointsToEmu((double)(bottom - top));
			return ImageMetrics.Create(left, top, right, bottom, width, height);
		}
		finally
		{
			ms.Dispose();
		}
	}

	/// <summary>
	/// Removes the placeable header from a content if it exists.
	/// </summary>
	/// <param name="content">The content to check.</param>
	/// <returns>The content sent if it has no placeable header, or the content without the header</returns>
	public static byte[] StripPlaceableHeader(byte[] content)
	{
		if (IsPlaceableWmf(content))
		{
			byte[] shortened = new byte[content.Length - 22];
			Array.Copy(content, 22, shortened, 0, shortened.Length); //remove the 22-byte placeable header
			return shortened;
		}

		return content;
	}

	/// <summary>
	/// Writes the metafile to the stream as an EMF.
	/// </summary>
	/// <param name="metafile"></param>
	/// <param name="destination"></param>
	public static void ConvertMetafileToEmf(Metafile metafile, Stream destination)
	{
		using (Bitmap dummyBitmap = CreateBitmapAt96Dpi(1, 1))
		{
			if (!Aspose.Cells.CellsHelper.IsImageResoltuionSet(metafile))
				dummyBitmap.SetResolution(metafile.HorizontalResolution, metafile.VerticalResolution);

			using (Graphics dummyBitmapGraphics = Graphics.FromImage(dummyBitmap))
			{
				// The device context must be released when done.
				IntPtr dummyBitmapGraphicsHandle = dummyBitmapGraphics.GetHdc();
				try
				{
					using (Metafile synthesizedMetafile = new Metafile(destination, dummyBitmapGraphicsHandle, EmfType.EmfOnly))
					{
						using (Graphics synthesizedMetafileGraphics = Graphics.FromImage(synthesizedMetafile))
						{
							Rectangle destinationRectangle = metafile.GetMetafileHeader().Bounds;
							synthesizedMetafileGraphics.DrawImageUnscaled(metafile, destinationRectangle);
						}
						destination.Flush();
					}
				}
				finally
				{
					dummyBitmapGraphics.ReleaseHdc(dummyBitmapGraphicsHandle);
				}
			}
		}
	}

	/// <summary>
	/// Converts a BMP to a WMF holding the bitmap in a DIBSTRETCHBLT record.
	/// </summary>
	/// <param name="content">The image content in BMP format</param>
	/// <returns>The WMF content</returns>
	public static byte[] ConvertBmpToWmf(byte[] content)
	{
		MemoryStream ms = new MemoryStream(content);
		BinaryReader reader = new BinaryReader(ms);

		BitmapFileHeader fileHeader = new BitmapFileHeader();
		fileHeader.ReadFrom(reader);
		BitmapInfoHeader infoHeader = new BitmapInfoHeader();
		infoHeader.ReadFrom(reader);

		//go back to the start of the DIB header
		ms.Seek(-40, SeekOrigin.Current);
		byte[] dib = new byte[content.Length - FileHeaderSize];
		ms.Read(dib, 0, dib.Length);

		int recordWords = (dib.Length + 26 + 1) / 2;

		MemoryStream output = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(output);

		//write the WMF metafile header
		writer.Write((ushort)1);   //MetaFileType
		writer.Write((ushort)9);  //HeaderSize
		writer.Write((ushort)768);    //Version 0x300
		writer.Write((uint)(30 + recordWords + 4 + 3));    //Size in words
		writer.Write((ushort)0);    //NumberOfObjects
		writer.Write((uint)recordWords);    //MaxRecord 
		writer.Write((ushort)0);    //NumberOfMembers

		writer.Write(4u);  //record size in words 
		writer.Write((ushort)0x0103);    //SETMAPMODE
		writer.Write((ushort)8);    //=MM_ANISOTROPIC

		writer.Write(5u);
		writer.Write((ushort)0x020B);     //=SETWINDOWORG
		writer.Write((ushort)0);    //y 
		writer.Write((ushort)0);    //x

		writer.Write(5u);
		writer.Write((ushort)0x020C);     //=SETWINDOWEXT
		writer.Write((ushort)(infoHeader.GetHeight() + 1));
		writer.Write((ushort)(infoHeader.GetWidth() + 1));

		writer.Write(3u);
		writer.Write((ushort)0x001E);    //SAVEDC

		writer.Write(4u);
		writer.Write((ushort)0x0107);    //SETSTRETCHBLTMODE
		writer.Write((ushort)4);

		writer.Write((uint)recordWords);
		writer.Write((ushort)0x0B41);    //DIBSTRETCHBLT
		writer.Write(0x00CC0020u);    //SRCCOPY
		writer.Write((ushort)infoHeader.GetHeight());    //source height
		writer.Write((ushort)infoHeader.GetWidth());    //source width
		writer.Write((ushort)0);    //source y
		writer.Write((ushort)0);    //source x
		writer.Write((ushort)infoHeader.GetHeight());    //destination height
		writer.Write((ushort)infoHeader.GetWidth());    //destination width
		writer.Write((ushort)0);    //destination y
		writer.Write((ushort)0);    //destination x
		writer.Write(dib);
		if (BinaryHelpers.IsOdd((long)dib.Length))
			writer.Write((byte)0);

		writer.Write(4u);
		writer.Write((ushort)0x0127);    //RESTOREDC
		writer.Write((ushort)0xFFFF);

		writer.Write(3u); //size in words of the eof
		writer.Write((ushort)0); //META_EOF
		writer.Close();

		return output.ToArray();
	}

	public static byte[] CreateWmfHeader(int width, int height)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(ms);

		writer.Write((ushort)1);   //MetaFileType
		writer.Write((ushort)9);  //HeaderSize
		writer.Write((ushort)768);    //Version 0x300
		writer.Write((uint)26);    //Size in words
		writer.Write((ushort)0);    //NumberOfObjects
		writer.Write((uint)5);    //MaxRecord 
		writer.Write((ushort)0);    //NumberOfMembers

		//write the remaining WMF records
		writer.Write((uint)4);  //record size in words 
		writer.Write((ushort)(0x0103));    //SETMAPMODE
		writer.Write((ushort)8);    //=MM_ANISOTROPIC

		writer.Write((uint)5);    //SetWindowOrg
		writer.Write((ushort)0x020B);     //=SETWINDOWORG
		writer.Write((ushort)0);    //x 
		writer.Write((ushort)0);    //y

		writer.Write((uint)5);
		writer.Write((ushort)0x020C);
		writer.Write((ushort)(height + 1));
		writer.Write((ushort)(width + 1));

		writer.Write((uint)3); //size in words of the eof
		writer.Write((ushort)0); //META_EOF
		writer.Close();

		return ms.ToArray();
	}

	/// <summary>
	/// Creates an empty 32-bit bitmap at 96 dpi.
	/// </summary>
	/// <param name="width">image width</param>
	/// <param name="height">image height</param>
	/// <returns>an instance of <see cref="System.Drawing.Bitmap"/>.</returns>
	public static Bitmap CreateBitmapAt96Dpi(int width, int height)
	{
		Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		bmp.SetResolution(96, 96);

		return bmp;
	}

	internal static Bitmap CloneBitmap(Bitmap original)
	{
		Bitmap toUse = new Bitmap(original.Width, original.Height);
		if (!Aspose.Cells.CellsHelper.IsImageResoltuionSet(original))
			toUse.SetResolution(original.HorizontalResolution, original.VerticalResolution);
		Graphics g = Graphics.FromImage(toUse);
		g.Clear(Color.White);
		g.DrawImage(original, 0, 0);
		g.Dispose();
		return toUse;
	}

	[BoolFlag(true)]
	internal static void SaveAsBmp(Image source, Stream dest)
	{
		Bitmap b = new Bitmap(source.Width, source.Height);
		if (!Aspose.Cells.CellsHelper.IsImageResoltuionSet(source))
			b.SetResolution(source.HorizontalResolution, source.VerticalResolution);
		Graphics g = Graphics.FromImage(b);
		g.Clear(Color.White);
		g.DrawImage(source, 0, 0);
		g.Dispose();
		b.Save(dest, ImageFormat.Bmp);
		b.Dispose();
	}

	[BoolFlag(true)]
	internal static void SaveAsPng(Image source, Stream dest)
	{
		Bitmap b = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
		if (!Aspose.Cells.CellsHelper.IsImageResoltuionSet(source))
			b.SetResolution(source.HorizontalResolution, source.VerticalResolution);
		Graphics g = Graphics.FromImage(b);
		g.DrawImage(source, 0, 0);
		g.Dispose();
		b.Save(dest, ImageFormat.Png);
		b.Dispose();
	}

	[BoolFlag(false)]
	internal static byte[] RenderToPng(byte[] buffer, int width, int height)
	{
		Bitmap image = null;
		Graphics graph = null;
		try
		{
			DocumentRenderer2 loader = new DocumentRenderer2();
			SizedElement root = loader.LoadDocumentFromBytes(buffer, new Size(width, height));
			if (root == null)
				return null;
			if (width < 0)
			{
				width = root.GetWidthPixels();
				if (width > 1024)
				{
					width = 1024;
				}
			}
			if (height < 0)
			{
				height = root.GetHeightPixels();
				if (height > 1024)
				{
					height = 1024;
				}
			}
			image = new Bitmap(width, height);
			graph = Graphics.FromImage(image);
			graph.Clear(Color.Transparent);
			graph.PageUnit = GraphicsUnit.Pixel;
			DocumentRenderer renderer = new DocumentRenderer(new DefaultRenderHandler());
			renderer.Draw((IDrawable2)root, graph);

			MemoryStream ms = new MemoryStream();
			image.Save(ms, ImageFormat.Png);
			byte[] imageBytes = ms.ToArray();
			return imageBytes;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			return null;
		}
		finally
		{
			if (graph != null) graph.Dispose();
			if (image != null) image.Dispose();
		}
	}

	internal static byte[] RenderToPngCropped(byte[] buffer, int width, int height, ref RectangleF bounds)
	{
		Bitmap image = null;
		Graphics graph = null;
		try
		{
			ShapeConverter converter = new ShapeConverter();
			SizedElement root = converter.ConvertFromBytes(buffer, new Size(width, height), ref bounds);
			if (root == null)
				return null;
			image = new Bitmap(root.GetWidthPixels(), root.GetHeightPixels());
			graph = Graphics.FromImage(image);
			graph.Clear(Color.Transparent);
			graph.PageUnit = GraphicsUnit.Pixel;
			DocumentRenderer renderer = new DocumentRenderer(new DefaultRenderHandler());
			renderer.Draw((IDrawable2)root, graph);

			MemoryStream ms = new MemoryStream();
			image.Save(ms, ImageFormat.Png);
			byte[] imageBytes = ms.ToArray();
			return imageBytes;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			return null;
		}
		finally
		{
			if (graph != null) graph.Dispose();
			if (image != null) image.Dispose();
		}
	}

	public static byte[] GetPixelsBgra(Image drawingImage)
	{
		int arrPos = 0;
		int width = drawingImage.Size.Width;
		int height = drawingImage.Size.Height;
		Bitmap bmpImage = (Bitmap)drawingImage;
		byte[] buffer = new byte[width * height * 4];
		for (int Row = 0; Row < width; Row++)
		{
			for (int Col = 0; Col < height; Col++)
			{
				Color pixel = bmpImage.GetPixel(Row, Col);
				buffer[arrPos] = pixel.A;
				arrPos++;
				buffer[arrPos] = pixel.R;
				arrPos++;
				buffer[arrPos] = pixel.G;
				arrPos++;
				buffer[arrPos] = pixel.B;
				arrPos++;
			}
		}
		return buffer;
	}

	public static ImageCodecInfo GetEncoderByMime(string mimeType)
	{
		ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();

		for (int j = 0; j < encoders.Length; j++)
		{
			if (encoders[j].MimeType == mimeType)
				return encoders[j];
		}

		return null;
	}

	[BoolFlag(true)]
	public static byte[] ConvertToPng(byte[] pngBuffStream)
	{
		MemoryStream stream = new MemoryStream(pngBuffStream);
		try
		{
			using (Image image = Image.FromStream(stream))
			{
				MemoryStream mStream = new MemoryStream();
				image.Save(mStream, ImageFormat.Png);
				return mStream.ToArray();
			}
		}
		finally
		{
			stream.Dispose();
		}
	}

	[BoolFlag(true)]
	public static void SaveAsJpeg(Image image, Stream stream, int mQuality)
	{
		try
		{
			EncoderParameter qualityParam = new EncoderParameter(Encoder.Quality, (long)mQuality);

			ImageCodecInfo jpegCodec = GetEncoderByMime(StringTable.GetString(-301380750));
			EncoderParameters encoderParams = new EncoderParameters(1);
			encoderParams.Param[0] = qualityParam;
			image.Save(stream, jpegCodec, encoderParams);
			qualityParam.Dispose();
		}
		catch
		{
			stream.Seek(0, SeekOrigin.Begin);
			SaveAsPng(image, stream);
		}
	}

	public static Image FlattenOnWhite(Image original)
	{
		Bitmap toUse = CreateBitmapAt96Dpi(original.Width, original.Height);
		if (!Aspose.Cells.CellsHelper.IsImageResoltuionSet(original))
			toUse.SetResolution(original.HorizontalResolution, original.VerticalResolution);
		Graphics g = Graphics.FromImage(toUse);
		g.Clear(Color.White);
		g.DrawImage(original, new Point(0, 0));
		g.Dispose();
		return toUse;
	}

	/// <summary>
	/// Redraws the bitmap with a quality chosen by the resize rate
	/// </summary>
	/// <param name="resizeRate">resize rate</param>
	/// <returns>redrawn image</returns>
	public static Bitmap ResampleBitmap(Bitmap bitmap, double resizeRate)
	{
		resizeRate = resizeRate > 1.0 ? 1.0 : resizeRate;
		resizeRate = resizeRate < 0.5 ? 0.5 : resizeRate;

		Bitmap b1 = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
		Graphics g = Graphics.FromImage(b1);

		//fix performance problem 
		if (resizeRate == 0.5)
		{
			g.CompositingQuality = CompositingQuality.HighSpeed;
			g.SmoothingMode = SmoothingMode.HighSpeed;
			g.InterpolationMode = InterpolationMode.NearestNeighbor;
		}

		if (resizeRate == 1.0)
		{
			g.CompositingQuality = CompositingQuality.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
		}
		else
		{
			g.CompositingQuality = CompositingQuality.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.InterpolationMode = InterpolationMode.HighQualityBilinear;
		}

		Rectangle r1 = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

		g.DrawImage(bitmap, r1);

		Bitmap myBitmap = new Bitmap(b1);

		g.Dispose();
		b1.Dispose();
		bitmap.Dispose();

		return myBitmap;
	}

	public static Bitmap CreateValidatedBitmap(int width, int height, PixelFormat format)
	{
		ImageLoader.CheckImageSize(width, height);

		return new Bitmap(width, height, format);
	}

	public static byte[] RenderToPngBytes(byte[] bytes, int width, int height)
	{
		return RenderToImageFormat(bytes, width, height, ImageFormat.Png);
	}

	/// <summary>
	/// Renders the image to the specified dimensions. Doesn't change resolution
	/// </summary>
	/// <param name="width">new width</param>
	/// <param name="height">new height</param>
	/// <returns></returns>
	public static byte[] RenderToImageFormat(byte[] image, int width, int height, ImageFormat format)
	{
		Bitmap newBmp = new Bitmap(width, height);

		try
		{
			using (Graphics g = Graphics.FromImage(newBmp))
			{
				if (format == ImageFormat.Jpeg)
					g.Clear(Color.White);

				DefaultRenderHandler handler = new DefaultRenderHandler();
				DocumentRenderer renderer = new DocumentRenderer(handler);
				g.PageUnit = GraphicsUnit.Pixel;

				RenderRequest request = new RenderRequest(new PointF(0, 0),
												new SizeF((float)UnitConverter2.PixelsToPointsAtDpi((double)width, (double)g.DpiX),
														(float)UnitConverter2.PixelsToPointsAtDpi((double)height, (double)g.DpiY)),
												image);
				PageRenderer2 pageRenderer = new PageRenderer2(handler);
				DrawingElement root = pageRenderer.Render(request, false);

				renderer.Draw((IDrawable2)root, g);
			}

			using (MemoryStream ms = new MemoryStream())
			{
				newBmp.Save(ms, format);
				return ms.ToArray();
			}
		}
		finally
		{
			newBmp.Dispose();
		}
	}

	public static byte[] RenderAutoSize(byte[] bytes)
	{
		ImageMetrics dpi = ImageLoader.LoadImageInfo(bytes);
		SizeF bounds = new SizeF((float)dpi.GetHorizontalDpi(), (float)dpi.GetVerticalDpi());
		if ((bounds.Height == 0) && (bounds.Width != 0))
		{
			bounds = new SizeF(bounds.Width, bounds.Width);
		}
		else if ((bounds.Height != 0) && (bounds.Width == 0))
		{
			bounds = new SizeF(bounds.Height, bounds.Height);
		}
		else if ((bounds.Height == 0) && (bounds.Width == 0))
		{
			bounds = new SizeF(96, 96);
		}

		return RenderAtResolution(bytes, bounds);
	}

	public static byte[] RenderAtResolution(byte[] imageBytes, SizeF bounds)
	{
		using (Image imgSrc = Image.FromStream(new MemoryStream(imageBytes)))
		{
			int dpi;
			int width, height;

			//calculate DPI for updated image, halving it while the image is too large
			for (dpi = 300; ; dpi = dpi / 2)
			{
				float scaleY = dpi / bounds.Height;
				float scaleX = dpi / bounds.Width;

				width = (int)(imgSrc.Size.Width * scaleX);
				height = (int)(imgSrc.Size.Height * scaleY);
				if (!IsOversized(width, height))
					break;
			}

			// create an empty Bitmap image and set it's resolution
			using (Bitmap imgUpdating = new Bitmap(width, height))
			{
				imgUpdating.SetResolution(dpi, dpi);

				using (Graphics graphics = Graphics.FromImage(imgUpdating))
				{
					// high quality 
					graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

					graphics.DrawImage(imgSrc, 0, 0);
				}

				using (MemoryStream ms = new MemoryStream())
				{
					imgUpdating.Save(ms, ImageFormat.Png);
					return ms.ToArray();
				}
			}
		}
	}

	public static bool IsOversized(int width, int height)
	{
		return width * height > 20971520;
	}
}
