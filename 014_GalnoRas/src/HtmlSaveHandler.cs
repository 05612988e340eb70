/*
 * Declares conversions from every type EmailLoader.CanLoad lists to HTM, HTML, MHT and MHTML. The
 * only member overridden here is page-by-page writing, and it always throws.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class HtmlSaveHandler : ConverterBase<EmailDocumentLoader, WebConvertOptions>
{
	public HtmlSaveHandler(ConversionRequest request) : base(request)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<EmailDocumentLoader, WebConvertOptions>.CreateSourceTargetPairs(EmailLoader.CanLoad, new FileType[]
	{
		WebFileType.Htm,
		WebFileType.Html,
		WebFileType.Mht,
		WebFileType.Mhtml
	});

	/// <summary>
	/// Any request to write a single page ends in NotSupportedException, whatever the page number.
	/// </summary>
	protected override void WritePage(EmailDocumentLoader document, Stream output, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
	{
		throw new NotSupportedException(ResourceStrings.GetString(1061102738));
	}
}
