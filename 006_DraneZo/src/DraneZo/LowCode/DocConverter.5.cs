/*
 * Converts a PDF into Doc output. Process checks the options and hands them to ConvertToDoc, which
 * reads the input at index 0 into one Document and saves that same document to each file or stream
 * output in turn. Each save adds a FileResult or StreamResult to the returned container, in output
 * order. The document is disposed in the finally block once the loop ends or a save throws.
 */
using System;
using System.IO;

namespace DraneZo.LowCode;

/// <summary> The PDF to Doc converter. </summary>
public sealed class DocConverter : IPlugin, IDisposable
{
    /// <summary> Process PDF to Doc conversion with options. </summary>
    /// <param name="options"> PDF to Doc options. </param>
    /// <returns> Operation result. </returns>
    public ResultContainer Process(IPluginOptions options)
	{
		// A null argument throws ArgumentException, and any options type other than
		// PdfToDocOptions throws InvalidOperationException, so ConvertToDoc only ever sees the
		// expected type.
		if(options == null) 
		{
			throw new ArgumentException(StringTable2.GetString2(-1500199408), StringTable2.GetString2(-1500494200));
		}
		if(options is PdfToDocOptions opts)
		{
			return ConvertToDoc(opts);
		}
		throw new InvalidOperationException(StringTable2.GetString2(-1500494203));
	}

	public void Dispose()
	{
	}

	private ResultContainer ConvertToDoc(PdfToDocOptions options)
	{
		ResultContainer resultContainer = new ResultContainer();
		string path = string.Empty;

            // Only the first input is read; any further inputs in the options do not affect the
            // result.
            var stream = options.OpenInputStream(0);
            Document document = LoadDocument(stream);
            if (document == null)
            {
                return resultContainer;
            }
            Stream dataStream = null;
            IOperationResult result = null;
            try
            {
            // An output whose DataType is neither File nor Stream falls through the switch, so it
            // is neither saved nor listed among the results.
            foreach (IDataSource item in options.Outputs)
            {
                switch (item.DataType)
                {
                    case DataType.File:
                        if (item is FileDataSource)
                        {
                            path = (item as FileDataSource).Path;
                        }
                        document.Save(path, options.GetDocSaveOptions());
                        result = new FileResult((item as FileDataSource).Path);
                        resultContainer.ResultCollection.Add(result);
                        break;
                    case DataType.Stream:
                        if (item is StreamDataSource)
                        {
                            dataStream = (item as StreamDataSource).Data;
                        }
                        document.Save(dataStream, options.GetDocSaveOptions());
                        result = new StreamResult(dataStream);
                        resultContainer.ResultCollection.Add(result);
                        break;
                }
            }
            }
            finally
            {
                // Disposed after every output has been written, or when a save fails.
                document.Dispose();
            }
            return resultContainer;
	}

	private Document LoadDocument(Stream stream)
	{
		Document obj = new Document(stream);
		obj.SetCacheEntry(CacheEntry.DocConversion);
		return obj;
	}
}
