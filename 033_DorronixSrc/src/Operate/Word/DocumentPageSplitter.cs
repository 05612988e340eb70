using ZenbeMex;
using ZenbeMex.Layout;
using System;
using System.Collections.Generic;
using System.IO;

namespace Dorronix.Src.Operate.Word
{
    /// <summary>
    /// Gives one document per page: a copy of the whole document without the paragraphs that
    /// start on other pages.
    /// </summary>
    class DocumentPageSplitter
    {
        private readonly Document m_doc;

        public DocumentPageSplitter(Document doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// nPage is 1-based; a page the document does not have throws.
        /// </summary>
        public Document GetDocumentOfPage(int nPage)
        {
            MemoryStream stream = new MemoryStream();
            m_doc.Save(stream, SaveFormat.Docx);
            stream.Position = 0;
            Document page_doc = new Document(stream);

            LayoutCollector collector = new LayoutCollector(page_doc);
            NodeCollection paragraphs = page_doc.GetChildNodes(NodeType.Paragraph, true);
            List<Node> others = new List<Node>();
            foreach (Node node in paragraphs)
            {
                if (collector.GetStartPageIndex(node) != nPage)
                    others.Add(node);
            }
            if (others.Count == paragraphs.Count)
                throw new ArgumentOutOfRangeException(nameof(nPage), "The document has no page " + nPage + ".");

            foreach (Node node in others)
                node.Remove();
            return page_doc;
        }
    }
}
