/*
 * Writes rendered pages into one multi-page TIFF on the context's output stream. Each
 * OnBeforeRender saves the bitmap captured by the previous call as a non-final frame and then
 * captures GetBitmap() for the next page. OnAfterRender saves the last captured bitmap with
 * LastFrame and releases tiffImage. The first frame creates tiffImage and is saved with
 * MultiFrame, while later frames are appended through SaveAdd with FrameDimensionPage.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class TiffExporter : RenderContextBase
{
	private Image tiffImage;

	private Bitmap pageBitmap;

	internal override void DisposeManaged(bool A_0)
	{
		// tiffImage is released here only on managed disposal; otherwise OnAfterRender releases
		// it.
		if (A_0 && tiffImage != null)
		{
			tiffImage.Dispose();
		}
		base.DisposeManaged(A_0);
	}

	/// <summary>
	/// Scans the installed encoders for an exact MIME-type match and returns null when none
	/// matches.
	/// </summary>
	private ImageCodecInfo FindEncoder(string A_0)
	{
		ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
		foreach (ImageCodecInfo imageCodecInfo in imageEncoders)
		{
			if (imageCodecInfo.MimeType == A_0)
			{
				return imageCodecInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns a new holder whose kind is None on every call.
	/// </summary>
	[SpecialName]
	internal override DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder BuildCache()
	{
		DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder result = new DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder();
		result.SetKind(DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.ComparisonKind.None);
		return result;
	}

	internal override void OnBeforeRender()
	{
		SaveFrame(false);
		GetGraphics().Dispose();
		pageBitmap = GetBitmap();
	}

	internal override void OnAfterRender()
	{
		SaveFrame(true);
		if (tiffImage != null)
		{
			tiffImage.Dispose();
			tiffImage = null;
		}
	}

	private void SaveFrame(bool A_0)
	{
		if (pageBitmap == null)
		{
			return;
		}
		// When either page resolution axis uses the Option15 unit, the bitmap's DPI is replaced by
		// the option width and height converted to Option24.
		if (GetContext().GetOptions().GetFooter().GetPageSettings().GetResolution()
			.GetHorizontal()
			.GetUnit() == TagKind.Option15 || GetContext().GetOptions().GetFooter()
			.GetPageSettings()
			.GetResolution()
			.GetVertical()
			.GetUnit() == TagKind.Option15)
		{
			pageBitmap.SetResolution((float)GetContext().GetOptions().GetWidth().ConvertTo(TagKind.Option24), (float)GetContext().GetOptions().GetHeight()
				.ConvertTo(TagKind.Option24));
		}
		if (tiffImage == null)
		{
			// The first frame is read back from a TIFF-encoded memory stream. That stream is left
			// open because Image.FromStream needs it for the image's whole lifetime.
			MemoryStream memoryStream = new MemoryStream();
			pageBitmap.Save(memoryStream, ImageFormat.Tiff);
			tiffImage = Image.FromStream(memoryStream);
			ImageCodecInfo encoder = FindEncoder(StringDecoder2.GetString(1580722496));
			EncoderParameters encoderParameters;
			// A_0 is true only from OnAfterRender, so when the first saved page is also the last,
			// MultiFrame and LastFrame are sent in the same save.
			if (A_0)
			{
				encoderParameters = new EncoderParameters(3);
				// The options' mode is cast to int and passed as the compression value, so its
				// numbers must match the GDI+ compression EncoderValue codes.
				encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (int)GetContext().GetOptions().GetMode());
				encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
				encoderParameters.Param[2] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.LastFrame);
			}
			else
			{
				encoderParameters = new EncoderParameters(2);
				encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (int)GetContext().GetOptions().GetMode());
				encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
			}
			tiffImage.Save(GetContext().GetOutputStream(), encoder, encoderParameters);
		}
		else
		{
			// Later pages are appended as frames of the open TIFF, and the LastFrame variant
			// finishes the file.
			EncoderParameters encoderParameters;
			if (A_0)
			{
				encoderParameters = new EncoderParameters(3);
				encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (int)GetContext().GetOptions().GetMode());
				encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
				encoderParameters.Param[2] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.LastFrame);
			}
			else
			{
				encoderParameters = new EncoderParameters(2);
				encoderParameters.Param[0] = new EncoderParameter(Encoder.Compression, (int)GetContext().GetOptions().GetMode());
				encoderParameters.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
			}
			tiffImage.SaveAdd(pageBitmap, encoderParameters);
		}
		// Each page bitmap is disposed once written, and OnBeforeRender replaces the field with
		// the next page's bitmap.
		pageBitmap.Dispose();
	}
}
