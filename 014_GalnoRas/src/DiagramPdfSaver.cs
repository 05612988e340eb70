/// <summary>
/// Builds PDF save options for diagram output from the source load options held by the base class.
/// Load options that are not DiagramLoadOptions are replaced by a default instance. A default font
/// is copied only when it is non-empty; otherwise the new PdfSaveOptions keeps its own font
/// setting.
/// </summary>
internal sealed class DiagramPdfSaver : ImageConverterBase<Aspose.Diagram.Diagram, Aspose.Diagram.Saving.PdfSaveOptions>
{
	public DiagramPdfSaver(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions)
		: base(loadOptions)
	{
	}
	public override Aspose.Diagram.Saving.PdfSaveOptions CreateSaveOptions(Aspose.Diagram.Diagram diagram, GalnoRas.Conversion.Options.Convert.ConvertOptions options)
	{
		Aspose.Diagram.Saving.PdfSaveOptions saveOptions = new Aspose.Diagram.Saving.PdfSaveOptions();
		GalnoRas.Conversion.Options.Load.DiagramLoadOptions diagramLoadOptions = sourceLoadOptions as GalnoRas.Conversion.Options.Load.DiagramLoadOptions ?? new GalnoRas.Conversion.Options.Load.DiagramLoadOptions();
		if (!string.IsNullOrEmpty(diagramLoadOptions.DefaultFont))
		{
			saveOptions.DefaultFont = diagramLoadOptions.DefaultFont;
		}
		return saveOptions;
	}
}
