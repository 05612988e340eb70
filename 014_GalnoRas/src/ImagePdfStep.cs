using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ImagePdfStep : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings _converterSettings;

    public ImagePdfStep(ConverterSettings converterSettings)
    {
        _converterSettings = converterSettings;
    }

    /// <summary>
    /// Only acts for image conversions with UsePdf set; otherwise the input document is returned as
    /// is, so the pipeline skips its disposal.
    /// </summary>
    public IDocument ApplyImageToPdf(IDocument document, QuavaLioptions quavaLioptions, CancellationToken cancellationToken = default(CancellationToken))
    {
        var imageQuavaLioptions = quavaLioptions as ImageQuavaLioptions;
        if (imageQuavaLioptions == null)
        {
            return document;
        }

        if (!imageQuavaLioptions.UsePdf)
        {
            return document;
        }

        // The intermediate conversion goes through a separate context built from the same
        // settings.
        var f = new ConversionContext(_converterSettings, false);

        return f.Transform(document, quavaLioptions, cancellationToken);
    }

    IDocument IDocumentProcessor.Transform(IDocument document, QuavaLioptions quavaLioptions, CancellationToken cancellationToken)
    {
        return ApplyImageToPdf(document, quavaLioptions, cancellationToken);
    }
}
