/*
 * Builds an XML report from a sequence of layout calls and keeps running totals that are stored in
 * the report and later checked against a saved copy. XmlReportWriter keeps a stack of open
 * XmlNodes. BeginDocument pushes the XmlDocument and a root element; most Write calls create an
 * element under the top of the stack and either leave it open or pop it at once; the End calls
 * pop. EndDocument appends the totals, serialized by the nested CounterSerializer, to the root and
 * pops the root and the document; Save writes the file, and ValidateFile reparses a copy and
 * compares its totals with the in-memory ones. The remaining classes are small holders: two
 * IResourceSet implementations that expose their stored template or content blocks as arrays, and
 * a paragraph style with accessors and visitor dispatch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Writer calls that touch the node stack or the counters run under lock(this), so calls from
/// several threads cannot interleave the stack. Every element left open must later be closed by one
/// of the pop-only methods, or EndDocument will attach the counters to the wrong node.
/// </summary>
internal sealed class XmlReportWriter : WriterBase
{
    private string _filePath;
    private string _imageFolder;
    private XmlDocument _document;
    /// <summary>
    /// Only AdvanceOffset changes this, and only GetOffset reads it; it is not written into the
    /// XML.
    /// </summary>
    private float _offset;
    /// <summary>
    /// The top of the stack is the parent for the next element and the target of AddAttribute.
    /// </summary>
    private Stack<XmlNode> _nodes = new Stack<XmlNode>();
    /// <summary>
    /// Replaced by BeginDocument, so the totals cover one document at a time.
    /// </summary>
    private MetricCounters _counters = new MetricCounters();

    /// <summary>
    /// a is the output file used by Save; b is the folder prefix for image files written by
    /// WriteImage.
    /// </summary>
    internal XmlReportWriter(string a, string b)
    {
        _filePath = a;
        _imageFolder = b;
    }

    internal string GetFilePath()
    {
        return _filePath;
    }

    /// <summary>
    /// a is joined directly to the output file's name, so it must end with a directory separator.
    /// The method either returns true or throws, so callers never see false.
    /// </summary>
    internal bool ValidateFile(string a)
    {
        string path = a + Path.GetFileName(_filePath);
        XmlDocument document = new XmlDocument();
        // With no resolver, Load does not fetch external DTDs or entities.
        document.XmlResolver = null;
        document.Load(path);
        // Takes the first no-namespace element with the root's tag name, then the first node its
        // XPath selects inside it. If either is missing, the [0] index yields null and parsing
        // fails before any comparison.
        XmlNode countersNode = document.GetElementsByTagName(ResourceStrings.GetText(-924822884), string.Empty)[0].SelectNodes(ResourceStrings.GetText(-924784221))[0];
        // The totals parsed from the file are checked with gnvt against this writer's live
        // counters; a mismatch raises FormatException, naming the path and the in-memory totals.
        if (!CounterSerializer.ParseCounters(countersNode).gnvt(_counters))
        {
            throw new FormatException(ResourceStrings.GetText(-924784205) + path + ResourceStrings.GetText(-924784174) + _counters?.ToString());
        }
        return true;
    }

    /// <summary>
    /// Returns null on an empty stack; BeginElement uses that to create an element with no parent.
    /// </summary>
    private XmlNode GetCurrentNode()
    {
        if (_nodes.Count > 0)
        {
            return _nodes.Peek();
        }
        return null;
    }

    private void PushNode(XmlNode a)
    {
        _nodes.Push(a);
    }

    private void PopNode()
    {
        _nodes.Pop();
    }

    /// <summary>
    /// The new element is attached under the current node and then becomes the current node, so
    /// following attributes and children go to it.
    /// </summary>
    private void BeginElement(string a)
    {
        XmlElement element = _document.CreateElement(a);
        XmlNode parent = GetCurrentNode();
        if (parent != null)
        {
            parent.AppendChild(element);
        }
        PushNode(element);
    }

    /// <summary>
    /// Needs an element on top of the stack. On an empty stack GetCurrentNode returns null and this
    /// throws.
    /// </summary>
    private void AddAttribute(string a, string b)
    {
        XmlAttribute attribute = _document.CreateAttribute(a);
        attribute.Value = b;
        GetCurrentNode().Attributes.Append(attribute);
    }

    /// <summary>
    /// Writes the whole DOM to _filePath as indented UTF-8. It needs BeginDocument to have run
    /// first, because _document is null until then.
    /// </summary>
    internal void Save()
    {
        XmlTextWriter writer = new XmlTextWriter(_filePath, Encoding.UTF8);
        writer.Formatting = Formatting.Indented;
        _document.Save(writer);
        writer.Close();
    }

    public override void Dispose()
    {
    }

    public override void WriteFootnote(IImage a)
    {
    }

    /// <summary>
    /// Pushing the XmlDocument first makes the root element its child; the root stays open until
    /// EndDocument.
    /// </summary>
    public override void BeginDocument()
    {
        lock (this)
        {
            _counters = new MetricCounters();
            _document = new XmlDocument();
            _nodes.Push(_document);
            BeginElement(ResourceStrings.GetText(-924822884));
        }
    }

    /// <summary>
    /// With balanced calls the root is on top here. ImportNode is needed because the counters node
    /// belongs to another XmlDocument and cannot be appended directly. The two pops remove the root
    /// and then the document.
    /// </summary>
    public override void EndDocument()
    {
        lock (this)
        {
            XmlNode countersNode = _document.ImportNode(CounterSerializer.BuildDocument(_counters).DocumentElement, true);
            GetCurrentNode().AppendChild(countersNode);
            PopNode();
            PopNode();
        }
    }

    /// <summary>
    /// Leaves the element open for a later pop, and adds one to the counter read by gnvf and set by
    /// gnvg.
    /// </summary>
    public override void WriteLineStart(float a, float b)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924820271));
            AddAttribute(ResourceStrings.GetText(-924812079), a.ToString());
            AddAttribute(ResourceStrings.GetText(-924812543), b.ToString());
            _counters.gnvg(_counters.gnvf() + 1);
        }
    }

    /// <summary>
    /// Same element and counter as the two-float overload, plus one attribute that wraps
    /// c.ToString() between two fixed strings.
    /// </summary>
    public override void WriteLineStart(float a, float b, ObjectCache c)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924820271));
            AddAttribute(ResourceStrings.GetText(-924812079), a.ToString());
            AddAttribute(ResourceStrings.GetText(-924812543), b.ToString());
            AddAttribute(ResourceStrings.GetText(-924784157), ResourceStrings.GetText(-924830349) + c.ToString() + ResourceStrings.GetText(-924829551));
            _counters.gnvg(_counters.gnvf() + 1);
        }
    }

    /// <summary>
    /// Closes whatever element is on top, whichever call opened it.
    /// </summary>
    public override void __n52dcab806cb314007a4342fa()
    {
        lock (this)
        {
            PopNode();
        }
    }

    /// <summary>
    /// The four floats go out through float.ToString(), so the decimal separator follows the
    /// current culture.
    /// </summary>
    public override void WriteMargins(float a, float b, float c, float d)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924784141));
            AddAttribute(ResourceStrings.GetText(-924812514), a.ToString());
            AddAttribute(ResourceStrings.GetText(-924822950), b.ToString());
            AddAttribute(ResourceStrings.GetText(-924802300), c.ToString());
            AddAttribute(ResourceStrings.GetText(-924819929), d.ToString());
        }
    }

    /// <summary>
    /// Any property missing from a keeps its default: 0 for the floats and Alignment2.Right for the
    /// alignment. All seven attributes are always written, and the element stays open.
    /// </summary>
    public override void WriteMargins(ObjectCache a)
    {
        float cellInterval = 0.0f;
        float leftMargin = 0.0f;
        float rightMargin = 0.0f;
        float topMargin = 0.0f;
        float bottomMargin = 0.0f;
        float tabPosition = 0.0f;
        Alignment2 cellAlignment = Alignment2.Right;
        lock (this)
        {
            if (a.Contains(TextStyleProperty.LeftMargin))
                leftMargin = (float)a[TextStyleProperty.LeftMargin];
            if (a.Contains(TextStyleProperty.RightMargin))
                rightMargin = (float)UnitConverter.gbgy((float)a[TextStyleProperty.RightMargin]);
            if (a.Contains(TextStyleProperty.TopMargin))
                topMargin = (float)a[TextStyleProperty.TopMargin];
            if (a.Contains(TextStyleProperty.BottomMargin))
                bottomMargin = (float)a[TextStyleProperty.BottomMargin];
            if (a.Contains(TextStyleProperty.HorizontalAlignment))
                cellAlignment = (Alignment2)a[TextStyleProperty.HorizontalAlignment];
            if (a.Contains(TextStyleProperty.TabPosition))
                tabPosition = (float)a[TextStyleProperty.TabPosition];
            if (a.Contains(TextStyleProperty.LineInterval))
                cellInterval = (float)a[TextStyleProperty.LineInterval];
            BeginElement(ResourceStrings.GetText(-924784141));
            AddAttribute(ResourceStrings.GetText(-924784125), cellInterval.ToString());
            AddAttribute(ResourceStrings.GetText(-924812514), leftMargin.ToString());
            AddAttribute(ResourceStrings.GetText(-924822950), rightMargin.ToString());
            AddAttribute(ResourceStrings.GetText(-924802300), topMargin.ToString());
            AddAttribute(ResourceStrings.GetText(-924819929), bottomMargin.ToString());
            AddAttribute(ResourceStrings.GetText(-924784107), tabPosition.ToString());
            AddAttribute(ResourceStrings.GetText(-924784069), cellAlignment.ToString());
        }
    }

    /// <summary>
    /// EndBlock, EndTable, EndRow, EndText, EndHeader and EndFooter all just pop the top node, so
    /// they rely on the call order, not the element's name.
    /// </summary>
    public override void EndBlock()
    {
        lock (this)
        {
            PopNode();
        }
    }

    public override void EndTable()
    {
        lock (this)
        {
            PopNode();
        }
    }

    /// <summary>
    /// Writes edges, not position and size. For a rectangle at (10, 20) with size 30x40: Left 10,
    /// Right 40, Bottom 60 (Y plus Height), Top 20.
    /// </summary>
    public override void WriteBounds(RectangleF a)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924784073));
            AddAttribute(ResourceStrings.GetText(-924812514), a.Left.ToString());
            AddAttribute(ResourceStrings.GetText(-924822950), a.Right.ToString());
            AddAttribute(ResourceStrings.GetText(-924822963), a.Bottom.ToString());
            AddAttribute(ResourceStrings.GetText(-924842897), a.Top.ToString());
        }
    }

    public override void EndRow()
    {
        lock (this)
        {
            PopNode();
        }
    }

    /// <summary>
    /// Opens an element holding the ListKind name and b, and leaves it open for a later pop.
    /// </summary>
    public override void __na80544e3c3e06398effe2ce7(ListKind a, string b)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924821669));
            AddAttribute(ResourceStrings.GetText(-924843524), a.ToString());
            AddAttribute(ResourceStrings.GetText(-924820826), b);
        }
    }

    public override void EndText()
    {
        lock (this)
        {
            PopNode();
        }
    }

    /// <summary>
    /// Leaves the element open and adds one to the counter read by gnvn and set by gnvo.
    /// </summary>
    public override void WriteStart(ObjectCache a)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924807992));
            AddAttribute(ResourceStrings.GetText(-924784059), a.ToString());
            _counters.gnvo(_counters.gnvn() + 1);
        }
    }

    /// <summary>
    /// Leaves the element open and adds one to the counter read by gnvp and set by gnvq.
    /// </summary>
    public override void WriteSpacing(float a, ObjectCache b)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924784042));
            AddAttribute(ResourceStrings.GetText(-924812543), a.ToString());
            AddAttribute(ResourceStrings.GetText(-924784059), b.ToString());
            _counters.gnvq(_counters.gnvp() + 1);
        }
    }

    public override void EndHeader()
    {
        lock (this)
        {
            PopNode();
        }
    }

    public float GetOffset()
    {
        return _offset;
    }

    /// <summary>
    /// Both overloads add 0.5 and ignore their input, so three calls move the offset from 0 to 1.5.
    /// </summary>
    public override void AdvanceOffset(IFontRef a)
    {
        _offset += 0.5f;
    }

    public override void AdvanceOffset()
    {
        _offset += 0.5f;
    }

    /// <summary>
    /// Leaves the element open and adds one to the counter read by gnvr and set by gnvs.
    /// </summary>
    public override void WriteShape(float a, ObjectCache b, bool width)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924784032));
            AddAttribute(ResourceStrings.GetText(-924812079), a.ToString());
            AddAttribute(ResourceStrings.GetText(-924784059), b.ToString());
            AddAttribute(ResourceStrings.GetText(-924784005), width.ToString());
            _counters.gnvs(_counters.gnvr() + 1);
        }
    }

    public override void EndFooter()
    {
        lock (this)
        {
            PopNode();
        }
    }

    /// <summary>
    /// A leaf: the element gets its attributes and is popped at once, so the stack depth does not
    /// change.
    /// </summary>
    public override void WriteListItem(int index, ObjectCache prop)
    {
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924783987));
            AddAttribute(ResourceStrings.GetText(-924783981), index.ToString());
            AddAttribute(ResourceStrings.GetText(-924784059), prop.ToString());
            PopNode();
        }
    }

    /// <summary>
    /// Also a leaf element, but it runs without taking the lock.
    /// </summary>
    public override void WriteRun(string a, ObjectCache b)
    {
        FontInfo font = (FontInfo)b[TextStyleProperty.Font];
        // With no font in b, a fallback font of size 1 and regular style comes from FontFactory.
        if (font == null)
            font = FontFactory.beds().gpng(ResourceStrings.GetText(-924815030), 1f, FontStyle.Regular);
        TextScript script = TextScript.Regular;
        if (b.Contains(TextStyleProperty.Superscript))
            script = (TextScript)b[TextStyleProperty.Superscript];
        // The script value picks one of three element names; with no Superscript property the run
        // counts as Regular.
        switch (script)
        {
            case TextScript.Subscript:
                BeginElement(ResourceStrings.GetText(-924783965));
                break;
            case TextScript.Superscript:
                BeginElement(ResourceStrings.GetText(-924783928));
                break;
            case TextScript.Regular:
                BeginElement(ResourceStrings.GetText(-924783905));
                break;
        }
        // Black is used when b holds no color.
        Color color = Color.Black;
        if (b.Contains(TextStyleProperty.Color))
            color = (Color)b[TextStyleProperty.Color];

        AddAttribute(ResourceStrings.GetText(-924783893), font.ayts());
        AddAttribute(ResourceStrings.GetText(-924783878), font.aytt().ToString());
        AddAttribute(ResourceStrings.GetText(-924783863), font.ayto().ToString());
        AddAttribute(ResourceStrings.GetText(-924783866), font.aytp().ToString());
        // Color.ToString gives the "Color [Black]" form, not a hex code.
        AddAttribute(ResourceStrings.GetText(-924841534), color.ToString());
        WriteText(a);
        PopNode();
    }

    /// <summary>
    /// Line count is the number of '\r'-separated pieces; word count is the number of non-empty
    /// pieces split on spaces and tabs. For "a b\r\nc": two pieces by '\r' and two words ("a" and
    /// "b\r\nc", since '\n' is not a separator). An empty string adds one line and no words.
    /// </summary>
    private void CountWords(string a)
    {
        string[] parts = a.Split('\r', StringSplitOptions.None);
        _counters.gnvk(_counters.gnvj() + parts.Length);
        parts = a.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        _counters.gnvi(_counters.gnvh() + parts.Length);
    }

    /// <summary>
    /// The run text is not stored in the element. Only a flag attribute, added when any parsed run
    /// reports alwg() true, and the counts from CountWords record it.
    /// </summary>
    private void WriteText(string a)
    {
        bool hasMarkedRun = false;
        List<RunParser.ParsedRun> runs = RunParser.alwb(a);
        foreach (RunParser.ParsedRun run in runs)
        {
            if (run.alwg())
                hasMarkedRun = true;
        }
        if (hasMarkedRun)
            AddAttribute(ResourceStrings.GetText(-924783851), ResourceStrings.GetText(-924805670));
        CountWords(a);
    }

    /// <summary>
    /// The image bytes go to their own file, and the element stores the file name along with the
    /// point and size.
    /// </summary>
    public override void WriteImage(PointF a, SizeF b, byte[] c, bool d, bool e, bool f, ObjectCache g)
    {
        // The name comes from the current tick count and a new GUID. _imageFolder is joined without a separator,
        // so it must end with one.
        string fileName = DateTime.Now.Ticks.ToString() + Guid.NewGuid().ToString("N") + ResourceStrings.GetText(-924840556);
        BinaryWriter writer = new BinaryWriter(new FileStream(_imageFolder + fileName, FileMode.Create));
        writer.Write(c);
        writer.Flush();
        writer.Close();
        // The file write happens before the lock, so slow disk I/O does not hold up other writer
        // calls. The counter read by gnvl and set by gnvm is then incremented, and the element is
        // popped at once.
        lock (this)
        {
            BeginElement(ResourceStrings.GetText(-924783815));
            AddAttribute(ResourceStrings.GetText(-924812191), a.ToString());
            AddAttribute(ResourceStrings.GetText(-924821222), b.ToString());
            AddAttribute(ResourceStrings.GetText(-924783819), fileName);
            _counters.gnvm(_counters.gnvl() + 1);
            PopNode();
        }
    }

    public override void WriteNote(ContentSource a, Dictionary<IShadingKey, int> b)
    {
    }

    public override void Flush()
    {
    }

    /// <summary>
    /// Turns the seven totals into XML and back. ParseCounters sets them in the same order
    /// FormatCounters reads them, so a saved document round-trips.
    /// </summary>
    internal sealed class CounterSerializer
    {
        /// <summary>
        /// The totals fill placeholders 0 to 6 of a format template, in the order gnvf, gnvh, gnvj,
        /// gnvl, gnvn, gnvp, gnvr.
        /// </summary>
        internal static string FormatCounters(MetricCounters a)
        {
            return string.Format(ResourceStrings.GetText(-924784585), a.gnvf(), a.gnvh(), a.gnvj(), a.gnvl(), a.gnvn(), a.gnvp(), a.gnvr());
        }

        public static XmlDocument BuildDocument(MetricCounters a)
        {
            if (a == null)
                throw new ArgumentNullException(ResourceStrings.GetText(-924784387), ResourceStrings.GetText(-924784376));
            XmlDocument document = new XmlDocument();
            try
            {
                // A parse failure is swallowed, leaving an empty document whose DocumentElement is
                // null.
                document.LoadXml(FormatCounters(a));
            }
            catch
            {
            }
            return document;
        }

        /// <summary>
        /// Starts from a fresh MetricCounters, so any total not found in a keeps its default.
        /// </summary>
        public static MetricCounters ParseCounters(XmlNode a)
        {
            MetricCounters counters = new MetricCounters();
            foreach (XmlNode child in a.ChildNodes)
            {
                int value;
                // A child whose text is not an int is skipped, not treated as an error.
                if (!int.TryParse(child.InnerText, out value))
                    continue;
                string name = child.Name;
                // A child with an unknown name is ignored; if a name repeats, the last value wins.
                if (name == ResourceStrings.GetText(-924784362))
                    counters.gnvg(value);
                else if (name == ResourceStrings.GetText(-924784326))
                    counters.gnvi(value);
                else if (name == ResourceStrings.GetText(-924784306))
                    counters.gnvk(value);
                else if (name == ResourceStrings.GetText(-924784282))
                    counters.gnvm(value);
                else if (name == ResourceStrings.GetText(-924784245))
                    counters.gnvo(value);
                else if (name == ResourceStrings.GetText(-924784240))
                    counters.gnvq(value);
                else if (name == ResourceStrings.GetText(-924784302))
                    counters.gnvs(value);
            }
            return counters;
        }
    }
}

/// <summary>
/// Holds one TemplateInfo and exposes it as a single-item font array next to a single image entry.
/// </summary>
internal sealed class TemplateProvider : IResourceSet
{
    private TemplateInfo _diagram;
    /// <summary>
    /// Set once from a resource string when the object is created; nothing in this class changes
    /// it.
    /// </summary>
    private string _diagramReload = ResourceStrings.GetText(-924415490);

    public TemplateProvider()
    {
    }

    public TemplateInfo GetTemplate()
    {
        return _diagram;
    }

    public void SetTemplate(TemplateInfo a)
    {
        _diagram = a;
    }

    /// <summary>
    /// A new one-element array is built on each call.
    /// </summary>
    public ConfigEntry[] GetImages()
    {
        return new ConfigEntry[]
        {
            new ConfigEntry(string.Empty, ResourceStrings.GetText(-924565681), _diagramReload, ResourceStrings.GetText(-924415702))
        };
    }

    /// <summary>
    /// The item carries _diagram, which is null until SetTemplate is called.
    /// </summary>
    public ConfigItem[] GetFonts()
    {
        return new ConfigItem[]
        {
            new ConfigItem(ResourceStrings.GetText(-924710580), ResourceStrings.GetText(-924415475), _diagram, ResourceStrings.GetText(-924415889))
        };
    }
}

/// <summary>
/// Holds a header, a footer and a list of paragraphs, and flattens them into ConfigItems.
/// </summary>
internal sealed class ContentProvider : IResourceSet
{
    private HeaderBlock _box;
    private FooterBlock _label;
    private List<ParagraphBlock> _nodesAndConnectors = new List<ParagraphBlock>();

    public ContentProvider()
    {
    }

    public List<ParagraphBlock> GetParagraphs()
    {
        return _nodesAndConnectors;
    }

    /// <summary>
    /// Stores the caller's list reference, so later changes to that list show up in GetFonts. A
    /// null list makes GetFonts throw.
    /// </summary>
    public void SetParagraphs(List<ParagraphBlock> a)
    {
        _nodesAndConnectors = a;
    }

    public HeaderBlock GetHeader()
    {
        return _box;
    }

    public void SetHeader(HeaderBlock a)
    {
        _box = a;
    }

    public FooterBlock GetFooter()
    {
        return _label;
    }

    public void SetFooter(FooterBlock a)
    {
        _label = a;
    }

    public ConfigEntry[] GetImages()
    {
        return new ConfigEntry[0];
    }

    /// <summary>
    /// Order is header, footer, then one item per paragraph in list order. Header and footer are
    /// added even when null, so an empty provider still yields two items.
    /// </summary>
    public ConfigItem[] GetFonts()
    {
        List<ConfigItem> keysAndValues = new List<ConfigItem>();
        keysAndValues.Add(new ConfigItem(ResourceStrings.GetText(-924808145), _box));
        keysAndValues.Add(new ConfigItem(ResourceStrings.GetText(-924808031), _label));

        foreach (var x in _nodesAndConnectors)
        {
            keysAndValues.Add(new ConfigItem(ResourceStrings.GetText(-924808001), x));
        }

        return keysAndValues.ToArray();
    }
}

/// <summary>
/// Plain settings holder. Both colors start as Color.Empty, the floats start at 0, and the flags
/// start false.
/// </summary>
internal class ParagraphStyle : IStyleApplier
{
    private string _name;
    private FontInfo _font;
    private bool _bold;
    private float _lineSpacing;
    private bool _italic;
    private float _indent;
    private float _tabPosition;
    private bool _underlined;
    private Color _foreColor = Color.Empty;
    private Color _backColor = Color.Empty;

    public ParagraphStyle()
    {
    }

    /// <summary>
    /// Double dispatch: the visitor gets this object through its own method, so it can handle
    /// paragraph styles on their own.
    /// </summary>
    public virtual void Apply(IElementVisitor2 visitor) => visitor.__nb237359b8e86bf1d6644338b(this);

    public bool GetItalic()
    {
        return _italic;
    }

    public void SetItalic(bool a)
    {
        _italic = a;
    }

    public bool GetUnderlined()
    {
        return _underlined;
    }

    public void SetUnderlined(bool a)
    {
        _underlined = a;
    }

    public bool GetBold()
    {
        return _bold;
    }

    public void SetBold(bool a)
    {
        _bold = a;
    }

    public string GetName()
    {
        return _name;
    }

    public void SetName(string a)
    {
        _name = a;
    }

    public Color GetForeColor()
    {
        return _foreColor;
    }

    public void SetForeColor(Color a)
    {
        _foreColor = a;
    }

    public Color GetBackColor()
    {
        return _backColor;
    }

    public void SetBackColor(Color a)
    {
        _backColor = a;
    }

    internal float GetLineSpacing()
    {
        return _lineSpacing;
    }

    internal void SetLineSpacing(float a)
    {
        _lineSpacing = a;
    }

    public float GetIndent()
    {
        return _indent;
    }

    public void SetIndent(float a)
    {
        _indent = a;
    }

    internal FontInfo GetFont()
    {
        return _font;
    }

    internal void SetFont(FontInfo a)
    {
        _font = a;
    }

    internal float GetTabPosition()
    {
        return _tabPosition;
    }

    internal void SetTabPosition(float a)
    {
        _tabPosition = a;
    }

    /// <summary>
    /// Returns null when no name has been set.
    /// </summary>
    public override string ToString() => _name;
}
