/*
 * Converts an OFD document to PDF. Only OfdToPdfOptions are accepted. The first input is loaded
 * through an AnnotationSource, saved into a new Document, and written to the first output. The
 * plugin disposes streams it opened for file sources, while a caller's output stream is returned
 * open in a StreamResult.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    ///<inheritdoc/>
    public sealed class Ofd : IPlugin, IDisposable
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(nameof(options), nameof(options));

            var exportOptions = options as OfdToPdfOptions;
            if (exportOptions != null)
                return ConvertOfdToPdf(exportOptions);

            throw new InvalidOperationException("Selected options are not supported.");
        }

        private ResultContainer ConvertOfdToPdf(OfdToPdfOptions exportOptions)
        {
            var result = new ResultContainer();
            Stream? outputStream = null;

            // Opened before try, so a failure here skips both the catch and the finally.
            var inputStream = exportOptions.OpenInputStream(0);
            try
            {
                outputStream = exportOptions.OpenOutputStream(0);

                using (var document = new Document())
                {
                    document.SetOptimizeResources(DocumentFlags.Ofd);

                    using (var ofdDoc = new AnnotationSource(inputStream))
                    {
                        ofdDoc.Save(document);
                    }
                    document.Save(outputStream);
                }
            }
            catch
            {
                // A file output stream is disposed before rethrowing; a stream output belongs to
                // the caller and stays open.
                if (exportOptions.Outputs[0].DataType == DataType.File)
                    Clear(outputStream);
                throw;
            }
            finally
            {
                // The input is disposed on success and on failure alike, but only when it came
                // from a file.
                if (exportOptions.Inputs[0].DataType == DataType.File)
                    Clear(inputStream);
            }

            IOperationResult operationResult = null;

            var dataSource = exportOptions.Outputs[0];
            switch (dataSource.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult(((FileDataSource)dataSource).Path);
                    // Save has already finished, so the file stream is closed here and only the
                    // path is reported.
                    Clear(outputStream);
                    break;
                case DataType.Stream:
                    operationResult = new StreamResult(outputStream);
                    break;
            }

            result.ResultCollection.Add(operationResult);

            return result;
        }

        private void Clear(Stream? s)
        {
            if (s != null)
                s.Dispose();
        }

        public void Dispose()
        {
        }
    }
}
