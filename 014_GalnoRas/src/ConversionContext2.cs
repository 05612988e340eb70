using GalnoRas.Conversion;

internal sealed class ConversionContext2 : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConversionContext2"/> class.
    /// </summary>
    /// <param name="settings">The converter settings.</param>
    public ConversionContext2(ConverterSettings settings)
    {
        // The settings are only stored here; nothing in this class reads them.
        this.settings = settings;
    }
}
