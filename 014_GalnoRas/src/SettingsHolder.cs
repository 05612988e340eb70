/*
 * Stores the converter settings given at construction in a read-only field.
 */
using GalnoRas.Conversion;

internal sealed class SettingsHolder : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    public SettingsHolder(ConverterSettings settings)
    {
        this.settings = settings;
    }
}
