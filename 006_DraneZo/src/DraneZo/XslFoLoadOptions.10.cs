using System.Xml.Xsl;

namespace DraneZo
{
    /// <summary>
    /// Load options for XslFo-files.
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        /// <summary>
        /// Types to resolve XSL FO rendering errors.
        /// </summary>
        public enum ParsingErrorsHandlingTypes
        {
            /// <summary>
            /// Try to ignore errors and do the best for rendering.
            /// </summary>
            TryIgnore,

            /// <summary>
            /// Throw exception on the first error.
            /// </summary>
            ThrowExceptionImmediately,

            /// <summary>
            /// Use custom handling if a custom handler is set.
            /// </summary>
            InvokeCustomHandler,
        }

        /// <summary>
        /// The method to resolve XSL FO rendering errors.
        /// </summary>
#pragma warning disable 0649

        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

#pragma warning restore 0649

        /// <summary>
        /// ParsingErrorsHandlingType is a plain field with no initializer, so it defaults to the
        /// first enum member, TryIgnore. Reordering the enum changes that default.
        /// </summary>
        private string _basePath;
        private XsltArgumentList _xsltArgumentList;
        internal string reservedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        public XslFoLoadOptions()
        {
            MainLoadFormat = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslFile">A XSL FO (XML-file).</param>
        public XslFoLoadOptions(string xslFile) : base(xslFile)
        {
            // Each constructor sets the format after the base constructor has run, so it overrides
            // whatever XmlLoadOptions assigned.
            MainLoadFormat = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslStream">A stream containing XSL FO.</param>
        public XslFoLoadOptions(System.IO.Stream xslStream) : base(xslStream)
        {
            MainLoadFormat = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Paths to directories with resources related to a XSL FO file.
        /// </summary>
        public string BasePath
        {
            // Stored as given, with no check that the directories exist.
            get { return _basePath; }
            set { _basePath = value; }
        }

        /// <summary>
        /// Optional <see cref="XsltArgumentList"/> used during XSLT transformation of the source XSL FO.
        /// </summary>
        public XsltArgumentList XsltArgumentList
        {
            get { return _xsltArgumentList; }
            set { _xsltArgumentList = value; }
        }
    }
}
