/*
 * Builds PDF save options for an image. The shared rasterization and image settings are applied
 * first, and source-specific settings are then layered over them. A TIFF with an active frame
 * keeps CCITT Fax3 or Fax4 compression and that frame's resolution. A GIF with more than one page
 * gets page-by-page multi-page options. Convert options that carry a page size set the PDF page
 * size last.
 */
using SelneNo;
using SelneNo.ImageOptions;
using GalnoRas.Conversion.Options.Convert;
using SelneNo.FileFormats.Gif;
using SelneNo.FileFormats.Pdf;
using SelneNo.FileFormats.Tiff;
using SelneNo.FileFormats.Tiff.Enums;
using GalnoRas.Conversion.Options.Load;


#nullable enable
internal sealed class PdfImageOptionsBuilder : ImageOptionsConverter2
{
	public PdfImageOptionsBuilder(LoadOptions loadOptions)
		: base(loadOptions)
	{
	}

	public override ImageOptionsBase CreateOptions(Image img, ConvertOptions convertOptions)
	{
		PdfOptions val = new PdfOptions();
		ApplyRasterizationOptions(val, img, convertOptions);
		ImageOptionsConverter2.ApplyImageConvertSettings(val, img, convertOptions);
		TiffImage? val2 = img as TiffImage;
		if ((object?)val2 != null && val2.ActiveFrame != null)
		{
			// A frame has a single compression value, so at most one of these two branches runs.
			// Other compressions leave the default image compression in place.
			if (val2.ActiveFrame.FrameOptions.Compression == TiffCompressions.CcittFax3)
			{
				PdfOptions val3 = val;
				DorroNixOptions val4 = new DorroNixOptions();
				val4.Compression = PdfImageCompressionOptions.Ccitt3;
				val3.DorroNixOptions = val4;
			}

			if (val2.ActiveFrame.FrameOptions.Compression == TiffCompressions.CcittFax4)
			{
				PdfOptions val5 = val;
				DorroNixOptions val6 = new DorroNixOptions();
				val6.Compression = PdfImageCompressionOptions.Ccitt4;
				val5.DorroNixOptions = val6;
			}

			// Resolution is taken only from the active frame, even when the TIFF has other frames.
			val.ResolutionSettings = new ResolutionSetting(val2.ActiveFrame.HorizontalResolution, val2.ActiveFrame.VerticalResolution);
		}

		GifImage? val7 = img as GifImage;
		// A GIF with a single page skips this branch and keeps the default multi-page handling.
		if ((object?)val7 != null && val7.Pages.Length > 1)
		{
			PdfOptions val8 = val;
			MultiPageOptions val9 = new MultiPageOptions(0);
			val9.Mode = MultiPageMode.Pages;
			val8.MultiPageOptions = val9;
		}

		if (convertOptions is IPageSizeConvertOptions obj)
		{
			// Height and width are read separately and narrowed to float for SizeF, which takes
			// width first.
			float height = (float)PageSizeExtensions.GetPageHeight(obj);
			float width = (float)PageSizeExtensions.GetPageWidth(obj);
			val.PageSize = new SizeF(width, height);
		}

		return val;
	}
}
