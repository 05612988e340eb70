/*
 * Sets up a pipeline of five handlers, one SettingsHolder segment and four steps. The step list is
 * the same as ConverterOptionsProvider's, ending with EmptySettings.
 */
using System.Collections.Generic;

internal sealed class ImageFileTypeProvider : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        yield return new PageRangeFilter(GetSettings());
        yield return new PagedImageConverter(GetSettings());
        // WatermarkApplier appears here instead of the WatermarkStamper used by the ten-handler
        // lists, and no ConversionRouter is included.
        yield return new WatermarkApplier();
        yield return new ZoomConverter();
        yield return new EncryptionConverter();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new SettingsHolder(GetSettings());
    }

    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new ImagePassthroughConverter(GetSettings());
        yield return new OcrImageConverter(GetSettings());
        yield return new ImageVectorizationConverter(GetSettings());
        yield return new EmptySettings();
    }
}
