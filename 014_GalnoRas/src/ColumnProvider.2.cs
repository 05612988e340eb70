/*
 * Builds a fresh, lazily yielded sequence of three handlers, passing the caller's settings only to
 * PagedImageConverter.
 */
using System.Collections.Generic;

internal static class ColumnProvider
{
    public static IEnumerable<ConversionHandler> btx(IDocuments settings)
    {
        yield return new PagedImageConverter(settings);
        yield return new WatermarkHtmlProcessor();
        yield return new ZoomConverter();
    }
}
