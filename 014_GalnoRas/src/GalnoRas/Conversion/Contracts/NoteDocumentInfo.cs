using Aspose.Note;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents Aspose.Notes document information.
    /// </summary>
    public class NoteDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Document Title
        /// </summary>
        private string _title;

        /// <summary>
        /// Initializes a new instance of the NoteDocumentInfo class.
        /// </summary>
        internal NoteDocumentInfo(Document document, FileType format, long size) : base(format, size)
        {
            // The note's own creation time replaces the base default.
            CreationDate = document.CreationTime;
            // The title is the document's display name.
            Title = document.DisplayName;
        }

        /// <summary>
        /// Gets document title.
        /// </summary>
        public string Title
        {
            get => _title;
            private set => _title = value;
        }
    }
}
