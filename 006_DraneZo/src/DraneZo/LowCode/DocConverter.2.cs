/*
 * Converts a document read from input stream 0 of PdfToDocOptions and saves it to each file or
 * stream output in turn, adding one result per output written. The public Process checks the
 * options type and forwards to the private overload. That overload opens the document with the
 * low-code conversion flag and disposes it in a finally block once the outputs are done.
 */
using DraneZo.Plugins;
using System;
using System.IO;
using System.Linq;

namespace DraneZo.LowCode
{
    public sealed class DocConverter : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("Data Source cannot be null", "options");
            }

            // Options of any type other than PdfToDocOptions end here with an
            // InvalidOperationException, after the null check above.
            var currentOptions = options as PdfToDocOptions;
            if (currentOptions is null)
                throw new InvalidOperationException(ResourceStrings.Lookup(-844461911));

            return Process(currentOptions);
        }

        private ResultContainer Process(PdfToDocOptions pdfToDocOptions)
        {
            var resultContainer = new ResultContainer();
            
			var document = Open(pdfToDocOptions.OpenInputStream(0));
			if (document == null)
				return resultContainer;
			IOperationResult currentOperationResult = null;
			Stream stream = null;
			string path = String.Empty;

			try
			{
			foreach (var dataSource in pdfToDocOptions.Outputs)
            {
                // Outputs of any other data type are skipped and add no result to the container.
                switch (dataSource.DataType)
                {
					case DataType.File:
						if(dataSource is FileDataSource)
							path = (dataSource as FileDataSource).Path;
						document.Save(path, pdfToDocOptions.GetDocSaveOptions());
						currentOperationResult = new FileResult(((dataSource as FileDataSource)).Path);
						resultContainer.ResultCollection.Add(currentOperationResult);
						break;
					case DataType.Stream:
						if (dataSource is StreamDataSource)
							stream = (dataSource as StreamDataSource).Data;
						document.Save(stream, pdfToDocOptions.GetDocSaveOptions());
						currentOperationResult = new StreamResult(stream);
						resultContainer.ResultCollection.Add(currentOperationResult);
						break;
				}
            }
			}
			finally
			{
			// The document is disposed after all outputs have been written, or when a save fails.
			document.Dispose();
			}
			return resultContainer;   
        }

        /// <summary>
        /// Holds nothing to release, because Process disposes the document it opens.
        /// </summary>
        public void Dispose()
		{
		}

		private Document Open(Stream stream)
		{
			var result = new Document(stream);
			result.SetFlags(DocumentFlags.LowCodeConversion);
			return result;
		}
	}
}
