/// <summary>
/// Keeps the converter settings passed at construction in a private read-only field.
/// </summary>
internal sealed class SettingsHolder5 : ContentSegment, IDocumentProcessor
{
    private readonly GalnoRas.Conversion.ConverterSettings settings;

    public SettingsHolder5(GalnoRas.Conversion.ConverterSettings settings)
    {
        this.settings = settings;
    }
}
