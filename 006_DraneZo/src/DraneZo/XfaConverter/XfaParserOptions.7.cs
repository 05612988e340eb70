using System;
using Aspose.Foundation.UriResolver;
using System.Drawing;

namespace DraneZo.XfaConverter
{
    /// <summary>
    /// Provides options for XFA converter and parser.
    /// </summary>
    public class XfaParserOptions
    {
        /// <summary>
        /// Null until assigned; the constructor never sets it.
        /// </summary>
        private UriResolver myUriResolver;
        private Uri myBasePath;
        private SizeF myPageSize;
        private bool mySigned;
        /// <summary>
        /// Starts false, and only the setter changes it.
        /// </summary>
        private bool emulateRequierdGroups;

        /// <summary>
        /// Constructs XFA parser options.
        /// </summary>
        /// <param name="pageSize">Page size.</param>
        public XfaParserOptions(SizeF pageSize)
        {
            // Only the page size is set here. UriResolver and BasePath stay null, and Signed and
            // EmulateRequierdGroups stay false until assigned.
            myPageSize = pageSize;
        }

        /// <summary>
        /// Specifies the resolving of the remote URI-resources.
        /// Default value is null, it means default resolving of the Uri.
        /// </summary>
        public UriResolver UriResolver
        {
            get { return myUriResolver; }
            set { myUriResolver = value; }
        }

        /// <summary>
        /// Page size.
        /// </summary>
        public SizeF PageSize
        {
            // SizeF is a value type, so callers get a copy. Changing the returned value's width or
            // height does not change these options.
            get { return myPageSize; }
            set { myPageSize = value; }
        }

        /// <summary>
        /// Signed XFA document. If true then when converting to PDF Sign button is added to each page
        /// </summary>
        public bool Signed
        {
            get { return mySigned; }
            set { mySigned = value; }
        }


        /// <summary>
        /// if false - any radiobutton groups will not be required
        /// </summary>
        public bool EmulateRequierdGroups
        {
            get { return emulateRequierdGroups; }
            set { emulateRequierdGroups = value; }
        }


        /// <summary>
        /// Specifies the base path (starting part of the URI) for file path composition.
        /// Any URI narameter (file name, for example) in the source XFA document is appended to BasePath.
        /// There are three ways to specify the path:
        ///  - C:\XfaModel.xml (regular local file name)
        ///  - http://host:port/query/XfaModel.xml (absolute uri)
        ///  - UNC path
        ///
        ///  File will be opened for reading, Stream will be constructed.
        /// </summary>
        public Uri BasePath
        {
            // Null when never assigned.
            get { return myBasePath; }
            set { myBasePath = value; }
        }
    }
}
