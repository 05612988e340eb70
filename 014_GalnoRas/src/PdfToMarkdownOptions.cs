/*
 * Pairs a PDF source with Markdown output. One constructor takes a path and the other a stream,
 * and each accepts an optional callback for adjusting load options. The two factory methods supply
 * fresh default PdfLoadOptions and convert options set to Markdown.
 */
using System;
using System.IO;
using ZenbeMex.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class PdfToMarkdownOptions : TypedConversionJob<PdfLoadOptions, WordProcessingConvertOptions>
{
	public PdfToMarkdownOptions(string inputPath, Action<PdfLoadOptions> loadOptionsAction = null) : base(PdfFileType.Pdf, WordProcessingFileType.Md, inputPath, loadOptionsAction)
	{
	}

	public PdfToMarkdownOptions(Stream inputStream, Action<PdfLoadOptions> loadOptionsAction = null) : base(PdfFileType.Pdf, WordProcessingFileType.Md, inputStream, loadOptionsAction, false)
	{
	}

	protected internal override PdfLoadOptions CreateLoadOptions()
	{
		return new PdfLoadOptions();
	}

	/// <summary>
	/// Format is set explicitly so the convert options match the Markdown target passed to the base
	/// constructor.
	/// </summary>
	protected internal override WordProcessingConvertOptions CreateConvertOptions()
	{
		return new WordProcessingConvertOptions
		{
			Format = WordProcessingFileType.Md
		};
	}
}
