/*
 * Declares conversions from every type VcfLoader.CanLoad lists to PDF. The whole contact list is
 * written as one output, and page-by-page writing always throws.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class VcfToPdfSaver : ConverterBase<VcfDocument, PdfConvertOptions>
{
	public VcfToPdfSaver(ConversionRequest request) : base(request)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<VcfDocument, PdfConvertOptions>.CreateSourceTargetPairs(VcfLoader.CanLoad, new FileType[]
	{
		PdfFileType.Pdf
	});

	/// <summary>
	/// Passes every loaded contact to ContactExporter in a single call.
	/// </summary>
	protected override void WriteOutput(VcfDocument document, Stream output, CancellationToken cancellationToken = default(CancellationToken))
	{
		ContactExporter.SaveContactsPdf(output, document.GetDocument());
	}

	/// <summary>
	/// Single-page output is rejected with NotSupportedException, whatever pageNumber is.
	/// </summary>
	protected override void WritePage(VcfDocument document, Stream output, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
	{
		throw new NotSupportedException(ResourceStrings.GetString(1061102766));
	}
}
