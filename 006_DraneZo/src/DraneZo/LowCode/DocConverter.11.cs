using DraneZo;
using System;

namespace DraneZo.LowCode
{
    /// <summary>
    /// DocConverter is used to convert PDF documents to MS Word Documents
    /// </summary>
    public sealed class DocConverter : IPlugin, System.IDisposable
    {
        /// <summary>
        /// Process PDF documents to docx format
        /// </summary>
        /// <param name="options">options for pdf to docx conversion</param>
        /// <returns>Type ResultContainer</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument throws ArgumentException; any other object that is not
            // PdfToDocOptions throws InvalidOperationException below.
            if (options == null)
                throw new System.ArgumentException("The options can not be null!", "options");

            var convertOptions = options as PdfToDocOptions;
            if (convertOptions != null)
                return Process(convertOptions);

            throw new System.InvalidOperationException("The options is not PdfToDocOptions instance or options is null!");
        }

        /// <summary>
        /// Releases all resources used by DocConverter
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Private method for convert PDF documents to docx format
        /// </summary>
        private ResultContainer Process(PdfToDocOptions convertOptions)
        {
            var containerForResults = new ResultContainer();
            Document pdfDocument;
            System.IO.Stream outStream = null;
            IOperationResult result;
            string outputPath = string.Empty;
            // Only the first input is read; any further inputs are not used by this method.
            var pdfStream = convertOptions.GetStreamInput(0);

            pdfDocument = LoadPdfDocument(pdfStream);
           
            if (pdfDocument == null)
                return containerForResults;
            
            // Save pdfDocument to docx format
            result = null;

            // The same loaded document is saved once per output, and each save adds one result in
            // output order. Outputs of any other data type are skipped and add no result.
            try
            {
            foreach (var output in convertOptions.Outputs)
            {
                switch (output.DataType)
                {
                    case DataType.File:
                        if (output is FileDataSource)
                            outputPath = (output as FileDataSource).Path;
                        pdfDocument.Save(outputPath, convertOptions.GetSaveOptions());
                        result = new FileResult((output as FileDataSource).Path);
                        containerForResults.ResultCollection.Add(result);
                        break;
                    case DataType.Stream:
                        if (output is StreamDataSource)
                            outStream = (output as StreamDataSource).Data;
                        pdfDocument.Save(outStream, convertOptions.GetSaveOptions());
                        result = new StreamResult(outStream);
                        containerForResults.ResultCollection.Add(result);
                        break;
                }
            }
            }
            finally
            {
                // Disposed after every output has been written, or when a save fails.
                pdfDocument.Dispose();
            }
            return containerForResults;
        }

        /// <summary>
        /// Load PDF Document
        /// </summary>
        /// <param name="pdfStream">Stream</param>
        /// <returns>Document</returns>
        private Document LoadPdfDocument(System.IO.Stream pdfStream) {
			var document = new Document(pdfStream);
			// The document is prepared for Doc conversion once, before any of the saves.
			document.PrepareForConversion(DocumentFormat.Doc);
			return document;
		}
    }
}
