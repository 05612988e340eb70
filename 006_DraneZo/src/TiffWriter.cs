/*
 * Encodes bitmaps as TIFF through GDI+, with compression mapped from the export format. SaveTiff
 * must run first, because it stores the format, the prepared image and the encoder parameters that
 * later calls reuse. For a multi-page file, the order is SaveTiff with multiPage true, AppendPage
 * for each extra page, then FinishMultiPage. Dispose releases the image only when SaveTiff had to
 * convert it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class TiffWriter : IDisposable
{
	private bool disposed;
	/// <summary>
	/// Any format missing from this map makes GetCompression throw KeyNotFoundException.
	/// </summary>
	private static readonly IDictionary<ExportFormat, EncoderValue> compressionByFormat;
	private ExportFormat format;
	private Image image;
	private EncoderParameters parameters;
	private bool ownsImage;

	static TiffWriter()
	{
		compressionByFormat = new Dictionary<ExportFormat, EncoderValue>();
		compressionByFormat.Add(ExportFormat.TiffNone, EncoderValue.CompressionNone);
		compressionByFormat.Add(ExportFormat.TiffRle, EncoderValue.CompressionRle);
		compressionByFormat.Add(ExportFormat.TiffLzw, EncoderValue.CompressionLZW);
		compressionByFormat.Add(ExportFormat.TiffCcitt3, EncoderValue.CompressionCCITT3);
		compressionByFormat.Add(ExportFormat.TiffCcitt4, EncoderValue.CompressionCCITT4);
	}

	public void Dispose()
	{
		Dispose10(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose10(bool disposing)
	{
		if (disposed)
			return;
		if (ownsImage && image != null)
		{
			image.Dispose();
			image = null;
		}
		disposed = true;
	}

	public void SaveTiff(Bitmap bitmap, Stream stream, ExportFormat exportFormat, bool multiPage)
	{
		format = exportFormat;
		image = PrepareBitmap(bitmap, exportFormat);
		ImageCodecInfo codec = CodecRegistry.FindCodec(ImageFormat.Tiff);
		parameters = CreateEncoderParameters(exportFormat, multiPage);
		// The passed bitmap stays the caller's; only a converted copy is disposed here. Set
		// before Save, so the copy is still released by Dispose if Save throws.
		ownsImage = image != bitmap;
		image.Save(stream, codec, parameters);
	}

	public void AppendPage(ManagedBitmap page)
	{
		Bitmap source = page.GetBitmap();
		Bitmap frame = PrepareBitmap(source, format);
		// Valid only after SaveTiff with multiPage true, where Param[0] holds the SaveFlag; its
		// value is switched to FrameDimensionPage for each added page.
		parameters.Param[0] = new EncoderParameter(parameters.Param[0].Encoder, (long)EncoderValue.FrameDimensionPage);
		try
		{
			image.SaveAdd(frame, parameters);
		}
		finally
		{
			// A converted frame is disposed once added, while the caller's bitmap is left alone.
			if (frame != source)
				frame.Dispose();
		}
	}

	public void FinishMultiPage()
	{
		// The Flush value closes the multi-frame file, so FinishMultiPage must come after the last
		// AppendPage.
		parameters.Param[0] = new EncoderParameter(parameters.Param[0].Encoder, (long)EncoderValue.Flush);
		image.SaveAdd(parameters);
	}

	private static Bitmap PrepareBitmap(Bitmap bitmap, ExportFormat exportFormat)
	{
		// RLE and CCITT formats are given 1-bit indexed images; any other pixel format is
		// thresholded first, which can return a different bitmap.
		bool needsMonochrome = exportFormat == ExportFormat.TiffRle || exportFormat == ExportFormat.TiffCcitt3 || exportFormat == ExportFormat.TiffCcitt4;
		if (needsMonochrome && bitmap.PixelFormat != PixelFormat.Format1bppIndexed)
			bitmap = new MonochromeConverter().ThresholdBitmap(bitmap);
		return bitmap;
	}

	private static EncoderParameters CreateEncoderParameters(ExportFormat exportFormat, bool multiPage)
	{
		EncoderParameter compression = new EncoderParameter(Encoder.Compression, (long)GetCompression(exportFormat));
		if (multiPage)
		{
			EncoderParameters multiPageParameters = new EncoderParameters(2);
			multiPageParameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
			multiPageParameters.Param[1] = compression;
			return multiPageParameters;
		}
		// The parameterless EncoderParameters holds a single slot, which here carries only the
		// compression setting.
		EncoderParameters singlePageParameters = new EncoderParameters();
		singlePageParameters.Param[0] = compression;
		return singlePageParameters;
	}

	private static EncoderValue GetCompression(ExportFormat exportFormat)
	{
		return compressionByFormat[exportFormat];
	}
}
