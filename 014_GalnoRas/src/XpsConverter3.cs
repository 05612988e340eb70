using Aspose.Diagram;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Diagram to Xps <see cref="ConverterBase{T0, T1}"/>
/// </summary>
sealed partial class XpsConverter3 : ConverterBase<DiagramDocument, PageDescriptionLanguageConvertOptions>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="XpsConverter3"/> class.
    /// </summary>
    /// <param name="converter"><see cref="ConversionRequest"/></param>
    public XpsConverter3(ConversionRequest converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="KeyValuePair{TKey, TValue}"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = ConverterBase<DiagramDocument, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(VisioConverterSettings.CanLoad, new FileType[] { PageDescriptionLanguageFileType.Xps });

    /// <summary>
    /// Converts page(s) within the specified document instance and saves result into stream.
    /// </summary>
    /// <param name="document"><see cref="DiagramDocument"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WriteOutput(DiagramDocument document, Stream outputStream, System.Threading.CancellationToken cancellationToken = default)
    {
        Diagram diagram = DiagramMasterPages.CreateMasterPages(document.GetDocument());
        global::Aspose.Diagram.Saving.XPSSaveOptions options = GetXPSSaveOptions(diagram);
        diagram.Save(outputStream, options);
    }

    /// <summary>
    /// Converts one page within the specified document instance and saves result into stream.
    /// </summary>
    /// <param name="document"><see cref="DiagramDocument"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="pageNumber">Page number to convert</param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WritePage(DiagramDocument document, Stream outputStream, int pageNumber, System.Threading.CancellationToken cancellationToken = default)
    {
        Diagram diagram = DiagramMasterPages.CreateMasterPage(document.GetDocument(), pageNumber - 1);
        global::Aspose.Diagram.Saving.XPSSaveOptions options = GetXPSSaveOptions(diagram);
        diagram.Save(outputStream, options);
    }
}
