/*
 * Converts an OFD input into a PDF. Process accepts only OfdToPdfOptions. DoOfdToPdf reads input 0
 * and has an OfdFacade fill a new document opened in Filling mode. It then saves that document to
 * output 0 and returns one file or stream result.
 */
using System;

namespace DraneZo.Plugins
{
    public sealed class Ofd : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            OfdToPdfOptions ofdOptions = default;
            if (options == null)
                throw new ArgumentException(
                    string.Format(ExceptionMessages.ArgumentIsNotAvailableMessage, typeof(IPluginOptions)),
                    $"{nameof(options)}");

            // The as-cast yields null for any other options type, and that leads to the
            // InvalidOperationException.
            var isOk = !((ofdOptions = options as OfdToPdfOptions) is null);
            if (isOk)
                return DoOfdToPdf(ofdOptions);
            else
                throw new InvalidOperationException(ExceptionMessages.BadOptionsTypeMessage);
        }

        private ResultContainer DoOfdToPdf(OfdToPdfOptions options)
        {
            var result = new ResultContainer();

            // The input stream is fetched outside the try block, so if this call throws, neither
            // the catch nor the finally cleanup runs.
            var inputStream = options.GetInputStream(0);
            System.IO.Stream outputStream = null;
            try
            {
                outputStream = options.GetOutputStream(0);
                using (var doc = new Document())
                {
                    doc.OpenSavingWithoutResources(DocumentOpenMode.Filling);
                    using (var ofdFacade = new OfdFacade(inputStream))
                    {
                        ofdFacade.ConvertToPdf(doc);
                    }
                    doc.Save(outputStream);
                }
            }
            catch
            {
                // On failure only a file output stream is closed; a stream supplied by the caller
                // stays open when the exception is rethrown.
                if (options.Outputs[0].DataType == DataType.File)
                    CloseOutputStream(outputStream);
                throw;
            }
            finally
            {
                // Likewise, only a file-backed input is disposed; a caller's input stream stays
                // open after success or failure.
                if (options.Inputs[0].DataType == DataType.File)
                    inputStream.Dispose();
            }
            IOperationResult operationResult = default;
            var output = options.Outputs[0];
            switch (output.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult((output as FileDataSource).Path);
                    // A file output is closed once its path is recorded, whereas a stream output
                    // stays open and is handed back inside StreamResult.
                    CloseOutputStream(outputStream);
                    break;
                case DataType.Stream:
                    operationResult = new StreamResult(outputStream);
                    break;
            }

            result.ResultCollection.Add(operationResult);
            return result;
        }

        private void CloseOutputStream(System.IO.Stream outputStream)
        {
            if (!(outputStream is null))
                outputStream.Dispose();
        }

        public void Dispose()
        {
        }
    }
}
