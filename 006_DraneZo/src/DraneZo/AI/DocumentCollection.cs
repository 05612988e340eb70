/*
 * Keeps three input lists (file paths, text documents and PDF documents), each made lazily on
 * first read, so callers can add to any of them without first checking for null.
 */
namespace DraneZo.AI
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a collection of documents.
    /// </summary>
    public class DocumentCollection
    {
        /// <summary>
        /// These backing fields stay null until a getter creates the list or a setter assigns one.
        /// </summary>
        private List<string> documentPaths;
        private List<TextDocument> textDocuments;
        private List<PdfDocument> pdfDocuments;

        /// <summary>
        /// Gets or sets document paths.
        /// </summary>
        public List<string> DocumentPaths
        {
            get
            {
                if (this.documentPaths == null)
                {
                    this.documentPaths = new List<string>();
                }

                // The stored instance itself is returned, so Add calls on the result change this
                // collection.
                return this.documentPaths;
            }

            set
            {
                // Null may be assigned; the next get then swaps in a new empty list, so readers
                // never see null.
                this.documentPaths = value;
            }
        }

        /// <summary>
        /// Gets or sets raw text documents.
        /// </summary>
        public List<TextDocument> TextDocuments
        {
            get
            {
                if (this.textDocuments == null)
                {
                    this.textDocuments = new List<TextDocument>();
                }

                return this.textDocuments;
            }

            set
            {
                this.textDocuments = value;
            }
        }

        /// <summary>
        /// Gets or sets raw pdf documents.
        /// </summary>
        public List<PdfDocument> PdfDocuments
        {
            // Same lazy pattern as the two lists above.
            get
            {
                if (this.pdfDocuments == null)
                {
                    this.pdfDocuments = new List<PdfDocument>();
                }

                return this.pdfDocuments;
            }

            set
            {
                this.pdfDocuments = value;
            }
        }
    }
}
