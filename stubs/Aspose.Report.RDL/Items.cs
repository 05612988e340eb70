// Stand-in for the report engine's report items and style types: positioned items with child
// tasks and style elements (<font>, <border>, <textalign>, <format>).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.RDL.Types;

namespace Aspose.Report.RDL.Tasks
{
    /// <summary>
    /// A positioned report item: left/top/width/height (-1000 when not given), its style elements,
    /// and child items that run in order.
    /// </summary>
    public class ReportItemBase : Task
    {
        StyleCollection styles;

        [ElementProp("id")]
        public string ID { get; set; }

        [ElementProp("left")]
        public int Left { get; set; } = -1000;

        [ElementProp("top")]
        public int Top { get; set; } = -1000;

        [ElementProp("width")]
        public int Width { get; set; } = -1000;

        [ElementProp("height")]
        public int Height { get; set; } = -1000;

        /// <summary>The style elements among the item's children.</summary>
        public StyleCollection Styles => styles ?? (styles = StyleCollection.From(this));

        public BaseElement getParentReportItem() => Parent;

        /// <summary>Runs the child items (every child element that is no style element).</summary>
        protected override void ExecuteTask()
        {
            foreach (var child in XmlNode.ChildNodes.OfType<XmlElement>())
            {
                if (StyleCollection.IsStyleElement(child)) continue;
                Report.CreateTask(child, this).Execute();
            }
        }
    }
}

namespace Aspose.Report.RDL.Types
{
    public class Style
    {
        public string Name { get; internal set; }

        internal virtual void Read(XmlElement e, Report report, Location location)
        {
            Name = Attr(e, "name", report, location);
        }

        internal static string Attr(XmlElement e, string name, Report report, Location location)
        {
            var a = e.GetAttributeNode(name);
            return a == null ? null : report.Variables.ExpandVariables(a.Value, location);
        }
    }

    /// <summary>&lt;border left right top bottom&gt; with thin, medium or thick.</summary>
    public class BorderStyle : Style
    {
        public string Left { get; private set; }
        public string Right { get; private set; }
        public string Top { get; private set; }
        public string Bottom { get; private set; }

        internal override void Read(XmlElement e, Report r, Location l)
        {
            base.Read(e, r, l);
            Left = Attr(e, "left", r, l); Right = Attr(e, "right", r, l); Top = Attr(e, "top", r, l); Bottom = Attr(e, "bottom", r, l);
        }
    }

    /// <summary>&lt;font name size color="R,G,B" bold italic underline&gt;.</summary>
    public class FontStyle : Style
    {
        public string FontName { get; private set; }
        public int Size { get; private set; }
        public string Color { get; private set; }
        public string Bold { get; private set; }
        public string Italic { get; private set; }
        public string Underline { get; private set; }

        internal override void Read(XmlElement e, Report r, Location l)
        {
            base.Read(e, r, l);
            FontName = Attr(e, "fontname", r, l) ?? Name;
            string size = Attr(e, "size", r, l);
            Size = string.IsNullOrEmpty(size) ? 0 : int.Parse(size, CultureInfo.InvariantCulture);
            Color = Attr(e, "color", r, l);
            Bold = Attr(e, "bold", r, l); Italic = Attr(e, "italic", r, l); Underline = Attr(e, "underline", r, l);
        }
    }

    /// <summary>&lt;textalign horz vert&gt;.</summary>
    public class TextAlignStyle : Style
    {
        public string Horz { get; private set; }
        public string Vert { get; private set; }

        internal override void Read(XmlElement e, Report r, Location l)
        {
            base.Read(e, r, l);
            Horz = Attr(e, "horz", r, l); Vert = Attr(e, "vert", r, l);
        }
    }

    /// <summary>&lt;format index&gt;: a built-in number format.</summary>
    public class FormatStyle : Style
    {
        public int Index { get; private set; }

        internal override void Read(XmlElement e, Report r, Location l)
        {
            base.Read(e, r, l);
            string index = Attr(e, "index", r, l);
            Index = string.IsNullOrEmpty(index) ? 0 : int.Parse(index, CultureInfo.InvariantCulture);
        }
    }

    public class StyleCollection : IEnumerable
    {
        readonly List<Style> styles = new List<Style>();

        public int Count => styles.Count;

        public Style this[int index] => styles[index];

        public IEnumerator GetEnumerator() => styles.GetEnumerator();

        internal static bool IsStyleElement(XmlElement e) => Create(e.Name) != null;

        static Style Create(string elementName)
        {
            switch (elementName)
            {
                case "border": return new BorderStyle();
                case "font": return new FontStyle();
                case "textalign": return new TextAlignStyle();
                case "format": return new FormatStyle();
                default: return null;
            }
        }

        internal static StyleCollection From(BaseElement item)
        {
            var c = new StyleCollection();
            foreach (var e in item.XmlNode.ChildNodes.OfType<XmlElement>())
            {
                var style = Create(e.Name);
                if (style == null) continue;
                style.Read(e, item.Report, item.Location);
                c.styles.Add(style);
            }
            return c;
        }
    }
}
