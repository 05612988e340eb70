/*
 * Loads images through SelneNo. The constructor copies a non-empty DefaultFont from image load
 * options into FontSettings.DefaultFontName. GetPageCount2 loads the source stream into the
 * document field. DocumentInfo wraps the loaded document together with its format and size.
 */
using GalnoRas.Conversion.Contracts;
using SelneNo;
using GalnoRas.Conversion.Options.Load;


#nullable enable
/// <summary>
/// Loads raster images through SelneNo.
/// </summary>
internal sealed class ImageDocumentLoader : FrameCountingImage
{
	/// <summary>
	/// With no load settings given, a new ConverterRegistry is passed as the load settings.
	/// </summary>
	internal ImageDocumentLoader(ConvertRequestBuilder builder)
		: this(builder, new ConverterRegistry())
	{
	}

	internal ImageDocumentLoader(ConvertRequestBuilder builder, LoadSettings loadSettings)
		: base(builder, loadSettings)
	{
		BaseImageLoadOptions? val = builder.LoadOptions() as BaseImageLoadOptions;
		// The font is applied only when the load options are image options and name a font. Any
		// other load options leave the default unchanged.
		if (val != null && !string.IsNullOrEmpty(val.DefaultFont))
		{
			FontSettings.DefaultFontName = val.DefaultFont;
		}
	}

	public override void GetPageCount2()
	{
		document = DocumentLoader2.LoadImage(GetSourceStream());
	}

	public override IDocumentInfo DocumentInfo => new ImageDocumentInfo(GetDocument(), Format, Size);
}
