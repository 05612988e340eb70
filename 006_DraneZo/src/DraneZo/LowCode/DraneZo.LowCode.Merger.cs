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
    /// Concatenates input documents into PDF file.
    /// </summary>
    public sealed class Merger : IPlugin
    {
        /// <summary>
        /// Processes the given options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns>The process result.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // Null throws ArgumentException. Any type other than MergeOptions throws
            // InvalidOperationException.
            if (options == null)
                throw new System.ArgumentException(GlobalLocalization.Resource.ExceptionOperationsOptionsNull, GlobalLocalization.Resource.ExceptionNameMergeOptions);

            if (options is MergeOptions mergeOptions)
                return this.MergeDocuments(options as MergeOptions);

            throw new System.InvalidOperationException(GlobalLocalization.Resource.ExceptionConvertOptions);
        }

        /// <summary>
        /// Streams are closed in the finally block only when the matching Close flag is set. The
        /// result is added after the finally block, so a failed merge adds no result.
        /// </summary>
        private ResultContainer MergeDocuments(OrganizerBaseOptions organizerBaseOptionsBase)
        {
            var resultContainer = new ResultContainer();

            System.IO.Stream[] streamCollection = null;
            System.IO.Stream streamResult = null;
            Document[] documentCollection = null;
            Document document = null;
            try
            {
                // If an earlier step throws, streamCollection or streamResult is still null when
                // the finally block passes it on.
                streamCollection = organizerBaseOptionsBase.GetInputStreamCollection();

                documentCollection = organizerBaseOptionsBase.GetDocumentCollection(streamCollection, ProcessingLevel.Merge);
                document = this.CombineDocuments(documentCollection, organizerBaseOptionsBase);

                streamResult = organizerBaseOptionsBase.GetOutputStream(0);
                document.Save(streamResult);
            }
            finally
            {
                document?.Dispose();
                if (documentCollection != null)
                    foreach (var item in documentCollection)
                        item?.Dispose();
                if (organizerBaseOptionsBase.CloseInputStreams)
                    organizerBaseOptionsBase.CloseInputStreamCollection(streamCollection);
                if (organizerBaseOptionsBase.CloseOutputStreams)
                    organizerBaseOptionsBase.CloseOutputStream(streamResult);
            }

            // When CloseOutputStreams is set, streamResult has already been closed by the time it
            // is passed here.
            organizerBaseOptionsBase.AddResult(resultContainer, organizerBaseOptionsBase, streamResult, 0);

            return resultContainer;
        }

        /// <summary>
        /// Pages are appended in input order. For example, inputs with 2 and 3 pages give pages 1–2
        /// from the first and 3–5 from the second. An empty collection gives a document with no
        /// pages.
        /// </summary>
        private Document CombineDocuments(Document[] documentCollection, OrganizerBaseOptions organizerBaseOptions)
        {
            var document = new Document();
            document.SetProcessingLevel(ProcessingLevel.Merge);

            foreach (var item in documentCollection)
            {
                document.Pages.Add(item.Pages);
            }

            return document;
        }

    }

    /// <summary>
    /// Represents the result container for storing operation results.
    /// </summary>
    /// <remarks>
    /// Based on the <see cref="PdfExtractorTargetDataType"/> operation result may contains
    /// File operation results. In case of several PDF documents to extraction
    /// several file results may be added into the container.
    /// Stream operation results only available if the pdf document was provided as a stream.
    /// Data operation results such as text, data, etc.
    /// </remarks>
    public sealed class ObjectResult : IOperationResult
    {
        /// <summary>
        /// The constructor fixes the flags: only IsObject is true. As a result ToFile always
        /// returns null and ToString always falls back to the base implementation.
        /// </summary>
        private readonly object m_data;
        private readonly bool m_isFile;
        private readonly bool m_isStream;
        private readonly bool m_isString;
        private readonly bool m_isObject;

        /// <summary>
        /// Initializes an instance of Object result.
        /// </summary>
        /// <param name="data">The result of the extraction.</param>
        internal ObjectResult(object data)
        {
            this.m_data = data;
            this.m_isFile = false;
            this.m_isStream = false;
            this.m_isString = false;
            this.m_isObject = true;
        }

        /// <summary>
        /// Gets a value indicating whether the data was extracted as a file.
        /// </summary>
        public bool IsFile => this.m_isFile;

        /// <summary>
        /// Gets a value indicating whether the data extracted as an stream.
        /// </summary>
        public bool IsStream => this.m_isStream;

        /// <summary>
        /// Gets a value indicating whether the source was extracted as a string.
        /// </summary>
        public bool IsString => this.m_isString;

        /// <summary>
        /// Gets a value indicating whether the source was extracted as an Object.
        /// </summary>
        public bool IsObject => this.m_isObject;

        /// <summary>
        /// Gets the result of the extraction.
        /// </summary>
        public object Data => this.m_data;

        /// <summary>
        /// Gets a file extraction result.
        /// </summary>
        public string ToFile()
        {
            // IsFile is always false for this type, so this branch is never taken.
            if (this.IsFile)
                return this.Data as string;
            return null;
        }

        /// <summary>
        /// Gets a stream extraction result.
        /// </summary>
        public System.IO.Stream ToStream() => this.Data as System.IO.Stream;

        /// <inheritdoc/>
        public override string ToString()
        {
            // IsString is always false here, so base.ToString() is what is returned.
            if (this.IsString)
                return this.Text;
            return base.ToString();
        }

        /// <summary>
        /// Gets a text extraction result.
        /// </summary>
        public string Text => this.m_data as string;
    }

    #endregion

    #region Internal sealed classes

    #endregion
}
