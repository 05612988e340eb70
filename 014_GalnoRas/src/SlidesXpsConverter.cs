/*
 * Builds XPS save options for presentations, carrying over only the hidden-slides setting from the
 * load options.
 */
using Aspose.Slides;
using Aspose.Slides.Export;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class SlidesXpsConverter : ImageConverterBase<Presentation, XpsOptions>
{
	public SlidesXpsConverter(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
	{
	}

	public override XpsOptions CreateXpsOptions(Presentation context, ConvertOptions saveOptions)
	{
		XpsOptions xpsOptions = new XpsOptions();
		// When fyi is not PresentationLoadOptions, including when it is null, a default instance
		// supplies the ShowHiddenSlides value.
		PresentationLoadOptions presentationLoadOptions = (fyi is PresentationLoadOptions) ? ((PresentationLoadOptions)fyi) : new PresentationLoadOptions();
		xpsOptions.ShowHiddenSlides = presentationLoadOptions.ShowHiddenSlides;
		return xpsOptions;
	}
}
