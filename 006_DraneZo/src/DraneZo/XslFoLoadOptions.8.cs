using System.Xml.Xsl;
using System;
using System.IO;
namespace DraneZo
{
    /// <summary>
    /// Represents XSL-FO load options.
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        private String _basePath;

        private XsltArgumentList _xsltArgumentList;

        /// <summary>
        /// Internal and not initialized here, so it stays null unless assigned from outside this
        /// class.
        /// </summary>
        internal string customXslPath;

        /// <summary>
        /// Represents XSL-FO parsing options
        /// </summary>
        public enum ParsingErrorsHandlingTypes
        {
            /// <summary>
            /// Try ignore XSLT errors
            /// </summary>
            TryIgnore,

            /// <summary>
            /// Throw exception immediately
            /// </summary>
            ThrowExceptionImmediately,

            /// <summary>
            /// Trying to invoke custom handler, otherwise ignore
            /// </summary>
            InvokeCustomHandler
        }

        /// <summary>
        /// Gets or sets XSLT error handler type.
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

        /// <summary>
        /// Initializes a new instance of the XslFoLoadOptions class.
        /// </summary>
        public XslFoLoadOptions()
        {
            // The base constructor runs first, so LoadFormat is overwritten here.
            // ParsingErrorsHandlingType keeps its default, TryIgnore, which is the enum's first
            // member.
            this.LoadFormat = LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the XslFoLoadOptions class.
        /// </summary>
        /// <param name="xslFile">The XSLT stylesheet to use for LoadOptions.</param>
        public XslFoLoadOptions(String xslFile)
            : base(xslFile)
        {
            // This runs after base(xslFile), so the format set here is the one that remains.
            this.LoadFormat = LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the  XslFoLoadOptions class.
        /// </summary>
        /// <param name="xslStream">The XSLT stylesheet to use for LoadOptions.</param>
        public XslFoLoadOptions(Stream xslStream)
            : base(xslStream)
        {
            // This runs after base(xslStream), so the format set here is the one that remains.
            this.LoadFormat = LoadFormat.XSLFO;
        }

        /// <summary>
        /// Gets or sets fonts and resources base path.
        /// All XML and XSL 's document schema references must be relative.
        /// Optional parameter.
        /// </summary>
        public String BasePath
        {
            // Null unless set.
            get { return _basePath; }
            set { _basePath = value; }
        }

        /// <summary>
        /// Gets or sets XsltArgumentList.
        /// Optional parameter, null by default.
        /// </summary>
        public XsltArgumentList XsltArgumentList
        {
            // Null unless set.
            get { return _xsltArgumentList; }
            set { _xsltArgumentList = value; }
        }
    }
}
