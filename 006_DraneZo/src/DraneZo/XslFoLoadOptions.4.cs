namespace DraneZo
{
    using DraneZo.Text;
    using System.IO;
    using System.Xml.Xsl;

    /// <summary>
    /// Represents Xsl-FO file load options
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        /// <summary>
        /// Enumeration which contains types of input Fo document parsing errors handling
        /// </summary>
        public enum ParsingErrorsHandlingTypes
        {
            /// <summary>
            /// The input Fo-document parsing error will be ignoring any way, conversion process will be trying to execute anyway.
            /// </summary>
            TryIgnore,
            /// <summary>
            /// The input Fo-document parsing error will cause an immediately conversion error and standard conversion result error event raising.
            /// </summary>
            ThrowExceptionImmediately,
            /// <summary>
            /// The input Fo-document parsing error will be processed by custom defined-parsing errors handler.
            /// </summary>
            InvokeCustomHandler,
        }

        /// <summary>
        /// Indicates, what should we do if an input Fo-document contains some parsing errors. By default all such errors are ignored.
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

        /// <summary>
        /// basePath and argumentList stay null until set through BasePath and XsltArgumentList.
        /// </summary>
        private string basePath;
        private XsltArgumentList argumentList;
        internal string xslFileName;

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        public XslFoLoadOptions()
        {
            // Every constructor leaves ParsingErrorsHandlingType at its zero value, TryIgnore, so
            // parsing errors are ignored unless it is changed.
            this.LoadFormat = Pdf.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslFile">File name.</param>
        public XslFoLoadOptions(string xslFile) : base(xslFile)
        {
            // The base constructor runs first with the XSL file name. The format is assigned
            // afterwards, so it always ends as XSLFO.
            this.LoadFormat = Pdf.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslStream">Xslt stream.</param>
        public XslFoLoadOptions(Stream xslStream) : base(xslStream)
        {
            // Same order with an XSLT stream: the base class receives the stream as given, then
            // the format is fixed to XSLFO.
            this.LoadFormat = Pdf.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Gets or sets base path where additional resources are located
        /// </summary>
        public string BasePath { get => this.basePath; set => this.basePath = value; }

        /// <summary>
        /// Gets or sets argument list
        /// </summary>
        public XsltArgumentList XsltArgumentList { get => this.argumentList; set => this.argumentList = value; }
    }
}
