/*
 * Converts a single PDF into one or more Word outputs. Process accepts only PdfToWordOptions and
 * passes them to ConvertDocument. That method loads input 0 with the WordConversion flag and saves
 * the same Document once per output using the options' DocSaveOptions, adding a FileResult or
 * StreamResult for each saved output.
 */
using System;
using System.IO;

namespace DraneZo.Plugins;

public sealed class PdfWord : IPlugin, IDisposable
{
	public ResultContainer Process(IPluginOptions options)
	{
		if (options == null)
		{
			throw new ArgumentException("Please, provide options for plugin.", "options");
		}
		PdfToWordOptions pdfToWordOptions = options as PdfToWordOptions;
		if (pdfToWordOptions == null)
		{
			throw new InvalidOperationException("Options are not PdfToWordOptions.");
		}
		return ConvertDocument(pdfToWordOptions);
	}

	public void Dispose()
	{
	}

	private ResultContainer ConvertDocument(PdfToWordOptions options)
	{
		ResultContainer resultContainer = new ResultContainer();
		string empty = string.Empty;
		Stream stream = null;
		// Only the first input is read; any further inputs are ignored.
		Stream stream2 = options.GetInputStream(0);
		Document document = LoadDocument(stream2);
		if (document == null)
		{
			return resultContainer;
		}
		try
		{
		// Outputs whose DataType is neither File nor Stream are passed over and add no result.
		foreach (IDataSource output in options.Outputs)
		{
			switch (output.DataType)
			{
			case DataType.File:
			{
				if (output is FileDataSource)
				{
					empty = (output as FileDataSource).Path;
				}
				document.Save(empty, (SaveOptions)options.GetDocSaveOptions());
				IOperationResult iOperationResult2 = new FileResult((output as FileDataSource).Path);
				resultContainer.ResultCollection.Add(iOperationResult2);
				break;
			}
			case DataType.Stream:
			{
				if (output is StreamDataSource)
				{
					stream = (output as StreamDataSource).Data;
				}
				// The stream output is neither closed nor rewound here; the same stream object is
				// handed back in the StreamResult.
				document.Save(stream, (SaveOptions)options.GetDocSaveOptions());
				IOperationResult iOperationResult = new StreamResult(stream);
				resultContainer.ResultCollection.Add(iOperationResult);
				break;
			}
			}
		}
		}
		finally
		{
			// The document is disposed whether or not a Save throws.
			document.Dispose();
		}
		return resultContainer;
	}

	/// <summary>
	/// The WordConversion flag is set before any Save call is made on the document.
	/// </summary>
	private Document LoadDocument(Stream input)
	{
		Document document = new Document(input);
		document.SetFlags(DocumentFlags.WordConversion);
		return document;
	}
}
