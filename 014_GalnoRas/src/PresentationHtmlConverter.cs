/*
 * Builds Aspose.Slides HTML export options for a presentation. They use a custom formatter driven
 * by a ResponsiveHtmlController and delete cropped picture areas. Hidden-slide and notes or
 * comments layout settings come from the presentation load options.
 */
using Aspose.Slides.Export;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class PresentationHtmlConverter : ImageConverterBase<Aspose.Slides.Presentation, HtmlOptions>
{
    public PresentationHtmlConverter(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    public override HtmlOptions BuildHtmlOptions(Aspose.Slides.Presentation document, ConvertOptions options)
    {
        var controller = new ResponsiveHtmlController();
        var htmlOptions = new HtmlOptions
        {
            DeletePicturesCroppedAreas = true,
            HtmlFormatter = HtmlFormatter.CreateCustomFormatter(controller)
        };

        // Falls back to new default PresentationLoadOptions when LoadOptions is null or of another
        // type.
        var loadOptions = this.LoadOptions as PresentationLoadOptions ?? new PresentationLoadOptions();
        htmlOptions.ShowHiddenSlides = loadOptions.ShowHiddenSlides;
        htmlOptions.SlidesLayoutOptions = SlideExporter.BuildNotesCommentsOptions(loadOptions);
        return htmlOptions;
    }
}
