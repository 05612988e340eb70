/*
 * Runs after conversion. It takes the converted document and the convert options, and writes onto
 * the document's Info only the PDF metadata fields that the options actually set. All other fields
 * keep whatever conversion produced.
 */
using System;
using System.Threading;
using DraneZo;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Copies document metadata from PDF convert options onto an DraneZo document after conversion.
/// </summary>
internal sealed class PdfInfoCopier : ConversionHandler, IDocumentProcessor
{
	public PdfInfoCopier()
	{
	}

	/// <summary>
	/// Returns the input untouched unless the document is a PdfAttachmentExporter and the options
	/// are PdfConvertOptions. Otherwise it changes Info in place and returns the same object.
	/// Strings are copied only when non-empty, so an Author of "" keeps the existing author.
	/// </summary>
	public IDocument ApplyDocumentInfo(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
	{
		PdfAttachmentExporter pdfDocument = document as PdfAttachmentExporter;
		PdfConvertOptions pdfConvertOptions = options as PdfConvertOptions;
		if (pdfDocument == null || pdfConvertOptions == null)
		{
			return document;
		}
		DocumentInfo info = pdfDocument.GetDocument().Info;
		PdfDocumentInfo documentInfo = pdfConvertOptions.PdfOptions.DocumentInfo;
		if (!string.IsNullOrEmpty(documentInfo.Author))
		{
			info.Author = documentInfo.Author;
		}
		// Dates and time zones are nullable and copied only when they have a value.
		DateTime? creationDate = documentInfo.CreationDate;
		if (creationDate != null)
		{
			info.CreationDate = documentInfo.CreationDate.Value;
		}
		TimeSpan? creationTimeZone = documentInfo.CreationTimeZone;
		if (creationTimeZone != null)
		{
			info.CreationTimeZone = documentInfo.CreationTimeZone.Value;
		}
		if (!string.IsNullOrEmpty(documentInfo.Creator))
		{
			info.Creator = documentInfo.Creator;
		}
		if (!string.IsNullOrEmpty(documentInfo.Keywords))
		{
			info.Keywords = documentInfo.Keywords;
		}
		// The local variables declared for the creation date and time zone are reused here for the
		// modification date and time zone.
		creationDate = documentInfo.ModDate;
		if (creationDate != null)
		{
			info.ModDate = documentInfo.ModDate.Value;
		}
		creationTimeZone = documentInfo.ModTimeZone;
		if (creationTimeZone != null)
		{
			info.ModTimeZone = documentInfo.ModTimeZone.Value;
		}
		if (!string.IsNullOrEmpty(documentInfo.Producer))
		{
			info.Producer = documentInfo.Producer;
		}
		if (!string.IsNullOrEmpty(documentInfo.Subject))
		{
			info.Subject = documentInfo.Subject;
		}
		if (!string.IsNullOrEmpty(documentInfo.Title))
		{
			info.Title = documentInfo.Title;
		}
		return pdfDocument;
	}
}
