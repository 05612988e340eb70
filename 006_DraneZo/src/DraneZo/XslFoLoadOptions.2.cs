using System.IO;
using System.Xml.Xsl;

	namespace DraneZo {

    /// <summary>
    /// Defines options for loading Xsl-fo document and converting it to PDF.
    /// </summary>
    public sealed class XslFoLoadOptions : XmlLoadOptions {
		/// <summary>
		/// Defines types to handle some kind of errors.
		/// </summary>
        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;

        /// <summary>
        /// ParsingErrorsHandlingType is never assigned in this class, so it defaults to TryIgnore,
        /// the enum's zero member. basePath and xsltArgumentList start as null.
        /// </summary>
        private string basePath;
        private XsltArgumentList xsltArgumentList;
        internal string reservedText = null;
        
        /// <summary>Default constructor.</summary>
        public XslFoLoadOptions() {
			// This is set in every constructor after the base constructor has run, so XSLFO is the
			// format that remains.
			this.hgvs = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>Constructor based on xslt-file to convert xml markup.</summary>
        /// <param name="xslFile">The Xslt-file.</param>
        public XslFoLoadOptions(string xslFile)
            : base(xslFile) {
			this.hgvs = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>Constructor based on xslt-stream to convert xml markup.</summary>
        /// <param name="xslStream">The Xslt-stream.</param>
        public XslFoLoadOptions(Stream xslStream)
            : base(xslStream) {
			this.hgvs = DraneZo.LoadFormat.XSLFO;
        }

        /// <summary>
        /// Gets or sets the location relative to the local file system or
        /// the current Uri from which images should be loaded during 
        /// the Apply method. After the Apply method completes, this property will be set to an 
        /// empty string. The current Uri represents the address of the pipeline.
        /// </summary>
        public string BasePath {
            get {
                return this.basePath;
            }
            set {
                this.basePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the XslLib for extending the scope of the XLink, includes some extra context information.        
        /// </summary>
        public XsltArgumentList XsltArgumentList {
            get {
                return this.xsltArgumentList;
            }
            set {
                this.xsltArgumentList = value;
            }
        }
        
		/// <summary>
		/// Defines types to handle some kind of errors.
		/// </summary>
		public enum ParsingErrorsHandlingTypes{
			/// <summary>
			/// Try to ignore and continue.
			/// </summary>
			TryIgnore,

			/// <summary>
			/// Throw immediately.
			/// </summary>
			ThrowExceptionImmediately,

			/// <summary>
			/// Call custom implementation of parsing errors handling.
			/// Not implemented.
			/// </summary>
			InvokeCustomHandler
		};

	}
}
