using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the plugin for converting PDF document to DOC and DOCX format.
    /// </summary>
    public sealed class DocConverter : IPlugin, IDisposable
    {
        /// <summary>
        /// Process the conversion, based on current options.
        /// </summary>
        /// <returns>The result of conversion.</returns>
        /// <exception cref="ArgumentException">When options are not correct.</exception>
        /// <exception cref="InvalidOperationException">When another error occured.</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null options object throws ArgumentException, while options of the wrong type
            // throw InvalidOperationException below.
            if (options == null)
                throw new ArgumentException("Options is null or empty", "options");
            var convertOptions = options as PdfToDocOptions;
            PdfToDocOptions option;
            if (convertOptions != null)
            {
                option = convertOptions;
                return ProcessImpl(option);
            }
            else
            {
                throw new InvalidOperationException("Options are not valid options for conversion");
            }
        }

        private ResultContainer ProcessImpl(PdfToDocOptions options)
        {
            var result = new ResultContainer();

            Stream stream = null;
            string path = string.Empty;
            // Only the first input is read; any further inputs are not used by this plugin.
            var input = options.OpenInputStream(0);
            var resultDocument = LoadFromSource(input);
            if (resultDocument == null)
                return result;

            IOperationResult opResult = null;
            try
            {
            // The one loaded document is saved once per output, with save options fetched anew for
            // each.
            foreach (var output in options.Outputs)
            {
                // Outputs of other data types are passed over without a result, so
                // ResultCollection can hold fewer entries than Outputs.
                switch (output.DataType)
                {
                    case DataType.File:
                        if (output is FileDataSource)
                        {
                            path = (output as FileDataSource).Path;
                        }
                        resultDocument.Save(path, options.GetDocSaveOptions());
                        opResult = new FileResult((output as FileDataSource).Path);
                        result.ResultCollection.Add(opResult);
                        break;
                    case DataType.Stream:
                        if (output is StreamDataSource)
                        {
                            stream = (output as StreamDataSource).Data;
                        }
                        resultDocument.Save(stream, options.GetDocSaveOptions());
                        opResult = new StreamResult(stream);
                        result.ResultCollection.Add(opResult);
                        break;
                }
            }

            }
            finally
            {
                // Disposed after every output is written, or when a save throws; the results keep
                // paths or the caller's streams, not the document.
                resultDocument.Dispose();
            }
            return result;
        }

        private Document LoadFromSource(Stream input)
        {
            Document document = new Document(input);
            // Metadata is removed before any output is written, so every output is saved from the
            // stripped document.
            document.RemoveMetadata(DocumentAction.RemoveMetadata);
            return document;
        }

        /// <summary>
        /// Holds no resources; the loaded document is disposed inside ProcessImpl.
        /// </summary>
        public void Dispose()
        {
            //Do nothing
        }
    }
}
