using System;
using System.Collections.Generic;

namespace GalnoRas.Merger.Domain
{
    /// <summary>
    /// Model which represents information about the documents
    /// </summary>
    public class DocumentInfo
    {
        private string password;
        private Guid guid;
        // Extension of the file
        private string extension;
        // Date created
        private DateTime dateCreated;
        // Date modified
        private DateTime dateModified;
        // List of the PageInfo objects which represent information about the document pages
        private IList<PageInfo> pages;
        // Max page height of documents in the document list
        private int maxPageHeight;
        // Max page width of documents in the document list
        private int maxPageWidth;
        // Size
        private long size;
        // Format
        private Format.FileFormat fileFormat;
        /// <summary>
        /// Default constructor
        /// </summary>
        public DocumentInfo()
        {
        }

        /// <summary>
        /// Identifier for this document; the shown code never sets it, so it stays Guid.Empty until
        /// a caller assigns it.
        /// </summary>
        public Guid GUID { get { return guid; } set { guid = value; } }

        /// <summary>
        /// Password used to open the document; null when none was supplied.
        /// </summary>
        public string Password { get { return password; } set { password = value; } }

        public string Extension { get { return extension; } set { extension = value; } }

        public DateTime DateCreated { get { return dateCreated; } set { dateCreated = value; } }

        public DateTime DateModified { get { return dateModified; } set { dateModified = value; } }

        /// <summary>
        /// Pages is null until assigned; the default constructor does not create a list.
        /// </summary>
        public IList<PageInfo> Pages { get { return pages; } set { pages = value; } }

        /// <summary>
        /// MaxPageHeight and MaxPageWidth are stored as given and not computed from Pages here, so
        /// they can disagree with the list.
        /// </summary>
        public int MaxPageHeight { get { return maxPageHeight; } set { maxPageHeight = value; } }

        public int MaxPageWidth { get { return maxPageWidth; } set { maxPageWidth = value; } }

        /// <summary>
        /// Size is kept as a long so that files over 2 GB are not truncated.
        /// </summary>
        public long Size { get { return size; } set { size = value; } }

        public Format.FileFormat FileFormat { get { return fileFormat; } set { fileFormat = value; } }
    }
}
