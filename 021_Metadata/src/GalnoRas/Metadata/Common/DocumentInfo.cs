using System.Collections.Generic;

namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Represents a document information package.
    /// </summary>
    public class DocumentInfo : IDocumentInfo
    {
        private readonly RootMetadataPackage rootPackage;

        private IReadOnlyList<PageInfo> pages;

        internal DocumentInfo(RootMetadataPackage rootPackage)
        {
            this.rootPackage = rootPackage;
        }

        /// <summary>
        /// Gets the file type information.
        /// </summary>       
        public FileTypePackage FileType
        {
            get { return this.rootPackage.FileType; }
        }

        /// <summary>
        /// Gets the file size, in bytes.
        /// </summary>
        public long Size
        {
            // Read from the content stream on every access, so the size reflects the stream's
            // current length.
            get { return this.rootPackage.GetContentStream().Length; }
        }

        /// <summary>
        /// Gets the page count.
        /// </summary>
        public int PageCount
        {
            get
            {
                this.EnsurePages();
                return this.pages.Count;
            }
        }

        /// <summary>
        /// Gets the pages information.
        /// </summary>        
        public IReadOnlyList<PageInfo> Pages
        {
            get
            {
                this.EnsurePages();
                return this.pages;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the document is encrypted.
        /// </summary>
        /// <value>
        /// <c>true</c> if encrypted; otherwise, <c>false</c>.
        /// </value>
        public bool IsEncrypted
        {
            get
            {
                // Returns the root package's SupportsWriting result.
                return this.rootPackage.SupportsWriting();
            }
        }

        /// <summary>
        /// Pages are loaded on the first use of PageCount or Pages and then cached. Later calls do
        /// not reload them, so changes after the first call are not seen. A null result is not
        /// cached, and the load is repeated on the next access.
        /// </summary>
        private void EnsurePages()
        {
            if (this.pages == null)
            {
                this.pages = this.rootPackage.GetPages();
            }
        }
    }
}
