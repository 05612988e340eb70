namespace DraneZo
{
    /// <summary>
    /// Provides options that control how a PDF file is created from an XSLT-FO and XML sources.
    /// </summary>
    /// <example>
    /// <code>
    /// // Use XslFoLoadOptions
    /// XslFoLoadOptions loadOption = new XslFoLoadOptions();
    /// // Open document
    /// Document document = new Document(inPath, loadOption);
    /// // Save output
    /// document.Save(outPath);
    /// </code>
    /// </example>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        /// <summary>
        /// XSL FO parsing error processing options.
        /// </summary>
        public enum ParsingErrorsHandlingTypes
        {
            /// <summary>
            /// Attempt to ignore the error and continue parsing.
            /// </summary>
            TryIgnore,

            /// <summary>
            /// Throw exception immediately.
            /// </summary>
            ThrowExceptionImmediately,

            /// <summary>
            /// Ask user to ignore the error using custome error handler.
            /// </summary>
            InvokeCustomHandler
        }

        /// <summary>
        /// Provides way for application to control how XSL FO parsing errors are handled.
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

        string basePath;
        /// <summary>
        /// Gets or sets the BasePath.
        /// </summary>
        public string BasePath { get { return basePath; } set { basePath = value; } }

        /// <summary>
        /// There is no public accessor; only code inside the assembly sets or reads this.
        /// </summary>
        internal string outputPath;

        /// <summary>
        /// Starts null. The list is held by reference, so changes made to it after assignment are
        /// visible through these options.
        /// </summary>
        System.Xml.Xsl.XsltArgumentList xsltArgumentList = null;
        /// <summary>
        /// Gets or sets the XsltArgumentList.
        /// </summary>
        public System.Xml.Xsl.XsltArgumentList XsltArgumentList
        {
            get { return xsltArgumentList; }
            set { xsltArgumentList = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <example>
        /// <code>
        /// // Use XslFoLoadOptions
        /// XslFoLoadOptions loadOption = new XslFoLoadOptions();
        /// // Open document
        /// Document document = new Document(inPath, loadOption);
        /// // Save output
        /// document.Save(outPath);
        /// </code>
        /// </example>
        public XslFoLoadOptions()
        {
            // ParsingErrorsHandlingType is left at its default, TryIgnore, the enum's zero member.
            // BasePath also starts null.
            FileFormat = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslFile">XSL file.</param>
        /// <example>
        /// <code>
        /// // Use XslFoLoadOptions
        /// XslFoLoadOptions loadOption = new XslFoLoadOptions();
        /// // Open document
        /// Document document = new Document(dataDir + "input_xslt.xml", loadOption);
        /// // Save output
        /// document.Save(dataDir + "XslFoLoadOptions_Constructor_out.pdf");
        /// </code>
        /// </example>
        public XslFoLoadOptions(string xslFile) : base(xslFile)
        {
            // The base constructor receives the XSL path and runs first. This line then resets the
            // format to XSLFO, overriding anything the base set.
            FileFormat = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslStream">XSL stream.</param>
        /// <example>
        /// <code>
        /// // Use XslFoLoadOptions
        /// XslFoLoadOptions loadOptions = new XslFoLoadOptions();
        /// // open a stream
        /// var fs = new FileStream(dataDir + "input_xslt.xml", FileMode.Open);
        /// // Open document
        /// Document doc = new Document(fs, loadOptions);
        /// // Save output
        /// doc.Save(dataDir + "XslFoLoadOptions_Constructor_Stream_out.pdf");
        /// </code>
        /// </example>
        public XslFoLoadOptions(System.IO.Stream xslStream) : base(xslStream)
        {
            // As with the path overload, the format is reassigned after the base constructor
            // handles the stream.
            FileFormat = DraneZo.LoadFormat.XSLFO;
        }
    }
}
