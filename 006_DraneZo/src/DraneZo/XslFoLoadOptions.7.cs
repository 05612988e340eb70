using System;
using System.Xml.Xsl;
using System.IO;

namespace DraneZo
{
    /// <summary>
    /// Represents optional parameters used by <see cref="Document.Document(string,LoadOptions)">PDF document loader</see>.
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions
    {   
        /// <summary>
        /// Types of XslFoLoadOptions.ParsingErrorsHandlingType
        /// </summary>
        public enum ParsingErrorsHandlingTypes
        {
            /// <summary>
            /// Try ignore.
            /// </summary>
            TryIgnore,
            /// <summary>
            /// Throw exception immediately.
            /// </summary>
            ThrowExceptionImmediately,
            /// <summary>
            /// Invoke custom handler.
            /// </summary>
            InvokeCustomHandler
        }

        /// <summary>
        /// Type of saving PDF file after errors.
        /// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;
        /// <summary>
        /// Null unless BasePath is set.
        /// </summary>
        private string _basePath;
        private XsltArgumentList _argsList;
        internal string baseUri;

        /// <summary>
        /// Constructs XslFoLoadOptions object to be used by <see cref="Document.Document(string,LoadOptions)">PDF document loader</see>.
        /// </summary>
        public XslFoLoadOptions()
        {
            // Assigned after the base constructor has run, so XSLFO replaces any format the base
            // set.
            LoadFormat = LoadFormat.XSLFO;
        }
        /// <summary>
        /// Constructs XslFoLoadOptions object to be used by <see cref="Document.Document(string,LoadOptions)">PDF document loader</see>.
        /// </summary>
        /// <param name="xslFile">Name of the file containing xsl sheet</param>
        public XslFoLoadOptions(string xslFile)
            : base(xslFile)
        {
            // The stylesheet file name is handed to the base XML options; the format is then
            // overridden to XSLFO.
            LoadFormat = LoadFormat.XSLFO;
        }
        /// <summary>
        /// Constructs XslFoLoadOptions object to be used by <see cref="Document.Document(string,LoadOptions)">PDF document loader</see>.
        /// </summary>
        /// <param name="xslStream">Stream containing xsl sheet</param>
        public XslFoLoadOptions(Stream xslStream)
            : base(xslStream)
        {
            // The stylesheet stream is handed to the base XML options; the format is then
            // overridden to XSLFO.
            LoadFormat = LoadFormat.XSLFO;
        }
        /// <summary>
        /// Gets or sets BasePath
        /// </summary>
        public string BasePath
        {
            get { return _basePath; }
            set { _basePath = value; }
        }

        /// <summary>
        /// Gets or sets XSLT parameters including local path of jar files for malformed and incomplete XSLFO
        /// </summary>
        public XsltArgumentList XsltArgumentList
        {
            // Holds the caller's list by reference, so later changes to it are visible through
            // this property.
            get { return _argsList; }
            set { _argsList = value; }
        }
    }
}
