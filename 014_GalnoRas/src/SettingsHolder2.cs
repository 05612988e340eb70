/// <summary>
/// Stores the converter settings given at construction in a read-only field.
/// </summary>
internal sealed class SettingsHolder2 : ContentSegment, IDocumentProcessor {
    private readonly GalnoRas.Conversion.ConverterSettings settings;

    public SettingsHolder2(GalnoRas.Conversion.ConverterSettings settings) {
        this.settings = settings;
    }
}
