/*
 * Provides a fixed pair of handlers, newly constructed on every enumeration.
 */
using System.Collections.Generic;

internal static class ExtensionMapProvider
{
    internal static IEnumerable<ConversionHandler> GetHandlers()
    {
        yield return new DefaultOptionSet();
        yield return new ConversionRouter();
    }
}
