/*
 * Converts a PDF to the Word DOC format as a plugin. Process checks the options and hands
 * PdfToDocOptions to ProcessDocFromPdf. That method loads the first input stream as a document
 * flagged for low-code conversion and saves it once to each file or stream output. It collects one
 * result per save and disposes the document at the end.
 */
using System;
using System.IO;
using DraneZo.Text;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides methods to convert PDF documents to the Word DOC format.
    /// </summary>
    public sealed class DocConverter: IPlugin
    {
        /// <inheritdoc/>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null options value is reported as an ArgumentException naming the parameter, not
            // an ArgumentNullException.
            if (options == null)
            {
                throw new ArgumentException(PluginMessages.SettingsNotAssignedErrorMessage, nameof(options));
            }
            
            if (options is PdfToDocOptions settings)
            {
                return ProcessDocFromPdf(settings);
            }
            
            // Any options type other than PdfToDocOptions is rejected, since this converter has no
            // other path.
            throw new InvalidOperationException(PluginMessages.InvalidOptionInPluginErrorMessage);
        }

        /// <inheritdoc/>
        public void Dispose()
        { }

        private ResultContainer ProcessDocFromPdf(PdfToDocOptions settings)
        {
            var result = new ResultContainer();
            Stream source = null;
            
            string targetPath = string.Empty;
            
            // Only the input at index 0 is read; further inputs are not used by this conversion.
            var sourceStream = settings.OpenInputStream(0);
            var document = LoadSourceDocument(sourceStream);
            if (document == null) return result;
            
            IOperationResult operationResult = null;
            
            try
            {
                // The same loaded document is saved again for each output, in list order; outputs
                // whose type is neither File nor Stream are passed over without adding a result.
                foreach (IDataSource dataSource in settings.Outputs)
                {
                    switch (dataSource.DataType)
                    {
                        case DataType.File:
                            
                            if (dataSource is FileDataSource fileDataSource)
                            {
                                targetPath = fileDataSource.Path;
                            }
                            document.Save(targetPath, settings.GetDocSaveOptions());
                            operationResult = new FileResult((dataSource as FileDataSource).Path);
                            result.ResultCollection.Add(operationResult);
                            break;
                        case DataType.Stream:
                            
                            if (dataSource is StreamDataSource streamDataSource)
                            {
                                source = streamDataSource.Data;
                            }
                            document.Save(source, settings.GetDocSaveOptions());
                            operationResult = new StreamResult(source);
                            result.ResultCollection.Add(operationResult);
                            break;
                    }
                }
            }
            finally
            {
                // Disposed in finally so the document is released even when a save throws; in that
                // case the exception propagates and the partly filled result is not returned.
                document.Dispose();
            }
            return result;
        }
        
        private Document LoadSourceDocument(Stream sourceStream)
        {
            var document = new Document(sourceStream);
            document.SetFlag(DocumentFlag.LowCodeConversion);
            return document;
        }
    }
}
