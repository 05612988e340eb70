using System.Collections.Generic;
using ZenbeMex;
using ZenbeMex.Fields;
using ZenbeMex.Layout;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Word processing documents information.
    /// </summary>
    public class WordProcessingDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Creates new instance of Word Processing document information.
        /// </summary>
        internal WordProcessingDocumentInfo(Document document, bool isPasswordProtected, FileType fileType, long size) : base(fileType, size)
        {
            // Every value is read once, here, in the constructor; the properties have private
            // setters, so later edits to the document never reach this object.
            PagesCount = document.PageCount;
            Author = document.BuiltInDocumentProperties.Author;
            CreationDate = document.BuiltInDocumentProperties.CreatedTime;
            Title = document.BuiltInDocumentProperties.Title;
            // Lines and Words come from the built-in properties stored in the file, not from a
            // count of the text, so they can differ from the actual content.
            Lines = document.BuiltInDocumentProperties.Lines;
            Words = document.BuiltInDocumentProperties.Words;
            IsPasswordProtected = isPasswordProtected;
            TableOfContents = GetTableOfContents(document);
        }

        /// <summary>
        /// Number of words in document.
        /// </summary>
        public int Words { get; private set; }

        /// <summary>
        /// Number of lines in document.
        /// </summary>
        public int Lines { get; private set; }

        /// <summary>
        /// Document's title.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Document's author's name.
        /// </summary>
        public string Author { get; private set; }

        /// <summary>
        /// Indicates document is password protected or not.
        /// </summary>
        public bool IsPasswordProtected { get; private set; }

        /// <summary>
        /// Document table of contents.
        /// </summary>
        public IList<TableOfContentsItem> TableOfContents { get; private set; }

        /// <summary>
        /// Retrieves word processing file table of contents.
        /// </summary>
        private static IList<TableOfContentsItem> GetTableOfContents(Document document)
        {
            // The layout collector gives page numbers for body nodes; the table of contents
            // entries get their page index from it.
            LayoutCollector layoutCollector = new LayoutCollector(document);
            List<TableOfContentsItem> tableOfContents = new List<TableOfContentsItem>();

            // Entries are added in the order of the fields in the document range; an empty list is
            // returned when no field matches.
            foreach (Field field in document.Range.Fields)
            {
                // Only hyperlink fields can point at a table of contents bookmark, so all other
                // field types are skipped before the cast below.
                if (!(field.Type.Equals(FieldType.FieldHyperlink))) continue;

                var fieldHyperlink = (FieldHyperlink)field;

                // Only get fields that target the document body with text.
                if (fieldHyperlink.SubAddress == null || !fieldHyperlink.SubAddress.StartsWith("_Toc") ||
                    field.Start.GetAncestor(NodeType.Paragraph) == null) continue;

                // Find the paragraph that contains the field's display text, which is in this case,
                // the text we want to market as a destination on the page. What we found on the page is a header.
                var paragraph = (Paragraph)document.Range.Bookmarks[fieldHyperlink.SubAddress]
                    ?.BookmarkStart.GetAncestor(NodeType.Paragraph);

                // If there is no paragraph in this bookmark, then there are no candidates for a header, move on.
                if (paragraph == null) continue;

                // Get a page output reference for the paragraph.
                tableOfContents.Add(new TableOfContentsItem(paragraph.ToString(SaveFormat.Text).Trim(),
                    layoutCollector.GetStartPageIndex(paragraph)));
            }

            // This list is never null, so callers can enumerate TableOfContents without a null
            // check.
            return tableOfContents;
        }
    }
}
