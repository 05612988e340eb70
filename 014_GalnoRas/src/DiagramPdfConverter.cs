/*
 * Writes diagrams that the Visio settings can load to PDF, either whole or one page at a time.
 * Both paths build a diagram through DiagramMasterPages and get PdfSaveOptions from eqj for it
 * before saving to the caller's stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class DiagramPdfConverter : ConverterBase<DiagramDocument, PdfConvertOptions>
{
	public DiagramPdfConverter(ConversionRequest request) : base(request)
	{
	}

	/// <summary>
	/// Pairs every type in VisioConverterSettings.CanLoad with Pdf as the only target.
	/// </summary>
	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(VisioConverterSettings.CanLoad, new FileType[] { PdfFileType.Pdf });

	protected override void WriteOutput(DiagramDocument context, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
	{
		Diagram diagram = DiagramMasterPages.CreateMasterPages(context.GetDocument());
		PdfSaveOptions pdfSaveOptions = eqj(diagram);
		diagram.Save(stream, pdfSaveOptions);
	}

	protected override void WritePage(DiagramDocument context, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
	{
		// Page numbers arrive 1-based and are shifted to 0-based here, so page 1 selects index 0.
		Diagram diagram = DiagramMasterPages.CreateMasterPage(context.GetDocument(), pageNumber - 1);
		PdfSaveOptions pdfSaveOptions = eqj(diagram);
		diagram.Save(stream, pdfSaveOptions);
	}
}
