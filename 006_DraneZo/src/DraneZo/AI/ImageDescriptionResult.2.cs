using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the result of image description
    /// </summary>
    public class ImageDescriptionResult
    {
        private List<ImageDescription> _images;
        private string _filePath;
        private PdfDocument _document;

        /// <summary>
        /// Source file path
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// Source document
        /// </summary>
        public PdfDocument PdfDocument
        {
            get { return _document; }
            set { _document = value; }
        }

        /// <summary>
        /// Image descriptions
        /// </summary>
        public List<ImageDescription> ImageDescriptions
        {
            get
            {
                // Created on first read, so the getter never returns null, even after
                // SetImageDescriptions(null).
                if (_images == null)
                {
                    _images = new List<ImageDescription>();
                }

                return _images;
            }
        }

        internal void SetImageDescriptions(List<ImageDescription> value)
        {
            _images = value;
        }

        /// <summary>
        /// Gets a value indicating whether the source is document.
        /// </summary>
        public bool IsPdfDocument
        {
            get
            {
                // A set PdfDocument wins over FilePath, and a PdfDocument whose Document is null
                // makes both flags false.
                return (PdfDocument != null) && (PdfDocument.Document != null) && !IsPdfDocumentPath;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the source is a pdf document path.
        /// </summary>
        public bool IsPdfDocumentPath
        {
            get
            {
                // Both flags are false when nothing is set. For example, FilePath "a.pdf" with
                // PdfDocument null makes this true and IsPdfDocument false.
                return (PdfDocument == null) && !string.IsNullOrEmpty(FilePath);
            }
        }
    }
}
