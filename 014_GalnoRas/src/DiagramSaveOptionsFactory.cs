/*
 * Builds the Aspose.Diagram save options for a diagram conversion. The requested DiagramFileType
 * is looked up in a table of ten formats to pick the save format, and any type not listed throws
 * FileTypeNotSupportedException. A non-empty default font from the base class's load options (fyi)
 * and the auto-fit flag from the convert options are also carried over.
 */
using System.Collections.Generic;
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class DiagramSaveOptionsFactory : ImageConverterBase<Aspose.Diagram.Diagram, DiagramSaveOptions>
{
    public DiagramSaveOptionsFactory(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
    {
    }

    public override DiagramSaveOptions CreateSaveOptions(Aspose.Diagram.Diagram convertible, ConvertOptions convertOptions)
    {
        // The table is rebuilt on each call; adding a target format means adding its pair here as
        // well.
        Dictionary<DiagramFileType, SaveFileFormat> formats = new Dictionary<DiagramFileType, SaveFileFormat>()
                                                              {
                                                                  { DiagramFileType.Vsdx, SaveFileFormat.Vsdx },
                                                                  { DiagramFileType.Vdx, SaveFileFormat.Vdx },
                                                                  { DiagramFileType.Vsdm, SaveFileFormat.Vsdm },
                                                                  { DiagramFileType.Vssm, SaveFileFormat.Vssm },
                                                                  { DiagramFileType.Vssx, SaveFileFormat.Vssx },
                                                                  { DiagramFileType.Vstm, SaveFileFormat.Vstm },
                                                                  { DiagramFileType.Vstx, SaveFileFormat.Vstx },
                                                                  { DiagramFileType.Vsx, SaveFileFormat.Vsx },
                                                                  { DiagramFileType.Vtx, SaveFileFormat.Vtx },
                                                                  { DiagramFileType.Vsd, SaveFileFormat.Vsd },
                                                              };
        var diagramSaveOptions = new Aspose.Diagram.Saving.DiagramSaveOptions();
        // When fyi is null or not a DiagramLoadOptions, a new default instance is used, so the
        // font step below depends only on that default.
        var diagramLoadOptions = fyi as DiagramLoadOptions ?? new DiagramLoadOptions();
        // A null or empty font leaves DiagramSaveOptions with its own default font.
        if (!string.IsNullOrEmpty(diagramLoadOptions.DefaultFont)) diagramSaveOptions.DefaultFont = diagramLoadOptions.DefaultFont;
        // A direct cast, so any convertOptions that is not a DiagramConvertOptions throws
        // InvalidCastException before a format is chosen.
        var diagramOptions = (DiagramConvertOptions)convertOptions;
        var format = diagramOptions.Format;
        // For example, Vsdx maps to SaveFileFormat.Vsdx, while a type missing from the table
        // throws; a null Format makes ContainsKey throw ArgumentNullException.
        if (formats.ContainsKey(format))
        {
            diagramSaveOptions.SaveFormat = formats[format];
        }
        else
        {
            throw new FileTypeNotSupportedException(format);
        }
        diagramSaveOptions.AutoFitPageToDrawingContent = diagramOptions.AutoFitPageToDrawingContent;
        return diagramSaveOptions;
    }
}
