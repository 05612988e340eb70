/*
 * Saves System.Drawing images as JPEG at a given quality, or as TIFF with a chosen compression.
 * SaveTiff writes the first frame and returns an options value holding the saved image, the
 * compression and the encoder parameters. AddFrame takes that value for each further frame and
 * appends through SaveAdd on the first image. RLE and CCITT compressions get non-1bpp images
 * thresholded to monochrome first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class TiffSaver
{
	/// <summary>
	/// Maps each Compression2 value to its GDI+ encoder value; a key missing from the map yields
	/// null, and the unboxing cast in GetEncoderValue then throws.
	/// </summary>
	private static readonly Hashtable compressionMap;

	private TiffSaver()
	{
	}

	static TiffSaver()
	{
		compressionMap = new Hashtable();
		compressionMap.Add(Compression2.None, EncoderValue.CompressionNone);
		compressionMap.Add(Compression2.Rle, EncoderValue.CompressionRle);
		compressionMap.Add(Compression2.Lzw, EncoderValue.CompressionLZW);
		compressionMap.Add(Compression2.Ccitt3, EncoderValue.CompressionCCITT3);
		compressionMap.Add(Compression2.Ccitt4, EncoderValue.CompressionCCITT4);
	}

	public static void SaveJpeg(Image image, Stream stream, int quality)
	{
		ImageCodecInfo codec = GetEncoder(ImageFormat.Jpeg);
		EncoderParameters parameters = new EncoderParameters();
		parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
		// Remembers where writing began so a failed save can be retried from the same point; a
		// non-seekable stream records 0.
		long start = stream.CanSeek ? stream.Position : 0L;
		try
		{
			image.Save(stream, codec, parameters);
		}
		catch (ExternalException)
		{
			// The retry copies the image into a new Bitmap and writes over any partial output from
			// the recorded start.
			stream.Position = start;
			Bitmap bitmap = new Bitmap(image);
			try
			{
				bitmap.Save(stream, codec, parameters);
				// Truncates at the end of the retried output so leftover bytes from the failed
				// attempt are dropped.
				stream.SetLength(stream.Position);
			}
			finally
			{
				((IDisposable)bitmap).Dispose();
			}
		}
	}

	public static ImageSaveOptions2 SaveTiff(Image image, Stream stream, Compression2 compression, bool multiFrame)
	{
		// These compressions need 1bpp input; the cast means a non-Bitmap image, such as a
		// metafile, throws here.
		if (RequiresMonochrome(compression) && image.PixelFormat != PixelFormat.Format1bppIndexed)
		{
			image = new BitmapThresholder().ToMonochrome((Bitmap)image);
		}
		EncoderParameters parameters = CreateEncoderParameters(compression, multiFrame);
		ImageCodecInfo codec = GetEncoder(ImageFormat.Tiff);
		image.Save(stream, codec, parameters);
		ImageSaveOptions2 result = default(ImageSaveOptions2);
		result.SetImage(image);
		result.SetFormat(compression);
		result.SetEncoderParameters(parameters);
		return result;
	}

	public static void AddFrame(Image image, ImageSaveOptions2 options, bool last)
	{
		Image monochrome = null;
		if (RequiresMonochrome(options.GetFormat()) && image.PixelFormat != PixelFormat.Format1bppIndexed)
		{
			monochrome = new BitmapThresholder().ToMonochrome((Bitmap)image);
			image = monochrome;
		}
		// Replaces the first parameter with a new value under the same encoder; with multiFrame
		// set, Param[0] is the SaveFlag slot built in CreateEncoderParameters.
		EncoderParameter encoderParameter = new EncoderParameter(options.GetEncoderParameters().Param[0].Encoder, 23L);
		options.GetEncoderParameters().Param[0] = encoderParameter;
		options.GetImage().SaveAdd(image, options.GetEncoderParameters());
		// Only the temporary monochrome copy is disposed; the caller's image is left alone.
		if (monochrome != null)
		{
			monochrome.Dispose();
		}
	}

	private static EncoderParameters CreateEncoderParameters(Compression2 compression, bool multiFrame)
	{
		EncoderParameter encoderParameter = new EncoderParameter(Encoder.Compression, (long)(int)GetEncoderValue(compression));
		if (multiFrame)
		{
			// For multi-frame output the save flag goes first so that AddFrame can overwrite
			// Param[0].
			EncoderParameters encoderParameters = new EncoderParameters(2);
			encoderParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, 18L);
			encoderParameters.Param[1] = encoderParameter;
			return encoderParameters;
		}
		EncoderParameters encoderParameters2 = new EncoderParameters();
		encoderParameters2.Param[0] = encoderParameter;
		return encoderParameters2;
	}

	private static EncoderValue GetEncoderValue(Compression2 compression)
	{
		return (EncoderValue)compressionMap[compression];
	}

	private static ImageCodecInfo GetEncoder(ImageFormat format)
	{
		// Matches the installed encoders by format GUID and throws ArgumentException when none
		// matches.
		ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
		for (int i = 0; i < imageEncoders.Length; i++)
		{
			if (imageEncoders[i].FormatID == format.Guid)
			{
				return imageEncoders[i];
			}
		}
		throw new ArgumentException(StringTable.GetString2(-231305515) + format + StringTable.GetString2(-231416409));
	}

	/// <summary>
	/// Only Rle, Ccitt3 and Ccitt4 return true; None, Lzw and any other value fall to the default
	/// case.
	/// </summary>
	private static bool RequiresMonochrome(Compression2 compression)
	{
		Compression2 value = compression;
		switch (value)
		{
		default:
			return false;
		case Compression2.Rle:
		case Compression2.Ccitt3:
		case Compression2.Ccitt4:
			return true;
		}
	}
}
