/*
 * Builds SVG save options for a diagram and copies the default font from the load options when one
 * is set.
 */
#pragma warning disable 1591

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class DiagramSvgOptionsConverter : ImageConverterBase<Aspose.Diagram.Diagram, Aspose.Diagram.Saving.SVGSaveOptions>
{
	public DiagramSvgOptionsConverter(LoadOptions loadOptions)
		: base(loadOptions)
	{
	}

	public override Aspose.Diagram.Saving.SVGSaveOptions CreateSvgOptions(Aspose.Diagram.Diagram diagram, ConvertOptions convertOptions)
	{
		var saveOptions = new Aspose.Diagram.Saving.SVGSaveOptions();
		// If LoadOptions is not DiagramLoadOptions, a new default instance is used so the font
		// check still has an object to read.
		var diagramLoadOptions = LoadOptions is DiagramLoadOptions ? (DiagramLoadOptions)LoadOptions : new DiagramLoadOptions();

		// A null or empty font leaves the save options' own default in place.
		if (!string.IsNullOrEmpty(diagramLoadOptions.DefaultFont))
		{
			saveOptions.DefaultFont = diagramLoadOptions.DefaultFont;
		}

		return saveOptions;
	}
}
