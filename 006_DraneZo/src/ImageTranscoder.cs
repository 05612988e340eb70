/*
 * Prepares image bytes for use. TranscodeImage reads the decoder's header format and keeps the
 * bytes when a per-format probe accepts them; otherwise it re-encodes them through a bitmap at
 * quality 100. It returns the bytes with a rectangle sized from the decoder. TranscodeOrOriginal
 * returns only the bytes and falls back to embedded data on any failure.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
internal static class ImageTranscoder
{
	internal static Tuple<byte[], RectangleF> TranscodeImage(IGraphicsContext graphics, byte[] data)
	{
		ImageFormat3 imageFormat = ImageFormat3.Jpeg;
		// Any header not matched below keeps these defaults, so the image is re-encoded as Jpeg.
		bool convert = true;
		IImageDecoder2 decoder = graphics.__naf72a37a212b52fe20690b4d(data);
		try
		{
			switch (decoder.GetHeader())
			{
			case ImageFormat3.Jpeg:
				if (IsJpeg(data))
				{
					convert = false;
				}
				else
				{
					imageFormat = ImageFormat3.Jpeg;
				}
				break;
			case ImageFormat3.Png:
				if (IsWebP(data, graphics))
				{
					convert = false;
				}
				else
				{
					imageFormat = ImageFormat3.Png;
				}
				break;
			case ImageFormat3.Tiff:
				if (IsRecognized(data))
				{
					convert = false;
				}
				else
				{
					imageFormat = ImageFormat3.Tiff;
				}
				break;
			case ImageFormat3.Gif:
				// Gif input is never kept as it is; it is always re-encoded as Png.
				imageFormat = ImageFormat3.Png;
				break;
			}
			if (convert)
			{
				IBitmapContext bitmap = graphics.__nbb1d54927981b628e888187c(data);
				try
				{
					MemoryStream memoryStream = new MemoryStream();
					try
					{
						bitmap.__n101fb28ee1131e2b06ae97b7(memoryStream, imageFormat, 100);
						data = memoryStream.ToArray();
					}
					finally
					{
						memoryStream.Dispose();
					}
				}
				finally
				{
					bitmap?.Dispose();
				}
			}
			// The rectangle's width is the decoder's row count and its height is the column count.
			return Tuple.Create(data, new RectangleF(0f, 0f, decoder.GetRowCount(), decoder.GetColumnCount()));
		}
		finally
		{
			decoder?.Dispose();
		}
	}

	internal static byte[] TranscodeOrOriginal(IGraphicsContext graphics, byte[] data)
	{
		try
		{
			return TranscodeImage(graphics, data).Item1;
		}
		catch
		{
			return DataHelpers.LoadEmbeddedData();
		}
	}

	internal static bool IsJpeg(byte[] data)
	{
		MemoryStream stream = new MemoryStream(data);
		try
		{
			BinaryStreamReader reader = new BinaryStreamReader(stream);
			reader.ReadUInt16();
			ushort marker = reader.ReadUInt16();
			// Walks the marker segments after the first two bytes until it reaches a frame marker
			// in the 0xFFC0 range other than 0xFFC4 or 0xFFCC. Reaching one gives false.
			while ((marker & 0xFFF0) != 0xFFC0 || marker == 0xFFC4 || marker == 0xFFCC)
			{
				// Markers 0xFFE0 to 0xFFE2 and 0xFFED to 0xFFEE return true. The unsigned
				// subtraction turns each range test into a single comparison.
				if ((uint)(marker - 0xFFE0) <= 2u || (uint)(marker - 0xFFED) <= 1u)
				{
					return true;
				}
				ushort segmentLength = reader.ReadUInt16();
				stream.Seek(segmentLength - 2, SeekOrigin.Current);
				marker = reader.ReadUInt16();
			}
		}
		finally
		{
			stream.Dispose();
		}
		return false;
	}

	internal static bool IsWebP(byte[] data, IGraphicsContext graphics)
	{
		MemoryStream stream = new MemoryStream(data);
		try
		{
			try
			{
				BinaryStreamReader reader = new BinaryStreamReader(stream);
				stream.Position = 8L;
				string firstChunk = string.Empty;
				string lastChunk = string.Empty;
				bool isFirst = true;
				// Starting at offset 8, this reads records made of a four-byte length and a
				// four-character type. It skips each body plus four more bytes and remembers the
				// first and last types.
				while (stream.Position <= stream.Length - 8)
				{
					uint chunkLength = reader.ReadUInt32();
					string chunkType = new string(reader.ReadAsciiChars(4));
					if (isFirst)
					{
						firstChunk = chunkType;
						isFirst = false;
					}
					lastChunk = chunkType;
					stream.Seek(chunkLength + 4u, SeekOrigin.Current);
				}
				return firstChunk == StringDecoder2.GetString(1580237190) && lastChunk == StringDecoder2.GetString(1580237211);
			}
			catch (Exception)
			{
				// If chunk parsing throws, the stream is rewound and the decoded bitmap's pixel
				// format decides the result instead.
				stream.Position = 0L;
				IBitmapContext bitmap = graphics.__n74da57fcd6cfeab426623091(stream);
				try
				{
					return bitmap.GetPixelFormat().Equals(ImageFormat3.Png);
				}
				finally
				{
					bitmap?.Dispose();
				}
			}
		}
		finally
		{
			stream.Dispose();
		}
	}

	internal static bool IsRecognized(byte[] data)
	{
		TiffHeaderReader reader = new TiffHeaderReader(data);
		return reader.IsSupportedFormat();
	}
}
