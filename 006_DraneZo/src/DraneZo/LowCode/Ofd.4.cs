/*
 * Converts an OFD input into PDF by opening input 0 and output 0, writing the OFD content through
 * OfdDocumentReader into a new Document marked for OfdToPdf, and saving it. Stream ownership
 * follows the data type. Streams opened for files are closed here, while caller-supplied streams
 * are left open and, for the output, handed back in a StreamResult.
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
                throw new ArgumentException("options can't be null", "options");
            
            if (options is OfdToPdfOptions)
                return OfdToPdf(options as OfdToPdfOptions);

            throw new InvalidOperationException("Unexpected options");
        }

        private ResultContainer OfdToPdf(OfdToPdfOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            
            Stream inputStream;
            Stream outputStream = null;
            
            inputStream = options.OpenInputStream(0);
            try
            {
                outputStream = options.OpenOutputStream(0);

                using (Document document = new Document())
                {
                    document.CheckLoadedWithEditor(DocumentOption.OfdToPdf);
                
                    // The reader writes its content into document and is disposed before Save
                    // runs.
                    using (OfdDocumentReader reader = new OfdDocumentReader(inputStream))
                        reader.WritePdf(document);

                    document.Save(outputStream);
                }
            }
            catch
            {
                // On failure, a file output stream is closed before the exception is rethrown,
                // while a caller's stream is left open.
                if (options.Outputs[0].DataType == DataType.File)
                    CloseStream(outputStream);
                throw;
            }
            finally
            {
                // The input is closed only when it came from a file, and this happens whether or
                // not the conversion succeeded.
                if (options.Inputs[0].DataType == DataType.File)
                    CloseStream(inputStream);
            }

            IOperationResult result = null;
            
            var output = options.Outputs[0];
            switch (output.DataType)
            {
                case DataType.File:
                    result = new FileResult((output as FileDataSource).Path);
                    // A file output is closed only after a successful save, and the FileResult
                    // carries the path rather than the stream.
                    CloseStream(outputStream);
                    break;
                case DataType.Stream:
                    result = new StreamResult(outputStream);
                    break;
            }
            
            resultContainer.ResultCollection.Add(result);
            
            return resultContainer;
        }
        
        private void CloseStream(Stream stream)
        {
            if (stream == null)
                return;
            
            stream.Dispose();
        }

        /// <summary>
        /// Holds nothing between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
