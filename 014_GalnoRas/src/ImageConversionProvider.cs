/*
 * Pipeline whose ten handlers, single EBookConverter5 segment and four steps are yielded lazily in
 * a fixed order. PageRangeFilter, PagedImageConverter and the three image converters receive
 * settings.
 */
using System.Collections.Generic;

internal sealed class ImageConversionProvider : ConversionPipeline2
{
    public override IEnumerable<ConversionHandler> jcs()
    {
        // Unlike FormatProvider, this handler list starts with a settings-driven PageRangeFilter
        // rather than PageNumberingPostProcessor.
        yield return new PageRangeFilter(this.GetSettings());
        yield return new PagedImageConverter(this.GetSettings());
        yield return new ConversionRouter();
        yield return new WatermarkStamper();
        yield return new ZoomConverter();
        yield return new GrayscaleProcessor();
        yield return new RotationHandlers();
        yield return new PdfOptimizer();
        yield return new Divider();
        yield return new EncryptionConverter();
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new EBookConverter5(this.GetSettings());
    }

    public override IEnumerable<ConversionStep> jct()
    {
        // The steps end with EmptySettings, which takes no settings, after the three
        // settings-driven image converters.
        yield return new ImagePassthroughConverter(this.GetSettings());
        yield return new OcrImageConverter(this.GetSettings());
        yield return new ImageVectorizationConverter(this.GetSettings());
        yield return new EmptySettings();
    }
}
