/*
 * Exposes the conversion handlers derived from a settings object as an enumerable, backed by a
 * dedicated enumerator that holds those settings.
 */
using System.Collections.Generic;

internal static partial class ColumnProvider
{
    public static global::System.Collections.Generic.IEnumerable<ConversionHandler> EnumerateSettings(GalnoRas.Conversion.ConverterSettings settings)
    {
        return new ColumnProvider.ColumnEntryEnumerator(-2) { Settings = settings };
    }
}
