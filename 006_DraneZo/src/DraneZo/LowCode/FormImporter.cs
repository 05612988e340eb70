/*
 * Imports form field values from JSON into PDF documents, pairing each input with the output at
 * the same index. Process accepts only FormImporterJsonOptions. For each pair, ImportForms opens
 * the JSON as a stream and the PDF as a Document, and marks the document with the FormImporter
 * processing flag. It then imports the JSON through a Form, saves to the matching output, and
 * records a FileResult or StreamResult. The helpers accept only File and Stream data sources and
 * throw for any other type or for a mismatched concrete class.
 */
using System;
using System.IO;
using DraneZo;
using DraneZo.Facades;
namespace DraneZo.LowCode;

public sealed class FormImporter : IPlugin
{
	public ResultContainer Process(IPluginOptions options)
	{
		FormImporterJsonOptions formImporterJsonOptions = default(FormImporterJsonOptions);
		if (options == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(1580930894));
		}
		if (options is FormImporterJsonOptions formImporterJsonOptions2)
		{
			formImporterJsonOptions = formImporterJsonOptions2;
		}
		if (formImporterJsonOptions == null)
		{
			throw new InvalidOperationException(ResourceStrings.GetString(1580930883));
		}
		return ImportForms(formImporterJsonOptions);
	}

	private ResultContainer ImportForms(FormImporterJsonOptions options)
	{
		// Inputs and outputs must match one-to-one; for example, two inputs with one output throws
		// before any document is opened.
		if (options.Inputs.Count != options.Outputs.Count)
		{
			throw new InvalidOperationException(ResourceStrings.GetString(1580930858));
		}
		ResultContainer resultContainer = new ResultContainer();
		for (int i = 0; i < options.Inputs.Count; i++)
		{
			FormJsonImportSource formJsonImportSource = options.Inputs[i];
			IDataSource output = options.Outputs[i];
			Stream stream = OpenJsonStream(formJsonImportSource.JsonSource);
			// A stream opened here from a file path is owned and closed by this loop, while a
			// caller-supplied stream is left open for the caller.
			bool disposeStream = formJsonImportSource.JsonSource.DataType == DataType.File;
			try
			{
				using (Document document = OpenDocument(formJsonImportSource.PdfSource))
				{
					using Form form = new Form(document);
					document.hfne(ProcessingFlags.FormImporter);
					// Rewinds the JSON stream so that a caller-supplied stream that was already
					// read or written is imported from its start; this requires a seekable stream.
					stream.Position = 0L;
					form.ImportJson(stream);
					// Saving happens while the document is still open, and the result is added
					// only after the document is disposed. An exception on this pair skips its
					// result and stops the remaining pairs.
					SaveForm(form, output);
				}
				AddResult(output, resultContainer);
			}
			finally
			{
				if (disposeStream)
				{
					stream.Dispose();
				}
			}
		}
		return resultContainer;
	}

	private static Stream OpenJsonStream(IDataSource source)
	{
		if (source == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(1580931057));
		}
		if (source.DataType == DataType.File)
		{
			if (!(source is FileDataSource fileDataSource))
			{
				throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930954));
			}
			// File.OpenRead gives a new read-only stream, which ImportForms disposes after use.
			return File.OpenRead(fileDataSource.Path);
		}
		if (source.DataType == DataType.Stream)
		{
			if (!(source is StreamDataSource streamDataSource))
			{
				throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930975));
			}
			return streamDataSource.Data;
		}
		throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930960));
	}
    /// <summary>
    /// Opens the PDF from a path or from the caller's stream; the using block in ImportForms
    /// disposes the returned Document.
    /// </summary>
    private static Document OpenDocument(IDataSource source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(1580930981));
        }
        if (source.DataType == DataType.File)
        {
            if (!(source is FileDataSource fileDataSource))
            {
                throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580931006));
            }
            return new Document(fileDataSource.Path);
        }
        if (source.DataType == DataType.Stream)
        {
            if (!(source is StreamDataSource streamDataSource))
            {
                throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930995));
            }
            return new Document(streamDataSource.Data);
        }
        throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930628));
    }

    private static void SaveForm(Form form, IDataSource output)
    {
        FileDataSource fileDataSource = default(FileDataSource);
        StreamDataSource streamDataSource = default(StreamDataSource);
        if (output == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(1580930649));
        }
        if (output.DataType == DataType.File)
        {
            if (!(output is FileDataSource fileDataSource2))
            {
                throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930642));
            }
            fileDataSource = fileDataSource2;
            form.Save(fileDataSource.Path);
        }
        else
        {
            if (output.DataType != DataType.Stream)
            {
                throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930680));
            }
            if (!(output is StreamDataSource streamDataSource2))
            {
                throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930663));
            }
            streamDataSource = streamDataSource2;
            // For a stream output the document is written into the caller's stream, which is
            // neither closed nor rewound here.
            form.Save(streamDataSource.Data);
        }
    }

    private static void AddResult(IDataSource output, ResultContainer resultContainer)
    {
        FileDataSource fileDataSource = default(FileDataSource);
        StreamDataSource streamDataSource = default(StreamDataSource);
        if (output == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(1580930573));
        }
        if (output.DataType == DataType.File)
        {
            if (!(output is FileDataSource fileDataSource2))
            {
                throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930566));
            }
            fileDataSource = fileDataSource2;
            resultContainer.ResultCollection.Add(new FileResult(fileDataSource.Path));
            return;
        }
        // Any non-File output is taken to be a stream, because SaveForm has already rejected other
        // data types for this output.
        if (!(output is StreamDataSource streamDataSource2))
        {
            throw new ArgumentException(ResourceStrings.GetString(1581225136), ResourceStrings.GetString(1580930587));
        }
        streamDataSource = streamDataSource2;
        resultContainer.ResultCollection.Add(new StreamResult(streamDataSource.Data));
    }
}
