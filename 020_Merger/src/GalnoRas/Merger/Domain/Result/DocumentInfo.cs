using GalnoRas.Merger.Domain.Interfaces;
using System;

namespace GalnoRas.Merger.Domain.Result
{
    /// <summary>
    /// Provides general information about document
    /// </summary>
    [Serializable]
    public class DocumentInfo : IDocumentInfo
    {
        private long _size;
        #region ***** Constructor *****

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentInfo"/> class
        /// </summary>
        /// <param name="fileType"><see cref="FileType"/></param>
        /// <param name="pages">Pages</param>
        /// <param name="size">The size</param>
        public DocumentInfo(FileType fileType, IPageInfo[] pages, long size)
        {
            if (fileType == null)
            {
                throw new ArgumentNullException("fileType");
            }

            if (pages == null)
            {
                throw new ArgumentNullException("pages");
            }

            this.Type = fileType;

            this.Pages = pages;

            this.SetParameters(size);
        }

        #endregion

        #region ***** Properties *****

        /// <summary>
        /// Gets <see cref="FileType" />
        /// </summary>
        public FileType Type { get; }

        /// <summary>
        /// Gets page information of each page
        /// </summary>
        public IPageInfo[] Pages { get; }

        /// <summary>
        /// Gets page count of the document
        /// </summary>
        public int PageCount { get { return this.Pages.Length; } }

        /// <summary>
        /// Gets the size of file
        /// </summary>
        public long Size { get { return _size; } }

        /// <summary>
        /// Sets the size of file
        /// </summary>
        private void SetParameters(long value)
        {
            _size = value;
        }

        #endregion

        #region ***** Public Methods *****

        /// <summary>
        /// Gets the string has file type with page count
        /// </summary>
        /// <returns>The output string</returns>
        public override string ToString()
        {
            return string.Format("FileType : {0}, PageCount = {1}", this.Type, this.PageCount);
        }

        #endregion
    }
}
