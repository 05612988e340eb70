using GalnoRas.Merger.Domain;
using System;
using System.Collections.Generic;
using GalnoRas.Merger.Legacy.Domain.Format;

namespace GalnoRas.Merger.Legacy.Domain
{
    /// <summary>
    /// Provides general information about a document.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class DocumentInfo
    {
        private Guid guid;
        private string password;
        private string extension;
        private DateTime dateCreated;
        private DateTime dateModified;
        private IList<PageInfo> pages;
        private int maxPageHeight;
        private int maxPageWidth;
        private long size;
        private FileFormat fileFormat;

        /// <summary>
        /// Initializes a new instance of DocumentInfo with a unique identifier.
        /// </summary>
        public DocumentInfo()
        {
        }

        /// <summary>
        /// Gets a unique identifier.
        /// </summary>        
        public Guid GUID
        {
            get
            {
                return guid;
            }

            set
            {
                guid = value;
            }
        }

        /// <summary>
        /// Gets a password.
        /// </summary>        
        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                password = value;
            }
        }

        /// <summary>
        /// Gets an extension.
        /// </summary>
        public string Extension
        {
            get
            {
                return extension;
            }

            set
            {
                extension = value;
            }
        }



        /// <summary>
        /// Gets a DateTime when the document was created.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return dateCreated;
            }

            set
            {
                dateCreated = value;
            }
        }

        /// <summary>
        /// Gets a DateTime when the document was modified.
        /// </summary>
        public DateTime DateModified
        {
            get
            {
                return dateModified;
            }

            set
            {
                dateModified = value;
            }
        }

        /// <summary>
        /// Gets page information of each page.
        /// </summary>
        public IList<PageInfo> Pages
        {
            get
            {
                return pages;
            }

            set
            {
                pages = value;
            }
        }
    
        /// <summary>
        /// Gets maximum height of a document page.
        /// </summary>
        public int MaxPageHeight
        {
            get
            {
                return maxPageHeight;
            }

            set
            {
                maxPageHeight = value;
            }
        }

        /// <summary>
        /// Gets maximum width of a document page.
        /// </summary>
        public int MaxPageWidth
        {
            get
            {
                return maxPageWidth;
            }

            set
            {
                maxPageWidth = value;
            }
        }

        /// <summary>
        /// Gets the document size in bytes.
        /// </summary>
        public long Size
        {
            get
            {
                return size;
            }

            set
            {
                size = value;
            }
        }

        /// <summary>
        /// Gets a file format.
        /// </summary>
        public FileFormat FileFormat
        {
            get
            {
                return fileFormat;
            }

            set
            {
                fileFormat = value;
            }
        }
    }
}
