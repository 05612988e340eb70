/*
 * Pipeline step that passes a document through a ConversionContext only when the options are
 * ImageConvertOptions with UsePdf set. Any other options return the same instance, which the
 * pipeline then keeps rather than disposes. The explicit Transform forwards to ApplyImageToPdf so
 * the step can sit in a processor list.
 */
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

    public IDocument ApplyImageToPdf(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken = default(CancellationToken))
    {
        var imageConvertOptions = convertOptions as ImageConvertOptions;
        if (imageConvertOptions == null)
        {
            return document;
        }

        if (!imageConvertOptions.UsePdf)
        {
            return document;
        }

        var f = new ConversionContext(_converterSettings, false);

        return f.Transform(document, convertOptions, cancellationToken);
    }

    IDocument IDocumentProcessor.Transform(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken)
    {
        return ApplyImageToPdf(document, convertOptions, cancellationToken);
    }
}
