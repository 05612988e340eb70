using System.IO;
using System.Xml.Xsl;
using DraneZo.Help;

namespace DraneZo
{
    /// <summary>
    /// Load XslFo document options
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        /// <summary>
        /// Null unless set.
        /// </summary>
        private string m_basePath;
        /// <summary>
        /// Null unless set.
        /// </summary>
        private XsltArgumentList m_argList;
        internal string sourceText;
        /// <summary>
        /// TryIgnore must stay first. As value 0 it is the default of the uninitialized
        /// ParsingErrorsHandlingType field below.
        /// </summary>
        public enum ParsingErrorsHandlingTypes 
        {
            TryIgnore,
            ThrowExceptionImmediately,
            InvokeCustomHandler
        }
        
        /// <summary>
        /// Identifies whether errors while parsing XML document should be ignored (TryIgnore), 
        /// or exception should be thrown (ThrowExceptionImmediately), 
        /// or client handling algorithm is to be invoked (InvokeCustomHandler, not implemented currently).
        /// Default value is TryIgnore.
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        public XslFoLoadOptions()
            : base()
        {
            // Set after the base constructor runs, replacing whatever format it assigned. The
            // other two constructors do the same.
            this.LoadFormat = Pdf.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslFile">XSL FO file.</param>
        public XslFoLoadOptions(string xslFile)
            : base(xslFile)
        {
            this.LoadFormat = Pdf.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XslFoLoadOptions"/> class.
        /// </summary>
        /// <param name="xslStream">XSL FO stream.</param>
        public XslFoLoadOptions(Stream xslStream)
            : base(xslStream)
        {
            this.LoadFormat = Pdf.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Gets or sets base path for finding external resources.
        /// </summary>
        public string BasePath { get { return m_basePath; } set { m_basePath = value; } }

        /// <summary>
        /// Gets or sets argument list for XSLT document processing.
        /// </summary>
        public XsltArgumentList XsltArgumentList { get { return m_argList; } set { m_argList = value; } }
    }
}
