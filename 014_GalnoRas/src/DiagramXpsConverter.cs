/*
 * Builds XPS save options for a diagram, taking the default font from the diagram load options.
 */
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using Aspose.Diagram.Saving;

internal sealed class DiagramXpsConverter:ImageConverterBase<Aspose.Diagram.Diagram,XPSSaveOptions>{
  public DiagramXpsConverter(LoadOptions loadOptions):base(loadOptions){}

public override XPSSaveOptions BuildSaveOptions(Aspose.Diagram.Diagram diagram,ConvertOptions convertOptions)
  {
    var options=new XPSSaveOptions();
    // When the load options are of another type, a new DiagramLoadOptions is used in their place.
    var loadOptions=SourceLoadOptions is DiagramLoadOptions concreteOptions?concreteOptions:new DiagramLoadOptions();
// A null or empty font leaves the save options' own default font as it is.
if(!string.IsNullOrEmpty(loadOptions.DefaultFont))
options.DefaultFont=loadOptions.DefaultFont;
return options;}}
