/*
 * Load options for XSL-FO input, built on the XML load options. Each constructor sets the load
 * format to XSL-FO after the base constructor takes the optional XSL file path or stream. The base
 * path and the XSLT argument list are plain get/set properties over private fields. The parsing
 * error mode is a public field whose default is TryIgnore, the enum's first member.
 */
namespace DraneZo
{
    using System.IO;
    using System.Xml.Xsl;

    /// <summary>
    /// Specifies options for loading XSL-FO documents.
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {
        public enum ParsingErrorsHandlingTypes
        {
            TryIgnore,
            ThrowExceptionImmediately,
            InvokeCustomHandler,
        }

        /// <summary>
        /// Specifies how load process should handle XSL-FO parsing errors.
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

        private string basePath;
        private XsltArgumentList xsltArgumentList;
        internal string xslSourcePath;

        public XslFoLoadOptions()
        {
            loadFormat = LoadFormat.XSLFO;
        }

        public XslFoLoadOptions(string xslFile) : base(xslFile)
        {
            loadFormat = LoadFormat.XSLFO;
        }

        public XslFoLoadOptions(Stream xslStream) : base(xslStream)
        {
            loadFormat = LoadFormat.XSLFO;
        }

        public string BasePath
        {
            get => basePath;
            set => basePath = value;
        }

        public XsltArgumentList XsltArgumentList
        {
            get => xsltArgumentList;
            set => xsltArgumentList = value;
        }
    }
}
