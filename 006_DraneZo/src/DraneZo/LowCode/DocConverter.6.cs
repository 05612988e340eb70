/*
 * Converts a PDF to DOC through the plugin interface. Process checks the options and hands
 * PdfToDocOptions to PDFToDOC. PDFToDOC loads the first input stream into a Document marked for
 * DOC conversion, saves it once per output target and collects one result per saved output. The
 * document is disposed after the outputs are written, even if a save throws.
 */
using System;
using System.IO;
using DraneZo.LowCode.Utils;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Converts file from PDF to DOC
    /// </summary>
    public sealed class DocConverter : IPlugin, IDisposable
    {
        #region Public methods

        /// <summary>
        /// Processes with forced provided options
        /// </summary>
        /// <returns>Result container on which one can get resulting file paths or streams</returns>
        /// <param name="options">Options to setup file dependand properties and limits</param>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null options argument raises ArgumentException before any type check.
            if (options == null)
                throw new System.ArgumentException(Error_Strings.eOptions, Error_Strings.pOptions);

            var settings = options as PdfToDocOptions;

            // Options that are neither PdfToDocOptions nor derived from it fall through to
            // InvalidOperationException.
            if (settings != null)
                return PDFToDOC(settings);
            throw new System.InvalidOperationException();
        }

        /// <summary>
        /// Releases all resources used by this <see cref="T:DraneZo.LowCode.DocConverter" />
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Private methods

        private ResultContainer PDFToDOC(PdfToDocOptions options)
        {
            var result = new ResultContainer();
            Document docDocument;

            Stream resultStream = null;
            string resultPath = string.Empty;
            // Only the first input, at index 0, is converted; any further inputs are not read.
            var source = options.OpenInputStream(0);
             {
                docDocument = CreateDocument(source);
            }

            if (docDocument == null)
                return result;
            IOperationResult tmpResult = null;

            try
            {
            // The same loaded document is saved again for each output, so two targets give two
            // results in the order they are listed. Targets whose DataType is neither File nor
            // Stream are skipped and add no result.
            foreach (IDataSource saveTarget in options.Outputs)
            {
                switch (saveTarget.DataType)
                {
                    case DataType.File:
                        if (saveTarget is FileDataSource)
                        {
                            resultPath = (saveTarget as FileDataSource).Path;
                        }

                        docDocument.Save(resultPath, options.GetDocSaveOptions());
                        tmpResult = new FileResult((saveTarget as FileDataSource).Path);
                        result.ResultCollection.Add(tmpResult);
                        break;
                    case DataType.Stream:
                        if (saveTarget is StreamDataSource)
                        {
                            resultStream = (saveTarget as StreamDataSource).Data;
                        }

                        docDocument.Save(resultStream, options.GetDocSaveOptions());
                        tmpResult = new StreamResult(resultStream);
                        result.ResultCollection.Add(tmpResult);
                        break;
                }
            }

            }
            finally
            {
            // This runs in finally, so the document is released even when a save throws partway
            // through the outputs.
            docDocument.Dispose();
            }

            return result;
        }

        private Document CreateDocument(Stream stream)
        {
            var doc = new Document(stream);
            // Marks the loaded document for DOC conversion before any save uses it.
            doc.ApplyOption(DocumentOption.DocConverter);
            return doc;
        }

        #endregion
    }
}
