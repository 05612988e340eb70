/*
 * Keeps the given ConverterSettings in a private read-only field and adds no other members.
 */
using GalnoRas.Conversion;

internal sealed class SettingsHolder3 : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    public SettingsHolder3(ConverterSettings settings)
    {
        this.settings = settings;
    }
}
