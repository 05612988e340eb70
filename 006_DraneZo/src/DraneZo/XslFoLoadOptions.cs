using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace DraneZo
{
    /// <summary>
    /// Specify options for conversion from Xml to PDF using XSL-FO style sheet.
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        /// <summary>
        /// Both fields start null. This class applies no default and does no validation when they
        /// are set.
        /// </summary>
        private string basePath;
        private XsltArgumentList argumentList;

        /// <summary>
        /// Represents a parsing errors handling types.
        /// </summary>
        public enum ParsingErrorsHandlingTypes
        {
            /// <summary>
            /// Try ignoring declaration tag error. For example, unknown function function.
            /// </summary>
            TryIgnore,
            /// <summary>
            /// Throw exception immediatly.
            /// </summary>
            ThrowExceptionImmediately,
            /// <summary>
            /// Invokes a custom handler.
            /// </summary>
            InvokeCustomHandler
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        public XslFoLoadOptions()
            : base()
        {
            // The base constructor runs first, so this assignment replaces whatever load format it
            // set. All three constructors repeat it so that every instance loads as XSL-FO.
            this.LoadFormat = LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        public XslFoLoadOptions(string xslFile)
            : base(xslFile)
        {
            this.LoadFormat = LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        public XslFoLoadOptions(Stream xslStream)
            : base(xslStream)
        {
            this.LoadFormat = LoadFormat.XSLFO;
        }

        /// <summary>
        /// Gets or sets the base path for this operation. Specifies the base directory for this operation. It should be used in conjunction with relative paths specified in source Xml file, which contains Xml-object which resolves directories and returns combined path.
        /// </summary>
        public string BasePath
        {
            get { return this.basePath; }
            set { this.basePath = value; }
        }

        /// <summary>
        /// Provides specification for conversion using XslTransform
        /// </summary>
        public XsltArgumentList XsltArgumentList
        {
            get { return this.argumentList; }
            set { this.argumentList = value; }
        }

        /// <summary>
        /// Provides variable for set functionality how DraneZo manage parsing XSL-FO errors. The default value is TryIgnore
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

        /// <summary>
        /// No constructor sets this field, so it stays null until assigned.
        /// </summary>
        internal string outputPath;
    }
}
