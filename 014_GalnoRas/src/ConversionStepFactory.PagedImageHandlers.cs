/*
 * Yields five handlers in a fixed order, starting with a PagedImageConverter built from the given
 * settings; the other four take no settings.
 */
using System.Collections.Generic;

internal static partial class ConversionStepFactory
{
    public static IEnumerable<ConversionHandler> jjv(IDocuments settings)
    {
        yield return new PagedImageConverter(settings);
        yield return new PageNumberingPostProcessor2();
        yield return new PageLayoutProcessor();
        yield return new WatermarkProcessor2();
        yield return new ZoomConverter();
    }
}
