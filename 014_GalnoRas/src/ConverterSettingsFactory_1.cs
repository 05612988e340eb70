using System.Collections.Generic;
using GalnoRas.Conversion;

/// <summary>
/// Enumerates conversion handlers for the given converter settings.
/// </summary>
internal static partial class ConverterSettingsFactory
{
    public static IEnumerable<ConversionHandler> EnumerateItems(ConverterSettings settings)
    {
        // Lazy enumerator; the settings are read only when it is enumerated.
        return new SettingsIterator(-2) { settings = settings };
    }
}
