/*
 * Supplies a fixed chain of nine handlers, from page-range filtering through to encryption, plus
 * one settings-based segment and no steps.
 */
using System.Collections.Generic;

internal sealed partial class CadConversions : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        // Handlers are yielded in this order. Only the page-range filter is given the settings;
        // the others are created without arguments.
        yield return new PageRangeFilter(GetSettings());
        yield return new ConversionRouter();
        yield return new WatermarkStamper();
        yield return new ZoomConverter();
        yield return new GrayscaleProcessor();
        yield return new RotationHandlers();
        yield return new PdfOptimizer();
        yield return new Divider();
        yield return new EncryptionConverter();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new SettingsHolder2(GetSettings());
    }

    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield break;
    }
}
