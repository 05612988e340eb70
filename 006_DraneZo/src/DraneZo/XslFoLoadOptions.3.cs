using System.Xml.Xsl;



namespace DraneZo

{
    /// <summary>

    /// Class represents LoadFormat for XslFo and options specific for this format.

    /// </summary>

    public sealed class XslFoLoadOptions : XmlLoadOptions

    {

        /// <summary>

        /// Represents how to handle XSL-FO parsing errors.

        /// </summary>

        public enum ParsingErrorsHandlingTypes

        {

            /// <summary>

            /// Skip errors and disable logging.

            /// </summary>

            TryIgnore,



            /// <summary>

            /// Throw first exception immediately.

            /// </summary>

            ThrowExceptionImmediately,



            /// <summary>

            /// Your own code of handling errors should be implemented.

            /// </summary>

            InvokeCustomHandler

        }



        #region Public Fields



        /// <summary>

        /// Manages how parsing errors should be handled.

        /// </summary>

        public ParsingErrorsHandlingTypes ParsingErrorsHandlingType;



        #endregion



        #region Private Fields



        /// <summary>
        /// Null until set by the caller.
        /// </summary>
        private string _basePath;



        /// <summary>
        /// Held by reference, so parameters added to the list after assignment are still seen by
        /// whatever reads this property.
        /// </summary>
        private XsltArgumentList _xsltArgumentList;





        internal string customPath;



        #endregion



        #region Constructors





        /// <summary>

        /// Initializes a new instance of the XslFoLoadOptions class.

        /// </summary>

        public XslFoLoadOptions()

        {

            // No constructor sets ParsingErrorsHandlingType, so it starts as TryIgnore, the enum's
            // zero value.
            FileFormat = LoadFormat.XSLFO;

        }



        /// <summary>

        /// Initializes a new instance of the XslFoLoadOptions class using the specified XSLT-transformation.

        /// </summary>

        /// <param name="xslFile">Path to XSLT-transformation file.</param>

        public XslFoLoadOptions(string xslFile) : base(xslFile)

        {

            // Runs after the base constructor has taken the XSLT file, so the format is XSLFO
            // whatever the base set.
            FileFormat = LoadFormat.XSLFO;

        }



        /// <summary>

        /// Initializes a new instance of the XslFoLoadOptions class using the specified XSLT-transformation.

        /// </summary>

        /// <param name="xslStream">Stream containing XSLT-transformation.</param>

        public XslFoLoadOptions(System.IO.Stream xslStream) : base(xslStream)

        {
            // As with the file path overload, the format is set after the base constructor has
            // taken the stream.
            FileFormat = LoadFormat.XSLFO;

        }

        #endregion



        /// <summary>

        /// Gets or sets base path for external images.

        /// </summary>

        public string BasePath { get => _basePath; set => _basePath = value; }





        /// <summary>

        /// Gets or sets the argument list passed to the XSLT transformation.

        /// </summary>

        public XsltArgumentList XsltArgumentList { get => _xsltArgumentList; set => _xsltArgumentList = value; }

    }

}
