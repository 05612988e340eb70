// Stand-in for the word-processing library "ZenbeMex": the node classes the applications walk
// (sections, paragraphs, runs) and the document builder, over the .docx body that
// DocumentFormat.OpenXml holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace ZenbeMex
{
    public enum NodeType
    {
        Any = 0,
        Document = 1,
        Section = 2,
        Body = 3,
        Table = 5,
        Paragraph = 8,
        Run = 21,
    }

    public abstract class Node
    {
        public Document Document { get; internal set; }

        public abstract NodeType NodeType { get; }

        /// <summary>Removes the node from the document.</summary>
        public virtual void Remove()
        {
            throw new NotSupportedException("This node cannot be removed.");
        }
    }

    public abstract class CompositeNode : Node
    {
        public virtual NodeCollection ChildNodes
        {
            get { return new NodeCollection(new List<Node>()); }
        }

        public virtual NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            return new NodeCollection(new List<Node>());
        }

        public virtual void RemoveAllChildren()
        {
            foreach (Node n in ChildNodes) n.Remove();
        }
    }

    public class NodeCollection : IEnumerable<Node>
    {
        readonly List<Node> _nodes;

        internal NodeCollection(List<Node> nodes)
        {
            _nodes = nodes;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public Node this[int index]
        {
            get { return _nodes[index]; }
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A section: the body elements up to a paragraph carrying section properties, or up to the
    /// body's own section properties for the last section.
    /// </summary>
    public class Section : CompositeNode
    {
        internal readonly List<OpenXmlElement> Elements;
        internal readonly W.SectionProperties Properties;

        internal Section(Document doc, List<OpenXmlElement> elements, W.SectionProperties properties)
        {
            Document = doc;
            Elements = elements;
            Properties = properties;
        }

        public override NodeType NodeType
        {
            get { return NodeType.Section; }
        }

        public PageSetup PageSetup
        {
            get { return new PageSetup(Document, Properties); }
        }

        public override void Remove()
        {
            var body = Document.Body;
            foreach (var e in Elements) e.Remove();
            if (Properties != null && Properties.Parent == body)
            {
                Properties.Remove();
                // The section before becomes the last one: its properties move to the body.
                var lastPara = body.Elements<W.Paragraph>().LastOrDefault(p => p.ParagraphProperties != null && p.ParagraphProperties.GetFirstChild<W.SectionProperties>() != null);
                if (lastPara != null && !body.ChildElements.SkipWhile(x => x != lastPara).Skip(1).Any(x => !(x is W.SectionProperties)))
                {
                    var sp = lastPara.ParagraphProperties.GetFirstChild<W.SectionProperties>();
                    sp.Remove();
                    body.AppendChild(sp);
                }
            }
            Document.Changed();
        }
    }

    public class SectionCollection : IEnumerable<Section>
    {
        readonly List<Section> _sections = new List<Section>();

        internal SectionCollection(Document doc)
        {
            var body = doc.Body;
            var current = new List<OpenXmlElement>();
            foreach (var e in body.ChildElements.ToList())
            {
                var bodySect = e as W.SectionProperties;
                if (bodySect != null)
                {
                    _sections.Add(new Section(doc, current, bodySect));
                    current = new List<OpenXmlElement>();
                    continue;
                }
                current.Add(e);
                var para = e as W.Paragraph;
                var sp = para != null && para.ParagraphProperties != null ? para.ParagraphProperties.GetFirstChild<W.SectionProperties>() : null;
                if (sp != null)
                {
                    _sections.Add(new Section(doc, current, sp));
                    current = new List<OpenXmlElement>();
                }
            }
            if (current.Count > 0)
                _sections.Add(new Section(doc, current, null));
        }

        public int Count
        {
            get { return _sections.Count; }
        }

        public Section this[int index]
        {
            get { return _sections[index]; }
        }

        public IEnumerator<Section> GetEnumerator()
        {
            return _sections.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Paper size and orientation of a section (the section's w:pgSz).</summary>
    public class PageSetup
    {
        readonly Document _doc;
        readonly W.SectionProperties _props;

        internal PageSetup(Document doc, W.SectionProperties props)
        {
            _doc = doc;
            _props = props;
        }

        W.PageSize Size
        {
            get
            {
                if (_props == null) throw new InvalidOperationException("The section has no page setup.");
                var size = _props.GetFirstChild<W.PageSize>();
                if (size == null)
                {
                    size = new W.PageSize { Width = 12240, Height = 15840 };
                    _props.PrependChild(size);
                }
                return size;
            }
        }

        public PaperSize PaperSize
        {
            get
            {
                var s = Size;
                uint a = Math.Min(s.Width.Value, s.Height.Value), b = Math.Max(s.Width.Value, s.Height.Value);
                foreach (PaperSize p in Enum.GetValues(typeof(PaperSize)))
                {
                    var d = Dimensions(p);
                    if (Math.Abs((int)d[0] - (int)a) < 20 && Math.Abs((int)d[1] - (int)b) < 20) return p;
                }
                return PaperSize.Letter;
            }
            set
            {
                var s = Size;
                var d = Dimensions(value);
                bool landscape = Orientation == Orientation.Landscape;
                s.Width = landscape ? d[1] : d[0];
                s.Height = landscape ? d[0] : d[1];
                _doc.Changed();
            }
        }

        public Orientation Orientation
        {
            get
            {
                var s = Size;
                if (s.Orient != null) return s.Orient.Value == W.PageOrientationValues.Landscape ? Orientation.Landscape : Orientation.Portrait;
                return s.Width.Value > s.Height.Value ? Orientation.Landscape : Orientation.Portrait;
            }
            set
            {
                var s = Size;
                uint a = Math.Min(s.Width.Value, s.Height.Value), b = Math.Max(s.Width.Value, s.Height.Value);
                bool landscape = value == Orientation.Landscape;
                s.Width = landscape ? b : a;
                s.Height = landscape ? a : b;
                s.Orient = landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait;
                _doc.Changed();
            }
        }

        /// <summary>Short and long side in twentieths of a point.</summary>
        static uint[] Dimensions(PaperSize p)
        {
            switch (p)
            {
                case PaperSize.A3: return new uint[] { 16838, 23811 };
                case PaperSize.A4: return new uint[] { 11906, 16838 };
                case PaperSize.B4: return new uint[] { 14570, 20636 };
                case PaperSize.B5: return new uint[] { 10318, 14570 };
                case PaperSize.Executive: return new uint[] { 10440, 15120 };
                case PaperSize.Legal: return new uint[] { 12240, 20160 };
                case PaperSize.Tabloid: return new uint[] { 15840, 24480 };
                default: return new uint[] { 12240, 15840 };
            }
        }
    }

    public class Paragraph : CompositeNode
    {
        internal readonly W.Paragraph Element;

        internal Paragraph(Document doc, W.Paragraph element)
        {
            Document = doc;
            Element = element;
        }

        public override NodeType NodeType
        {
            get { return NodeType.Paragraph; }
        }

        public RunCollection Runs
        {
            get { return new RunCollection(Document, Element.Elements<W.Run>().Concat(Element.Elements<W.Hyperlink>().SelectMany(h => h.Elements<W.Run>())).ToList()); }
        }

        public Range Range
        {
            get { return new Range(Document, Element); }
        }

        public override void Remove()
        {
            Element.Remove();
            Document.Changed();
        }
    }

    public class Run : Node
    {
        internal readonly W.Run Element;

        internal Run(Document doc, W.Run element)
        {
            Document = doc;
            Element = element;
        }

        public override NodeType NodeType
        {
            get { return NodeType.Run; }
        }

        public string Text
        {
            get
            {
                return string.Concat(Element.ChildElements.Select(c =>
                    c is W.Text ? ((W.Text)c).Text : c is W.TabChar ? "\t" : c is W.Break ? "\v" : ""));
            }
        }
    }

    public class RunCollection : IEnumerable<Run>
    {
        readonly List<Run> _runs;

        internal RunCollection(Document doc, List<W.Run> runs)
        {
            _runs = runs.Select(r => new Run(doc, r)).ToList();
        }

        public int Count
        {
            get { return _runs.Count; }
        }

        public Run this[int index]
        {
            get { return _runs[index]; }
        }

        public IEnumerator<Run> GetEnumerator()
        {
            return _runs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The content of a node.</summary>
    public class Range
    {
        readonly Document _doc;
        readonly OpenXmlElement _element;

        internal Range(Document doc, OpenXmlElement element)
        {
            _doc = doc;
            _element = element;
        }

        /// <summary>Replaces every field by its current result.</summary>
        public void UnlinkFields()
        {
            foreach (var simple in _element.Descendants<W.SimpleField>().ToList())
            {
                foreach (var child in simple.ChildElements.ToList())
                {
                    child.Remove();
                    simple.InsertBeforeSelf(child);
                }
                simple.Remove();
            }
            // Complex fields: drop the field characters and the runs holding the field code.
            var runs = _element.Descendants<W.Run>().ToList();
            int depth = 0;
            bool inCode = false;
            foreach (var run in runs)
            {
                var fc = run.GetFirstChild<W.FieldChar>();
                if (fc != null && fc.FieldCharType != null)
                {
                    var t = fc.FieldCharType.Value;
                    if (t == W.FieldCharValues.Begin) { depth++; inCode = true; }
                    else if (t == W.FieldCharValues.Separate) inCode = false;
                    else if (t == W.FieldCharValues.End) { depth = Math.Max(0, depth - 1); inCode = false; }
                    run.Remove();
                    continue;
                }
                if (depth > 0 && (inCode || run.GetFirstChild<W.FieldCode>() != null)) run.Remove();
            }
            _doc.Changed();
        }
    }

    /// <summary>
    /// Character formatting of the text the document builder writes. No caller sets any, so the
    /// builder writes plain runs and clearing has nothing to reset.
    /// </summary>
    public class Font
    {
        internal Font()
        {
        }

        public void ClearFormatting()
        {
        }
    }

    /// <summary>Writes text into a document at its cursor (the start of the document when made).</summary>
    public class DocumentBuilder
    {
        readonly Document _doc;
        W.Paragraph _paragraph;
        int _index;

        public DocumentBuilder(Document doc)
        {
            _doc = doc;
            Font = new Font();
            var body = doc.Body;
            _paragraph = body.Elements<W.Paragraph>().FirstOrDefault();
            if (_paragraph == null)
            {
                _paragraph = new W.Paragraph();
                var sect = body.GetFirstChild<W.SectionProperties>();
                if (sect != null) sect.InsertBeforeSelf(_paragraph); else body.AppendChild(_paragraph);
            }
            _index = 0;
        }

        public Font Font { get; private set; }

        /// <summary>Inserts text at the cursor.</summary>
        public void Write(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            var run = new W.Run();
            string[] lines = text.Replace("\r\n", "\n").Split('\n', '\v');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) run.Append(new W.Break());
                string[] tabs = lines[i].Split('\t');
                for (int j = 0; j < tabs.Length; j++)
                {
                    if (j > 0) run.Append(new W.TabChar());
                    if (tabs[j].Length > 0) run.Append(new W.Text(tabs[j]) { Space = SpaceProcessingModeValues.Preserve });
                }
            }
            var runs = _paragraph.Elements<W.Run>().ToList();
            if (_index < runs.Count) runs[_index].InsertBeforeSelf(run); else _paragraph.AppendChild(run);
            _index++;
            _doc.Changed();
        }

        /// <summary>Inserts text and a paragraph break at the cursor.</summary>
        public void Writeln(string text)
        {
            Write(text);
            Writeln();
        }

        public void Writeln()
        {
            var next = new W.Paragraph();
            if (_paragraph.ParagraphProperties != null)
            {
                var pp = (W.ParagraphProperties)_paragraph.ParagraphProperties.CloneNode(true);
                foreach (var sp in pp.Elements<W.SectionProperties>().ToList()) sp.Remove();
                next.Append(pp);
            }
            var rest = _paragraph.Elements<W.Run>().Skip(_index).ToList();
            foreach (var r in rest)
            {
                r.Remove();
                next.Append(r);
            }
            _paragraph.InsertAfterSelf(next);
            // A section break stays with the last paragraph of its section.
            var sect = _paragraph.ParagraphProperties == null ? null : _paragraph.ParagraphProperties.GetFirstChild<W.SectionProperties>();
            if (sect != null)
            {
                sect.Remove();
                if (next.ParagraphProperties == null) next.PrependChild(new W.ParagraphProperties());
                next.ParagraphProperties.Append(sect);
            }
            _paragraph = next;
            _index = 0;
            _doc.Changed();
        }
    }
}
