using DraneZo;
using DraneZo.Facades;
using GalnoRas.Conversion.FileTypes;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents PDF document information
    /// </summary>
    public class PdfDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Contains document version.
        /// </summary>
        private string _version;
        /// <summary>
        /// Contains title.
        /// </summary>
        private string _title;
        /// <summary>
        /// Contains author.
        /// </summary>
        private string _author;
        /// <summary>
        /// Contains false if the document is encrypted
        /// </summary>
        private bool _isPasswordProtected;
        /// <summary>
        /// Contains true landscape orientation; otherwise - false.
        /// </summary>
        private bool _isLandscape;
        /// <summary>
        /// Contains the page height
        /// </summary>
        private double _height;
        /// <summary>
        /// Contains the page width
        /// </summary>
        private double _width;
        /// <summary>
        /// Contains the document's toc
        /// </summary>
        private IList<TableOfContentsItem> _tableOfContents;

        /// <summary>
        /// Initializes a new instance of the PdfDocumentInfo class
        /// </summary>
        internal PdfDocumentInfo(DraneZo.Document document, FileType format, long size)
            : base(format, size)
        {
            // The size of the first page is used for the whole document; mixed page sizes are not
            // reflected.
            var pdfInfo = new PdfFileInfo();
            pdfInfo.BindPdf(document);
            PagesCount = pdfInfo.NumberOfPages;
            Width = pdfInfo.GetPageWidth(1);
            Height = pdfInfo.GetPageHeight(1);
            IsLandscape = document.PageInfo.IsLandscape;
            // Holds the open-password flag of the file info.
            IsPasswordProtected = pdfInfo.HasOpenPassword;
            Author = document.Info.Author;
            // A creation date that cannot be read falls back to the current UTC time instead of
            // failing.
            try
            {
                CreationDate = document.Info.CreationDate;
            }
            catch
            {
                CreationDate = DateTime.UtcNow;
            }

            Title = document.Info.Title;

            // A version that cannot be read gives an empty string.
            try
            {
                Version = pdfInfo.GetPdfVersion();
            }
            catch
            {
                Version = string.Empty;
            }

            // Read last; bookmark failures only produce an empty table of contents.
            TableOfContents = GetTableOfContents(document);
        }

        /// <summary>
        /// Gets document version.
        /// </summary>
        public string Version
        {
            get => _version;
            private set => _version = value;
        }

        /// <summary>
        /// Gets title.
        /// </summary>
        public string Title
        {
            get => _title;
            private set => _title = value;
        }

        /// <summary>
        /// Gets author.
        /// </summary>
        public string Author
        {
            get => _author;
            private set => _author = value;
        }

        /// <summary>
        /// Gets false if the document is encrypted otherwise gets true.
        /// </summary>
        public bool IsPasswordProtected
        {
            get => _isPasswordProtected;
            private set => _isPasswordProtected = value;
        }

        /// <summary>
        /// Gets true landscape orientation; otherwise - false.
        /// </summary>
        public bool IsLandscape
        {
            get => _isLandscape;
            private set => _isLandscape = value;
        }

        /// <summary>
        /// Gets the page height
        /// </summary>
        public double Height
        {
            get => _height;
            private set => _height = value;
        }

        /// <summary>
        /// Gets the page width
        /// </summary>
        public double Width
        {
            get => _width;
            private set => _width = value;
        }

        /// <summary>
        /// Gets the document's toc
        /// </summary>
        public IList<TableOfContentsItem> TableOfContents
        {
            get => _tableOfContents;
            private set => _tableOfContents = value;
        }

        /// <summary>
        /// Gets the document's toc
        /// </summary>
        private static IList<TableOfContentsItem> GetTableOfContents(Document document)
        {
            // Any exception while reading bookmarks is swallowed, so the caller gets an empty or
            // partial list but never an error.
            List<TableOfContentsItem> toc = new List<TableOfContentsItem>();
            try
            {
                PdfBookmarkEditor tocPdfBookmarkEditor = new PdfBookmarkEditor();
                tocPdfBookmarkEditor.BindPdf(document);
                Bookmarks documentToc = tocPdfBookmarkEditor.ExtractBookmarks();

                // Only the title and page number of each bookmark are kept.
                foreach (Bookmark item in documentToc)
                    toc.Add(new TableOfContentsItem(item.Title, item.PageNumber));
            }
            catch
            {
            }

            return toc;
        }
    }
}
