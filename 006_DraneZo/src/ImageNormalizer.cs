/*
 * Returns image bytes either unchanged or re-encoded. NormalizeImage asks CanKeepOriginal, which
 * detects the format and runs one structural check for that format: a JPEG marker walk, a PNG
 * chunk walk, TiffImageInfo, or HasSignature32 for BMP. Bytes that pass come back as the same
 * array. Anything else is loaded into a ManagedImage and re-encoded by ReencodeImage. If loading
 * or saving throws, UtilityHelpers.ReadEmbeddedBytes supplies the result instead.
 */
using System.IO;

internal static class ImageNormalizer
{
	internal static byte[] ReencodeImage(ManagedImage imageLike)
	{
		MemoryStream memoryStream = new MemoryStream();
		ImageKind2 imageFormat = imageLike.GetImageKind();
		// JPEG, PNG and TIFF keep their own format and GIF becomes PNG. Every other kind is
		// written through SaveJpeg with the argument 100.
		switch (imageFormat)
		{
		case ImageKind2.Jpeg:
		case ImageKind2.Png:
		case ImageKind2.Tiff:
			imageLike.Save7(memoryStream, imageLike.GetImageKind());
			break;
		case ImageKind2.Gif:
			imageLike.Save7(memoryStream, ImageKind2.Png);
			break;
		default:
			imageLike.SaveJpeg(memoryStream, 100);
			break;
		}
		byte[] array = UtilityHelpers.ReadAllBytes(memoryStream);
		return array;
	}

	internal static byte[] NormalizeImage(byte[] imageBytes)
	{
		byte[] result;
		// Formats that CanKeepOriginal does not list always take the re-encode path, because its
		// default case returns false.
		if (!CanKeepOriginal(imageBytes))
		{
			try
			{
				using (ManagedImage imageLike = new ManagedImage(imageBytes))
				{
					result = ReencodeImage(imageLike);
				}
			}
			catch
			{
				// Any exception from constructing or re-encoding the image is swallowed and
				// replaced by the embedded bytes, so a re-encode failure never reaches the caller.
				result = UtilityHelpers.ReadEmbeddedBytes();
			}
		}
		else
		{
			result = imageBytes;
		}
		return result;
	}

	private static bool CanKeepOriginal(byte[] imageBytes)
	{
		ImageKind2 imageKind = ImageUtilities.DetectFormat(imageBytes);
		bool result;
		switch (imageKind)
		{
		case ImageKind2.Jpeg:
			result = IsJpeg(imageBytes);
			break;
		case ImageKind2.Png:
			result = HasChunkSignature(imageBytes);
			break;
		case ImageKind2.Tiff:
			result = MatchesAbdbFormat(imageBytes);
			break;
		case ImageKind2.Bmp:
			result = MatchesUgiFormat(imageBytes);
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns true when an APP0–APP2 or APP13–APP14 marker (0xFFE0–0xFFE2, 0xFFED–0xFFEE) appears
	/// before the first start-of-frame marker. The walk follows segment lengths starting from the
	/// second marker.
	/// </summary>
	internal static bool IsJpeg(byte[] bytesWithImage)
	{
		ushort num = 0;
		using MemoryStream memoryStream = new MemoryStream(bytesWithImage);
		ReaderAdapter reader = new ReaderAdapter(memoryStream);
		if (memoryStream.Length < 4)
		{
			return false;
		}
		// The first two bytes, normally the start-of-image marker, are skipped without being
		// checked.
		reader.ReadBigEndianUInt16();
		ushort num2 = reader.ReadBigEndianUInt16();
		num = num2;
		// Masking the low nibble against 0xFFC0 matches the start-of-frame markers C0–CF. C4 and
		// CC are excluded, so those segments are skipped like any other. Reaching a real frame
		// marker ends the loop and returns false.
		while ((num & 0xFFF0) != 65472 || num == 65476 || num == 65484)
		{
			// The unsigned subtraction turns each range test into one comparison. For 0xFFE1,
			// 0xFFE1 − 0xFFE0 = 1 ≤ 2, so the method returns true. Values below the range wrap to
			// huge unsigned numbers and fail the test.
			if ((uint)(num - 65504) > 2u && (uint)(num - 65517) > 1u)
			{
				if (memoryStream.Position + 2 > memoryStream.Length)
				{
					return false;
				}
				ushort num4 = reader.ReadBigEndianUInt16();
				// The segment length counts its own two bytes, hence the −2. For example, a length
				// of 16 skips 14 more bytes to reach the next marker.
				memoryStream.Seek((int)num4 - 2, SeekOrigin.Current);
				if (memoryStream.Position + 2 > memoryStream.Length)
				{
					return false;
				}
				num = reader.ReadBigEndianUInt16();
				continue;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Walks PNG chunks after the 8-byte signature. Each chunk is a 4-byte big-endian length, a
	/// 4-byte type, the data and a 4-byte CRC. The image is accepted only if the first and last
	/// chunk types equal two decoded names.
	/// </summary>
	internal static bool HasChunkSignature(byte[] bytesWithImage)
	{
		using MemoryStream memoryStream = new MemoryStream(bytesWithImage);
		ReaderAdapter reader = new ReaderAdapter(memoryStream);
		memoryStream.Position = 8L;
		string text = string.Empty;
		string text2 = string.Empty;
		bool flag = true;
		// The loop runs while a full 8-byte chunk header still fits; trailing bytes shorter than
		// that are ignored.
		while (memoryStream.Position <= memoryStream.Length - 8)
		{
			uint num = reader.ReadBigEndianUInt32();
			string text3 = new string(reader.ReadAsciiChars(4));
			if (flag)
			{
				text = text3;
				flag = false;
			}
			text2 = text3;
			// This bound is computed in long arithmetic, so a huge declared length is rejected
			// before the uint sum passed to Seek could wrap. For example, at position 16 with
			// length 13, the next chunk starts at 33, which must not exceed the stream length.
			if (memoryStream.Position + num + 4 > memoryStream.Length)
			{
				return false;
			}
			memoryStream.Seek(num + 4, SeekOrigin.Current);
		}
		if (text == StringDecoder2.GetString(1580237190))
		{
			return text2 == StringDecoder2.GetString(1580237211);
		}
		return false;
	}

	internal static bool MatchesAbdbFormat(byte[] bytesWithImage)
	{
		// TIFF bytes are kept only when TiffImageInfo.IsSupported accepts them.
		bool result = new TiffImageInfo(bytesWithImage).IsSupported();
		return result;
	}

	internal static bool MatchesUgiFormat(byte[] bytesWithImage)
	{
		// BMP bytes are kept only when ImageUtilities.HasSignature32 accepts them.
		bool result = ImageUtilities.HasSignature32(bytesWithImage);
		return result;
	}
}
