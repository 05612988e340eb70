using System.Text;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Called once per page. Page 1 opens a multi-frame TIFF on the output stream, later pages add
/// frames to it, and FinishSave closes it.
/// </summary>
internal sealed class TiffImageWriter :
ManagedResourceBase
{
	private System.Drawing.Image m_multipage_image;
	internal override void ReleaseUnmanagedResources(bool disposing)
	{
		if (((disposing) 
			&& (m_multipage_image != null))) 
		{
		m_multipage_image.Dispose();
		}
		base.ReleaseUnmanagedResources(disposing);
	}
	private ImageCodecInfo Get_Encoder(string mimeType)
	{
		foreach (ImageCodecInfo codec in  ImageCodecInfo.GetImageEncoders())
		{
		if (codec.MimeType == mimeType)
		{
		return codec;
		}
		}
		return null;
	}
	[System.Runtime.CompilerServices.SpecialName]
	internal override SettingsBuilder<RenderTarget.Format, RenderOptions>.Parameters CreateSettings()
	{
		SettingsBuilder<RenderTarget.Format, RenderOptions>.Parameters parameters 
			= new SettingsBuilder<RenderTarget.Format, RenderOptions>.Parameters();
		parameters.SetMode(SettingsBuilder<RenderTarget.Format, RenderOptions>.Mode.Default);
		return parameters;
	}
	internal override void WriteToStream()
	{
		// Resolution is set in dpi only when either axis is measured in inches.
		if (GetContext().GetOptions().GetPageSetup().GetResolution().GetUnits().GetHorizontalUnit().GetKind() == ResolutionUnit.Inch
			|| GetContext().GetOptions().GetPageSetup().GetResolution().GetUnits().GetVerticalUnit().GetKind() == ResolutionUnit.Inch) 
		{
		GetBitmap().SetResolution((float)GetContext().GetOptions().GetHorizontalResolution().GetValue(ResolutionUnit.Dpi)
		, (float)GetContext().GetOptions().GetVerticalResolution().GetValue(ResolutionUnit.Dpi));
		}
		// Page 1 must come first, since later pages append to the image it creates.
		if (Pipeline<RenderTarget.Format, RenderOptions>.Helper.GetPageNumber(GetContext()) == 1)
		{
		// Re-encoding as TIFF and reloading gives an image that accepts SaveAdd. The memory stream
		// stays open because an image loaded from a stream needs that stream for its lifetime.
		System.IO.MemoryStream firstPageStream = new System.IO.MemoryStream();
		GetBitmap().Save(firstPageStream,System.Drawing.Imaging.ImageFormat.Tiff);
		m_multipage_image 
			= System.Drawing.Image.FromStream(firstPageStream);
		ImageCodecInfo tiffCodec 
			= Get_Encoder("image/tiff");
		System.Drawing.Imaging.EncoderParameters firstParameters 
			= new EncoderParameters(2);
		firstParameters.Param[0] 
			= new EncoderParameter(System.Drawing.Imaging.Encoder.Compression
			, (int)GetContext().GetOptions().GetCompression());
		firstParameters.Param[1] 
			= new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
		m_multipage_image.Save(GetContext().GetOutputStream(),tiffCodec
		,firstParameters);
		}
		else
		{
		System.Drawing.Imaging.EncoderParameters pageParameters 
			= new EncoderParameters(2);
		pageParameters.Param[0] 
			= new EncoderParameter(System.Drawing.Imaging.Encoder.Compression
			, (int)GetContext().GetOptions().GetCompression());
		pageParameters.Param[1] 
			= new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
		System.IO.MemoryStream pageStream = new System.IO.MemoryStream();
		GetBitmap().Save(pageStream,System.Drawing.Imaging.ImageFormat.Tiff);
		System.Drawing.Image pageImage 
			= System.Drawing.Image.FromStream(pageStream);
		try
		{
		m_multipage_image.SaveAdd(pageImage,pageParameters);
		}
		finally
		{
		if (pageImage != null)
		{
		pageImage.Dispose();
		}
		}
		}
		// The graphics and bitmap serve one page only and are released once it is written.
		GetGraphics().Dispose();
		GetBitmap().Dispose();
	}
	internal override void FinishSave()
	{
		if (m_multipage_image != null)
		{
		EncoderParameters flushParameters 
			= new EncoderParameters(1);
		flushParameters.Param[0] 
			= new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag
			, (long)EncoderValue.Flush);
		// The Flush flag completes the multi-frame file. Clearing the field makes a second call do
		// nothing and keeps disposal from releasing the image twice.
		m_multipage_image.SaveAdd(flushParameters);
		m_multipage_image.Dispose();
		m_multipage_image = null;
		}
	}
}
