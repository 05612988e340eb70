/*
 * Pipeline with ten handlers, one segment and one step. Only PagedImageConverter and
 * EBookConverter5 receive settings, read lazily as each is reached.
 */
using System.Collections.Generic;

internal sealed class FormatProvider : ConversionPipeline2
{
    public override IEnumerable<ConversionHandler> jcs()
    {
        // This handler list matches ImageConversionProvider's, except that
        // PageNumberingPostProcessor comes first here where that list has PageRangeFilter.
        yield return new PageNumberingPostProcessor();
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
        yield return new WebZoomProcessor();
    }
}
