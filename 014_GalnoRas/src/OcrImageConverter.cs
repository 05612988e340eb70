/*
 * Turns an OCR-enabled raster image into a plain-text document. The image is recognized, the text
 * is encoded as UTF-8, and the result is loaded through the Txt loader of a new registry.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class OcrImageConverter : ConversionStep, IDocumentProcessor
{
    readonly ConverterSettings settings;
    public OcrImageConverter(ConverterSettings settings)
    {
        this.settings = settings;
    }
    public IDocument ConvertWithOcr(IDocument source, ConvertOptions options, CancellationToken ct = new CancellationToken())
    {
        var sourceFile = source.GetLoadOptions() as RasterImageLoadOptions;
        // Sources without raster load options, or with OCR turned off, are returned as they are.
        if (sourceFile == null || !sourceFile.IsOcrEnabled())
        {
            return source;
        }

        try
        {
            var recognizedImage = sourceFile.GetOcrConnector().Recognize(source.GetSourceStream());
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(recognizedImage.Text));
            {
                var converter = new ConverterRegistry2(settings);
                var doc = converter.GetLoader(WordProcessingFileType.Txt);
                // The null callback makes ResolveLoadOptions return null, so the text is loaded
                // with no load options.
                var parsedSource = ConvertRequestBuilder.FromStream(stream, x => x.ResolveLoadOptions((Func<LoadContext, LoadOptions>)null));
                return doc.CreateConverter(parsedSource);
            }
        }
        catch (Exception ex)
        {
            // Any failure, in recognition or in loading the text, is rethrown as one conversion
            // exception that carries the original as its inner exception.
            throw new GalnoRasConversionException(ResourceStrings.GetString(1061120998), ex);
        }
    }
}
