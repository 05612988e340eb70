// Stand-in for the word-processing library "ZenbeMex": page positions of nodes. The document is laid
// out by LibreOffice (PDF), the page texts are read with poppler-utils' pdftotext, and each
// paragraph is placed on the page where its text is found, in document order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OfficeStandIn;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace ZenbeMex.Layout
{
    public class LayoutCollector
    {
        readonly Document _doc;
        Dictionary<W.Paragraph, int> _pages;

        public LayoutCollector(Document doc)
        {
            _doc = doc;
        }

        /// <summary>The 1-based page on which the node starts.</summary>
        public int GetStartPageIndex(Node node)
        {
            var para = node as Paragraph;
            if (para == null)
                throw new ArgumentException("Only paragraphs have a page position here.");
            if (_pages == null) _pages = Compute();
            int page;
            return _pages.TryGetValue(para.Element, out page) ? page : 0;
        }

        Dictionary<W.Paragraph, int> Compute()
        {
            string text = OfficeTools.Run("pdftotext", new[] { "-enc", "UTF-8", _doc.Pdf(), "-" });
            // Page texts without white space, and where each page starts in the joined text.
            var pages = text.Split('\f');
            var joined = new StringBuilder();
            var starts = new List<int>();
            foreach (var p in pages)
            {
                starts.Add(joined.Length);
                joined.Append(Squeeze(p));
            }
            string all = joined.ToString();
            var result = new Dictionary<W.Paragraph, int>();
            int cursor = 0;
            foreach (var p in _doc.Body.Descendants<W.Paragraph>())
            {
                string t = Squeeze(string.Concat(p.Descendants<W.Text>().Select(x => x.Text)));
                if (t.Length > 0)
                {
                    string probe = t.Length > 24 ? t.Substring(0, 24) : t;
                    int at = all.IndexOf(probe, cursor, StringComparison.Ordinal);
                    if (at >= 0) cursor = at;
                }
                int page = starts.FindLastIndex(s => s <= cursor) + 1;
                result[p] = Math.Max(1, page);
                if (t.Length > 0 && cursor < all.Length) cursor = Math.Min(all.Length, cursor + 1);
            }
            return result;
        }

        static string Squeeze(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char c in s) if (!char.IsWhiteSpace(c)) sb.Append(c);
            return sb.ToString();
        }
    }
}

namespace ZenbeMex.Tables
{
    /// <summary>A table of the document body.</summary>
    public class Table : CompositeNode
    {
        internal Table(Document doc)
        {
            Document = doc;
        }

        public override NodeType NodeType
        {
            get { return NodeType.Table; }
        }
    }
}
