/*
 * Converts between PDF and HTML by dispatching plugin options on their concrete type.
 * PdfToHtmlOptions go to a file save or a stream save depending on OutputDataType, and
 * HtmlToPdfOptions go through an HtmlLoadOptions load and a PDF save. Each path reads only the
 * first input and first output of the options and returns a ResultContainer holding one result.
 * HTML-to-stream saves pass their target through a static field on PdfToHtmlOptions, so a static
 * lock serializes them across all Html instances.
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

    /// <summary>
    /// Represents conversion of HTML and PDF.
    /// </summary>
    public sealed class Html : IPlugin, System.IDisposable
    {
        /// <summary>
        /// Guards the static PdfToHtmlOptions.collectedHtmlStream; because the lock is static, it
        /// serializes stream conversions across every Html instance and thread.
        /// </summary>
        private static readonly object s_collectedHtmlStreamLock = new object();

        /// <summary>
        /// Processes the given options for conversions.
        /// </summary>
        /// <param name="options">The options for conversion.</param>
        /// <returns>The conversion result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            PdfToHtmlOptions pdfToHtmlOptions = null;
            HtmlToPdfOptions htmlToPdfOptions = null;
            if (options == null)
                throw new System.ArgumentException(GlobalLocalization.Resource.ExceptionOperationsOptionsNull, GlobalLocalization.Resource.ExceptionNameOptions);

            // PdfToHtmlOptions is tested first; only the StreamWithEmbeddedResources output type
            // takes the stream path, and every other value is saved to a file.
            if (options is PdfToHtmlOptions pdfToHtml)
                pdfToHtmlOptions = pdfToHtml;
            if (pdfToHtmlOptions != null)
                if (pdfToHtmlOptions.OutputDataType == PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources)
                    return this.ConvertToHtmlStream(pdfToHtmlOptions);
                else
                    return this.ConvertToHtmlFile(pdfToHtmlOptions);

            if (options is HtmlToPdfOptions htmlToPdf)
                htmlToPdfOptions = htmlToPdf;
            if (htmlToPdfOptions != null)
                return this.ConvertHtmlToPdf(htmlToPdfOptions);

            // Reached only when options is neither PdfToHtmlOptions nor HtmlToPdfOptions.
            throw new System.InvalidOperationException(GlobalLocalization.Resource.ExceptionCheckPluginOptions);
        }

        /// <summary>
        /// Saves the first input as HTML to the path taken from the first output and reports that
        /// path as a FileResult.
        /// </summary>
        private ResultContainer ConvertToHtmlFile(PdfToHtmlOptions pdfToHtmlOptions)
        {
            var result = new ResultContainer();
            var destFileName = string.Empty;

            var document = this.OpenDocument(pdfToHtmlOptions.OpenInputStream(0));
            if (document == null)
                return result;

            var output = pdfToHtmlOptions.Outputs[0];
            if (output.DataType == DataType.File)
                destFileName = (output as FileDataSource).Path;

            using (document)
                document.Save(destFileName, pdfToHtmlOptions.GetHtmlSaveOptions());

            result.ResultCollection.Add(new FileResult(destFileName));

            return result;
        }

        private ResultContainer ConvertToHtmlStream(PdfToHtmlOptions pdfToHtmlOptions)
        {
            var result = new ResultContainer();

            var document = this.OpenDocument(pdfToHtmlOptions.OpenInputStream(0));
            if (document == null)
                return result;

            // Save is given a name from the localization resources rather than the caller's
            // output.
            var destFileName = GlobalLocalization.Resource.GetHTML;

            var output = pdfToHtmlOptions.Outputs[0];
            // The field assignment and Save share one lock, so another thread cannot swap
            // collectedHtmlStream between them.
            lock (s_collectedHtmlStreamLock)
            {
                // This must happen before Save below. Any output other than a Stream gets Stream.Null,
                // so an earlier caller's stream is never written again.
                PdfToHtmlOptions.collectedHtmlStream = output.DataType == DataType.Stream ? (output as StreamDataSource).Data : System.IO.Stream.Null;

                using (document)
                    document.Save(destFileName, pdfToHtmlOptions.GetHtmlSaveOptions());
            }

            // The result stream comes from OpenOutputStream(0) on the options and is taken after
            // the lock is released.
            result.ResultCollection.Add(new StreamResult(pdfToHtmlOptions.OpenOutputStream(0)));

            return result;
        }

        /// <summary>
        /// Wraps the stream in a Document with the Html processing level; both conversions to HTML
        /// open their input here.
        /// </summary>
        private Document OpenDocument(System.IO.Stream stream)
        {
            var document = new Document(stream);
            document.SetProcessingLevel(ProcessingLevel.Html);
            return document;
        }

        /// <summary>
        /// Loads the first input as HTML with settings copied from the options, saves it as PDF to
        /// the first output, and returns a FileResult or StreamResult for that output.
        /// </summary>
        private ResultContainer ConvertHtmlToPdf(HtmlToPdfOptions htmlToPdfOptions)
        {
            var result = new ResultContainer();

            // BasePath is passed to the HtmlLoadOptions constructor only when it is non-null;
            // otherwise the parameterless constructor is used.
            var loadOptions = htmlToPdfOptions.BasePath != null ? new HtmlLoadOptions(htmlToPdfOptions.BasePath) : new HtmlLoadOptions();
            loadOptions.IsRenderToSinglePage = htmlToPdfOptions.IsRenderToSinglePage;
            loadOptions.HtmlMediaType = htmlToPdfOptions.HtmlMediaType;
            loadOptions.PageLayoutOption = htmlToPdfOptions.PageLayoutOption;
            loadOptions.PageInfo = htmlToPdfOptions.PageInfo;
            // Declared outside the using so the stream can still be placed in a StreamResult after
            // the document is disposed.
            System.IO.Stream outputStream = null;

            using (var document = new Document(htmlToPdfOptions.OpenInputStream(0), loadOptions))
            {
                document.SetProcessingLevel(ProcessingLevel.Html);
                outputStream = htmlToPdfOptions.OpenOutputStream(0);
                try
                {
                    document.Save(outputStream);
                }
                finally
                {
                    // The finally closes the output even if Save throws, except when the output is
                    // a Stream data source, which is left open for the caller to read through the
                    // StreamResult.
                    if (htmlToPdfOptions.Outputs[0].DataType != DataType.Stream)
                        this.CloseStream(outputStream);
                }
            }

            IOperationResult operationResult = null;
            var output = htmlToPdfOptions.Outputs[0];
            // The result type follows the first output's DataType: File reports its path, and
            // Stream reports the still-open stream.
            switch (output.DataType)
            {
                case DataType.File:
                    operationResult = new FileResult(((FileDataSource)output).Path);
                    break;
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
    /// Settings that ConvertHtmlToPdf copies onto HtmlLoadOptions; IsRenderToSinglePage starts
    /// false, BasePath starts null, and the two enums start at their default values.
    /// </summary>
    public sealed class HtmlToPdfOptions : PdfConverterOptions
    {
        private bool m_isRenderToSinglePage = false;
        private string m_basePath;

        private HtmlMediaType m_htmlMediaType;
        private HtmlPageLayoutOption m_pageLayoutOption;

        private PageInfo m_pageInfo;

        /// <summary>
        /// Creates an instance of <see cref="HtmlToPdfOptions"/>
        /// </summary>
        public HtmlToPdfOptions()
            : base()
        {
            // PageInfo starts as a new PageInfo, so ConvertHtmlToPdf copies a default instance
            // rather than null unless the caller assigns null.
            this.PageInfo = new PageInfo();
        }

        /// <inheritdoc/>
        public override string OperationName => GlobalLocalization.Resource.HtmlToPdfOperationName;

        /// <summary>
        /// Gets or sets a flag indicating whether to draw images align the height of page.
        /// </summary>
        public bool IsRenderToSinglePage
        {
            get => this.m_isRenderToSinglePage; set => this.m_isRenderToSinglePage = value;
        }

        /// <summary>
        /// Gets or sets Html base path
        /// </summary>
        public string BasePath
        {
            get => this.m_basePath; set => this.m_basePath = value;
        }

        public HtmlMediaType HtmlMediaType
        {
            get => this.m_htmlMediaType; set => this.m_htmlMediaType = value;
        }

        public HtmlPageLayoutOption PageLayoutOption
        {
            get => this.m_pageLayoutOption; set => this.m_pageLayoutOption = value;
        }

        public PageInfo PageInfo { get => this.m_pageInfo; set => this.m_pageInfo = value; }
    }


    #endregion

    #region Internal sealed classes

    #endregion
}
