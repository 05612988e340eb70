/*
 * Captures slide count, author, creation time and title from an Aspose.Slides presentation, plus a
 * password flag supplied by the caller. The values are copied once, and the presentation object is
 * not kept.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class PresentationDocumentInfo : DocumentInfo
    {
        private string _title;

        private string _author;
        
        private bool _isPasswordProtected;

        internal PresentationDocumentInfo(Aspose.Slides.Presentation presentation, FileType fileType, long fileSize, bool isPasswordProtected) : base(fileType, fileSize)
        {
            // Slides are counted into the inherited PagesCount.
            PagesCount = presentation.Slides.Count;

            Author = presentation.DocumentProperties.Author;
            CreationDate = presentation.DocumentProperties.CreatedTime;
            Title = presentation.DocumentProperties.Title;
            // Taken from the caller's argument, not read from the presentation's properties.
            IsPasswordProtected = isPasswordProtected;
        }

        public string Title
        {
            get
            {
                return _title;
            }

            private set
            {
                _title = value;
            }
        }

        public string Author
        {
            get
            {
                return _author;
            }

            private set
            {
                _author = value;
            }
        }

        public bool IsPasswordProtected
        {
            get
            {
                return _isPasswordProtected;
            }

            private set
            {
                _isPasswordProtected = value;
            }
        }
    }
}
