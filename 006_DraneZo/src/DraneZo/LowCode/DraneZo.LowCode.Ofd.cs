/*
 * Converts an OFD input to PDF. Process accepts only OfdToPdfOptions, and ConvertOfdToPdf reads
 * the first input through OfdReader into a new Document, then saves it to the first output.
 * Streams are closed only when their data source is a file, so caller-supplied streams stay open,
 * and a stream output is returned to the caller as a StreamResult.
 */
namespace DraneZo.LowCode
{
    #region Enums

    #endregion

    #region Delegates

    #endregion

    #region Public abstract classes

    #endregion

    #region Public sealed classes

    /// Represents conversion of Ofd and Pdf
    public sealed class Ofd : IPlugin, System.IDisposable
    {
        /// Processes the given options for conversions.
        /// <param name="options">The options for conversion.</param>
        /// <returns>The conversion result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            OfdToPdfOptions ofdToPdfOptions = null;

            if (options == null)
                throw new System.ArgumentException(GlobalLocalization.Resource.ExceptionOperationsOptionsNull, GlobalLocalization.Resource.ExceptionNameOptions);

            if (options is OfdToPdfOptions ofdToPdf)
                ofdToPdfOptions = ofdToPdf;
            if (ofdToPdfOptions != null)
                return this.ConvertOfdToPdf(ofdToPdfOptions);

            throw new System.InvalidOperationException(GlobalLocalization.Resource.ExceptionCheckPluginOptions);
        }

        private ResultContainer ConvertOfdToPdf(OfdToPdfOptions ofdToPdfOptions)
        {
            var result = new ResultContainer();

            // The input stream is opened before the try, so a failure here reaches the caller
            // without running the cleanup below.
            System.IO.Stream inputStream = ofdToPdfOptions.OpenInputStream(0);
            System.IO.Stream outputStream = null;
            try
            {
                outputStream = ofdToPdfOptions.OpenOutputStream(0);
                using (var document = new Document())
                {
                    document.SetProcessingLevel(ProcessingLevel.Ofd);
                    // The reader fills the empty document and is disposed before the document is
                    // saved.
                    using (var converter = new OfdReader(inputStream))
                    {
                        converter.Convert(document);
                    }

                    document.Save(outputStream);
                }
            }
            catch
            {
                // On failure, a file output stream is closed before rethrowing; a caller's stream
                // is left open.
                if (ofdToPdfOptions.Outputs[0].DataType == DataType.File)
                    this.CloseStream(outputStream);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, closing the input only when it was opened
                // from a file.
                if (ofdToPdfOptions.Inputs[0].DataType == DataType.File)
                    this.CloseStream(inputStream);
            }

            IOperationResult operationResult = null;
            var outputs = ofdToPdfOptions.Outputs[0];
            switch (outputs.DataType)
            {
                // For a file output, the path is reported and its stream is closed here, since the
                // try does not close it on success.
                case DataType.File:
                    operationResult = new FileResult(((FileDataSource)outputs).Path);
                    this.CloseStream(outputStream);
                    break;
                // A Stream output is handed back still open.
                case DataType.Stream:
                    operationResult = new StreamResult(outputStream);
                    break;
            }

            result.ResultCollection.Add(operationResult);

            return result;
        }

        private void CloseStream(System.IO.Stream stream)
        {
            if (stream != null)
                stream.Dispose();
        }

        /// <summary>
        /// Disposes of the resources (if any) used by the plugin.
        /// </summary>
        public void Dispose()
        {

        }
    }

    /// <summary>
    /// Options for OFD-to-PDF conversion; the constructor gives OfdLoadOptions a new default
    /// instance.
    /// </summary>
    public class OfdToPdfOptions : PdfConverterOptions
    {
        private OfdLoadOptions m_ofdLoadOptions;

        /// <summary>
        /// Creates an instance of <see cref="OfdToPdfOptions"/>
        /// </summary>
        public OfdToPdfOptions()
            : base()
        {
            this.OfdLoadOptions = new OfdLoadOptions();
        }

        /// <inheritdoc/>
        public override string OperationName => GlobalLocalization.Resource.OfdToPdfOperationName;

        public OfdLoadOptions OfdLoadOptions
        {
            get => this.m_ofdLoadOptions; set => this.m_ofdLoadOptions = value;
        }
    }

    #endregion

    #region Internal sealed classes

    #endregion
}
