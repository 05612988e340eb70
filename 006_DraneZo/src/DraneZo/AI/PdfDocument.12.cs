using DraneZo;
using DraneZo.AI;
using System.IO;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the PDF document with its content to be processed.
    /// </summary>
    public class PdfDocument
    {
        private string name;
        private Document document;

        /// <summary>
        /// Gets or sets the name of the PDF document.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(name))
                {
                    name = Path.GetFileName(Path.GetFileNameWithoutExtension(name));
                }
                return name;
            }
            set
            {
                // A null or empty value is ignored, so any previous name stays.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                // Only the file-name part is kept. For example, "docs/report.pdf" becomes
                // "report.pdf".
                name = Path.GetFileName(value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DraneZo.Document"/> to be processed. This could be left empty if a document file path is provided.
        /// </summary>
        public Document Document { get => document; set => document = value; }
    }
}
