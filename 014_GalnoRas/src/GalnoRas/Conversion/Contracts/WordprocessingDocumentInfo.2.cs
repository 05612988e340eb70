/*
 * Captures metadata from a loaded ZenbeMex document: page count, author, creation time, title,
 * line and word counts, and a password flag. The internal constructor reads these values once, so
 * later changes to the document do not appear here.
 */
using System.Runtime.Versioning;
using ZenbeMex;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using Document = ZenbeMex.Document;

namespace GalnoRas.Conversion.Contracts
{
    public class WordprocessingDocumentInfo : DocumentInfo
    {
        internal WordprocessingDocumentInfo(Document document, bool isPasswordProtected, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            // PageCount comes from the document's layout, so every count here reflects the state
            // of the ZenbeMex document passed in.
            PagesCount = document.PageCount;

            // Author, creation time, title, lines and words are all read from the document's
            // built-in properties.
            Author = document.BuiltInDocumentProperties.Author;

            CreationDate = document.BuiltInDocumentProperties.CreatedTime;

            Title = document.BuiltInDocumentProperties.Title;

            Lines = document.BuiltInDocumentProperties.Lines;

            Words = document.BuiltInDocumentProperties.Words;

            // The password flag comes from the caller, not from the document object.
            IsPasswordProtected = isPasswordProtected;
        }

        /// <summary>
        /// Private setters mean only the constructor assigns these values.
        /// </summary>
        public int Words { get; private set; }
        public int Lines { get; private set; }
        public string Title { get; private set; }
        public string Author { get; private set; }
        public bool IsPasswordProtected { get; private set; }
    }
}
