using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Merger.Legacy.Domain.Format;
using GalnoRas.Merger.Legacy.Domain.Options;

namespace GalnoRas.Merger.Legacy.Domain
{
    /// <summary>
    /// Contains document stream and specific options.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class JoinItem
    {
        private Stream documetStream;
        private JoinOptions joinOptions;

        /// <summary>
        /// JoinItem default constructor.
        /// </summary>
        /// <param name="document">The document stream.</param>
        public JoinItem(Stream document)
            : this(document, FileFormat.Undefined, null, null)
        {
            
        }

        /// <summary>
        /// JoinItem constructor.
        /// </summary>
        /// <param name="document">The document stream.</param>
        /// <param name="password">The document password.</param>
        public JoinItem(Stream document, FileFormat fileFormat, string password)
            : this(document, fileFormat, password, null)
        {

        }

        /// <summary>
        /// JoinItem constructor.
        /// </summary>
        /// <param name="document">The document stream.</param>
        /// <param name="password">The document password.</param>
        /// <param name="pageNumbers">The page numbers.</param>
        public JoinItem(Stream document, FileFormat fileFormat, string password, List<int> pageNumbers)
        {
            Document = document;
            if (fileFormat == FileFormat.Undefined)
            {
                fileFormat = FormatDetector.GetFileFormat(StreamHelper.DetectFormat(ref document));
            }
            JoinOptions = new JoinOptions(fileFormat, password, pageNumbers);
        }   

        /// <summary>
        /// Gets or sets the document stream.
        /// </summary>
        public Stream Document
        {
            get { return documetStream; }
            set { documetStream = value; }
        }

        /// <summary>
        /// Gets or sets the document join options.
        /// </summary>
        public JoinOptions JoinOptions
        {
            get { return joinOptions; }
            set { joinOptions = value; }
        }

        /// <summary>
        /// Gets the document format.
        /// </summary>
        public FileFormat FileFormat
        {
            get { return JoinOptions.FileFormat; }
        }

        /// <summary>
        /// Gets the document password.
        /// </summary>
        public string Password
        {
            get { return JoinOptions.Password; }
        }

        /// <summary>
        /// Gets the list of document's page numbers.
        /// </summary>
        /// <param name="documentPageCount">The document's page count.</param>
        public List<int> PagesForDocument(int documentPageCount)
        {
            return JoinOptions.PagesForDocument(documentPageCount);
        }

        /// <summary>
        /// Gets the document's page numbers.
        /// </summary>
        public List<int> Pages
        {
            get { return JoinOptions.Pages; }
        }
    }
}
