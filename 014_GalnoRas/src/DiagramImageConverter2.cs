using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

/// <summary>
/// Represents diagram to image converter
/// </summary>
internal sealed class DiagramImageConverter2 : ImageConverterBase<Aspose.Diagram.Diagram, Aspose.Diagram.Saving.ImageSaveOptions>
{
    /// <summary>
    /// Initializes new instance of <see cref="DiagramImageConverter2"/> class
    /// </summary>
    public DiagramImageConverter2(LoadOptions loadOptions)
        : base(loadOptions)
    {
    }

    /// <summary>
    /// Prepare save options for diagram document source
    /// </summary>
    public override Aspose.Diagram.Saving.ImageSaveOptions CreateSaveOptions(Aspose.Diagram.Diagram source, ConvertOptions convertOptions)
    {
        var saveOptions = new Aspose.Diagram.Saving.ImageSaveOptions(Aspose.Diagram.SaveFileFormat.Emf);

        // When the load options are not diagram-specific, a default DiagramLoadOptions is used so
        // that DefaultFont is still read without a null check.
        var diagramLoadOptions = LoadOptions is DiagramLoadOptions ? (DiagramLoadOptions)LoadOptions : new DiagramLoadOptions();
        // An empty or null DefaultFont leaves the save options' own font default in place.
        if (!string.IsNullOrEmpty(diagramLoadOptions.DefaultFont))
        {
            saveOptions.DefaultFont = diagramLoadOptions.DefaultFont;
        }
        return saveOptions;
    }
}
