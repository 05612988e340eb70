/*
 * Writes bitmaps as TIFF through GDI+, optionally as a multi-page file. SaveImage writes the first
 * page and keeps the image and encoder parameters, AppendFrame adds pages to that same image, and
 * FinishMultiFrame flushes it, so the calls must come in that order. Bitmaps are first binarized
 * for the compressions that need one bit per pixel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ImageSaver2 : IDisposable
{
	private bool disposed;

	/// <summary>
	/// Maps each CodecInfo to its GDI+ compression value; a CodecInfo outside these five makes
	/// GetCompressionValue throw KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<CodecInfo, EncoderValue> compressionValues;

	private CodecInfo currentCompression;

	private Image outputImage;

	private EncoderParameters encoderParameters;

	private bool ownsImage;

	static ImageSaver2()
	{
		compressionValues = new Dictionary<CodecInfo, EncoderValue>();
		compressionValues.Add(CodecInfo.None, EncoderValue.CompressionNone);
		compressionValues.Add(CodecInfo.Rle, EncoderValue.CompressionRle);
		compressionValues.Add(CodecInfo.Lzw, EncoderValue.CompressionLZW);
		compressionValues.Add(CodecInfo.Ccitt3, EncoderValue.CompressionCCITT3);
		compressionValues.Add(CodecInfo.Ccitt4, EncoderValue.CompressionCCITT4);
	}

	public void Dispose()
	{
		Dispose23(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose23(bool canDispose)
	{
		if (!disposed)
		{
			// Only a binarized copy made in SaveImage is disposed here; the caller's bitmap stays
			// with the caller.
			if (ownsImage && outputImage != null)
			{
				outputImage.Dispose();
				outputImage = null;
			}
			disposed = true;
		}
	}

	public void SaveImage(Bitmap srcBmp, Stream stream, CodecInfo compression, bool isNew)
	{
		currentCompression = compression;
		outputImage = PrepareBitmap(srcBmp, compression);
		ImageCodecInfo encoder = ImageCodecLookup.FindEncoder(ImageFormat.Tiff);
		encoderParameters = CreateParameters(compression, isNew);
		// Set before Save, so a binarized copy is still released by Dispose if Save throws.
		ownsImage = outputImage != srcBmp;
		outputImage.Save(stream, encoder, encoderParameters);
	}

	public void AppendFrame(ManagedImage image)
	{
		Bitmap source = image.GetBitmap();
		Bitmap bitmap = PrepareBitmap(source, currentCompression);
		// Replaces the first parameter but keeps its encoder. When SaveImage ran with isNew, this
		// is the SaveFlag, switched from MultiFrame to FrameDimensionPage.
		encoderParameters.Param[0] = new EncoderParameter(encoderParameters.Param[0].Encoder, (long)EncoderValue.FrameDimensionPage);
		try
		{
			outputImage.SaveAdd(bitmap, encoderParameters);
		}
		finally
		{
			// Only a copy made by PrepareBitmap is disposed.
			if (bitmap != source)
			{
				bitmap.Dispose();
			}
		}
	}

	public void FinishMultiFrame()
	{
		// Flush closes the multi-frame file after the last page.
		encoderParameters.Param[0] = new EncoderParameter(encoderParameters.Param[0].Encoder, (long)EncoderValue.Flush);
		outputImage.SaveAdd(encoderParameters);
	}

	private static Bitmap PrepareBitmap(Bitmap b, CodecInfo t)
	{
		// Rle, Ccitt3 and Ccitt4 get a one-bit copy unless the bitmap is already 1bpp indexed.
		if ((t == CodecInfo.Rle || t == CodecInfo.Ccitt3 || t == CodecInfo.Ccitt4) && b.PixelFormat != PixelFormat.Format1bppIndexed)
		{
			b = new BitmapBinarizer().Binarize(b);
		}
		return b;
	}

	private static EncoderParameters CreateParameters(CodecInfo t, bool isNew)
	{
		EncoderParameter encoderParameter = new EncoderParameter(Encoder.Compression, (long)GetCompressionValue(t));
		if (isNew)
		{
			return new EncoderParameters(2)
			{
				Param = new EncoderParameter[2]
				{
					new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame),
					encoderParameter
				}
			};
		}
		return new EncoderParameters
		{
			Param = new EncoderParameter[1] { encoderParameter }
		};
	}

	private static EncoderValue GetCompressionValue(CodecInfo c)
	{
		return compressionValues[c];
	}
}
