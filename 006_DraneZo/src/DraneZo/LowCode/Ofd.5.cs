/*
 * Converts OFD input to PDF: Process accepts only OfdToPdfOptions. ConvertToPdf opens input 0 and
 * output 0, converts into a new Document flagged for Ofd and saves it to the output stream.
 * File-backed streams are closed here: the input in finally, and a file output on failure or after
 * its result is built. A stream output stays open and is returned in a StreamResult.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class Ofd : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options ", "options");
            }

            var toPdfOptions = options as OfdToPdfOptions;
            if (toPdfOptions != null)
            {
                return ConvertToPdf(toPdfOptions);
            }

            throw new InvalidOperationException("option is not supported ");
        }

        private ResultContainer ConvertToPdf(OfdToPdfOptions options)
        {
            var resultContainer = new ResultContainer();

            // Opened before the try, so if opening the output fails the finally still closes a
            // file input.
            var ofd = options.OpenInputStream(0);
            Stream outputStream = null;
            try
            {
                outputStream = options.OpenOutputStream(0);
                Document dest = null;
                using (dest = new Document())
                {
                    dest.SetOperationFlag(DocumentFlag.Ofd);
                    using (var converter = new OfdConverter(ofd))
                    {
                        // The converter fills dest and is disposed before the save; dest is
                        // disposed after Save.
                        converter.Convert(dest);
                    }

                    dest.Save(outputStream);
                }
            }
            catch
            {
                // On failure only a file output is closed; a stream output is left to the caller,
                // and the exception is rethrown unchanged.
                if (options.Outputs[0].DataType == DataType.File)
                    CloseStreamIfRequired(outputStream);
                throw;
            }
            finally
            {
                // Stream inputs are left open for the caller; only file inputs are closed, on
                // success and on failure alike.
                if (options.Inputs[0].DataType == DataType.File)
                    CloseStreamIfRequired(ofd);
            }

            IOperationResult operationResult = null;
            var targetDataSource = options.Outputs[0];
            switch (targetDataSource.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult((targetDataSource as FileDataSource).Path);
                    // Closed only after Save has completed; the FileResult carries the path, not
                    // the stream.
                    CloseStreamIfRequired(outputStream);
                    break;

                case DataType.Stream:
                    operationResult = new StreamResult(outputStream);
                    break;
            }
            resultContainer.ResultCollection.Add(operationResult);

            return resultContainer;
        }

        /// <summary>
        /// Null is ignored, which covers a failure before the output stream was opened.
        /// </summary>
        private void CloseStreamIfRequired(Stream stream)
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }

        public void Dispose()
        {
        }
    }
}
