using DraneZo;
using System.IO;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a PDF document with an optional Document property.
    /// </summary>
    public class PdfDocument
    {
        private string _name;
        private Document _document;

        /// <summary>
        /// Gets or sets the name of the PdfDocument.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_name))
                {
                    _name = Path.GetFileName(_name);
                }
                return _name;
            }
            set
            {
                // Null or empty is ignored, and the previous name is kept.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                // Keeps only the file-name part, so "docs/report.pdf" is stored as "report.pdf".
                _name = Path.GetFileName(value);
            }
        }

        /// <summary>
        /// Gets or sets the Document associated with this PdfDocument.
        /// </summary>
        public Document Document
        {
            get => _document;
            set => _document = value;
        }
    }
}
