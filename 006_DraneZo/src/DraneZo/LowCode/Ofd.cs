/*
 * Converts an OFD input to PDF. An OfdReader loads the pages of input 0 into a new Document tagged
 * with the Ofd flag, which is then saved to output 0. File-backed streams are closed by this
 * class: the input in finally, and the output on error or after the save. Stream outputs are
 * returned still open inside the StreamResult. Dispose holds no state and does nothing.
 */
using DraneZo;
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// OFD converter
    /// </summary>
    public sealed class Ofd : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            OfdToPdfOptions ofdToSvgOptions = default;
            if (options == null)
            {
                // A null argument gives ArgumentException; any options type other than
                // OfdToPdfOptions gives InvalidOperationException.
                throw new ArgumentException(StringResource.OptionIsRequired, nameof(options));
            }
            else if (options is OfdToPdfOptions ofdToSvgOption)
            {
                ofdToSvgOptions = ofdToSvgOption;
                return ConvertOfdToPdf(ofdToSvgOptions);
            }
            else
            {
                throw new InvalidOperationException(StringResource.NotSupportedOperation);
            }
        }
        private ResultContainer ConvertOfdToPdf(OfdToPdfOptions ofdToSvgOptions)
        {
            ResultContainer container = new ResultContainer();
            
            // Opened before the try, so the finally below covers the input only once it is open.
            var inputStream = ofdToSvgOptions.OpenInputStream(0);
            Stream resultStream = null;
            try
            {
                resultStream = ofdToSvgOptions.OpenOutputStream(0);
                using (var document = new Pdf.Document())
                {
                    document.SetProcessingFlag(ProcessingFlags.Ofd);
                    // The reader is disposed before the save because the pages are already loaded
                    // into the document by then.
                    using (var reader = new OfdReader(inputStream))
                    {
                        reader.LoadPages(document);
                    }
                    document.Save(resultStream);
                }
            }
            catch
            {
                // On failure only a file-backed output is closed before the exception is rethrown;
                // a caller's stream is left to the caller.
                if (ofdToSvgOptions.Outputs[0].DataType == DataType.File)
                    CloseStream(resultStream);
                throw;
            }
            finally
            {
                // Runs on success and failure, but closes the input only when it came from a file;
                // caller-supplied streams stay open.
                if (ofdToSvgOptions.Inputs[0].DataType == DataType.File)
                    CloseStream(inputStream);
            }

            IOperationResult operationResult = null;
            var outputData = ofdToSvgOptions.Outputs[0];
            switch (outputData.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult(((FileDataSource)outputData).Path);
                    // The file stream is closed here because the caller receives only the path.
                    CloseStream(resultStream); // Save into file and close
                    break;
                case DataType.Stream:
                    operationResult = new StreamResult(resultStream);
                    break;
            }

            container.ResultCollection.Add(operationResult);

            return container;
        }


        /// <summary>
        /// Tolerates null, as resultStream may never have been opened.
        /// </summary>
        void CloseStream(Stream stream)
        {
            if (stream != null)
                stream.Dispose();
        }


        #region IDisposable Support
        /// <summary>
        /// Empty because no resources are held between Process calls.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion IDisposable Support
    }
} 
