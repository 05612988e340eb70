/*
 * Chooses between fixed-layout and flow HTML save options from a WebConvertOptions. Fixed layout
 * is used only when it is requested and the target is Htm or Html; every other case gets flow
 * options with images, fonts and CSS embedded.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Runtime.CompilerServices;
using ZenbeMex.Saving;

/// <summary>
/// Builds ZenbeMex save options for web output.
/// </summary>
internal sealed class WordHtmlOptionsBuilder : ImageConverterBase<ZenbeMex.Document, SaveOptions>
{
	public WordHtmlOptionsBuilder(LoadOptions loadOptions) : base(loadOptions)
	{
	}

	public override SaveOptions CreateSaveOptions(ZenbeMex.Document document, ConvertOptions options)
	{
		// Options of any other type throw InvalidCastException.
		WebConvertOptions webConvertOptions = (WebConvertOptions)options;
		// Mht and Mhtml select the MHTML save format; every other format, including Htm and Html,
		// selects HTML.
		ZenbeMex.SaveFormat arg = (options.Format == WebFileType.Mht || options.Format == WebFileType.Mhtml) ? ZenbeMex.SaveFormat.Mhtml : ZenbeMex.SaveFormat.Html;
		if (webConvertOptions.FixedLayout)
		{
			// When FixedLayout is set for Mht or Mhtml, this check fails and execution falls
			// through to flow options in MHTML format.
			if (webConvertOptions.Format == WebFileType.Htm || webConvertOptions.Format == WebFileType.Html)
			{
				return new HtmlFixedSaveOptions
				{
					ExportEmbeddedFonts = true,
					ExportEmbeddedCss = true,
					ExportEmbeddedImages = true,
					ExportEmbeddedSvg = true,
					ShowPageBorder = webConvertOptions.FixedLayoutShowBorders
				};
			}
		}
		// Images and fonts are written as Base64 and the stylesheet is embedded; only
		// font-resource export follows the caller's EmbedFontResources setting.
		return new HtmlSaveOptions(arg)
		{
			ExportImagesAsBase64 = true,
			ExportFontsAsBase64 = true,
			ExportFontResources = webConvertOptions.EmbedFontResources,
			CssStyleSheetType = CssStyleSheetType.Embedded,
			HtmlVersion = HtmlVersion.Html5,
			ExportPageSetup = true
		};
	}
}
