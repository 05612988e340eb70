/*
 * Converts an OFD document from the first input into a PDF written to the first output. Process
 * accepts only OfdToPdfOptions; the private overload fills an empty Document through OfdConverter,
 * saves it, and reports a file or stream result. Stream disposal depends on data type: file inputs
 * and file outputs are closed here. Stream inputs and outputs are left to the caller, with the
 * output one wrapped in a StreamResult.
 */
using System;
using System.IO;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Operations with OFD format.
    /// </summary>
    public sealed class Ofd : IPlugin, IDisposable
    {
        #region Plugin

        /// <summary>
        /// Processes the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns><see cref="ResultContainer"/>.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new System.ArgumentException(StringDecryptor.GetString(-1480430675), StringDecryptor.GetString(-1480142829));
            }

            OfdToPdfOptions ofdToPdfOptions = options as OfdToPdfOptions;
            if (ofdToPdfOptions != null)
            {
                return Process(ofdToPdfOptions);
            }

            throw new InvalidOperationException(StringDecryptor.GetString(-1480142820));
        }

        private ResultContainer Process(OfdToPdfOptions options)
        {
            var resultContainer = new ResultContainer();
            // The input stream is opened before the try, so a failure opening it leaves nothing to
            // dispose.
            var inputStream = options.OpenInputStream(0);
            Stream outputStream = null;
            try
            {
                outputStream = options.OpenOutputStream(0);
                using (var document = new Document())
                {
                    document.FreeMemory(ProcessingFlags.Ofd);

                    using (var converter = new OfdConverter(inputStream))
                    {
                        converter.Convert(document);    
                    }
            
                    document.Save(outputStream);
                }
            }
            catch
            {
                // On any failure a file output stream is disposed before the exception is
                // rethrown; a stream output is left for the caller.
                if (options.Outputs[0].DataType == DataType.File)
                    SafeDisposeStream(outputStream);
                throw;
            }
            finally
            {
                // A file input stream is closed whether or not the conversion succeeded.
                if (options.Inputs[0].DataType == DataType.File)
                    SafeDisposeStream(inputStream);
            }
            
            IOperationResult result = null;     
            var outputDataSource = options.Outputs[0];
            switch (outputDataSource.DataType)
            {
                // For a file output, the stream is disposed only after the save has completed and
                // the path has been recorded.
                case DataType.File:
                    result = new FileResult(((FileDataSource)outputDataSource).Path);
                    SafeDisposeStream(outputStream);
                    break;

                case DataType.Stream:
                    result = new StreamResult(outputStream);
                    break;
            }
            
            resultContainer.ResultCollection.Add(result);
            return resultContainer;
        }
        
        private void SafeDisposeStream(Stream stream)
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }
        
        #endregion

        #region Implementation of IDisposable

        /// <inheritdoc />
        public void Dispose()
        {
        }
        #endregion
    }
}
