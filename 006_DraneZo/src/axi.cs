/*
 * This file holds several independent internal types. FormattedTextBlock takes its lines, tab stop
 * and font from a LabelShape, widens its bounds, and builds a PageDocument whose content stream
 * draws the one line picked by the tab stop; WriteContent writes every line and a reference to
 * that page, and Render hands off to the page. MarkerClassHandler, while attached, swaps its own
 * factory into the host, so each mapped scope becomes an AttributeSet of interned
 * QualifiedAttribute records that can be looked up by index or by qualified name; Close puts the
 * previous factory back. The remaining types cover several separate jobs: wrapping a delegate as
 * an action, delegating brushes, XML helpers that load without a resolver, measurement selection,
 * Graphics state scoping, and a base64 encode/decode tool.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

internal sealed class FormattedTextBlock : ElementBase10
{
    /// <summary>
    /// Index into lines that chooses the single line drawn on the page and written under its own
    /// key; it must lie in 0..lines.Count-1, or both WriteContent and CreateContentStream throw
    /// ArgumentOutOfRangeException, as they also do when lines is empty.
    /// </summary>
    private readonly int tabStop;

    private readonly List<string> lines;

    private PageDocument page;

    private readonly StyledFont font;

    /// <summary>
    /// One fixed colour is used in two places: the font attribute written by WriteContent and the
    /// content stream, so both carry the same value.
    /// </summary>
    private readonly ColorValue6 color = ColorValue6.goyz;

    /// <summary>
    /// Order matters here: AdjustBounds must run before CreatePage, because the page is sized from
    /// the adjusted bounds and the text offset is computed from the adjusted height.
    /// </summary>
    internal FormattedTextBlock(ReportContext fstats, LabelShape leaf) : base(fstats, leaf)
    {
        this.tabStop = leaf.GetTabStop();
        this.lines = leaf.GetLines();
        this.font = leaf.GetFont();
        this.AdjustBounds();
        this.CreatePage();
    }

    protected override ContentKind2 __nf137bbded1c75dbcfb9edee7()
    {
        return (ContentKind2)2;
    }

    protected override int __n34266b0433aa9d03a5efde81()
    {
        // 131072 is 1 << 17; that bit is ORed onto whatever flags the base class reports, so the
        // base flags are kept.
        int num = 131072;
        return num | base.__n34266b0433aa9d03a5efde81();
    }

    /// <summary>
    /// Writes every line, each followed by an ekvb call, then the tab-stop line under its own key,
    /// the font and colour attribute, and finally, between ekvd and ekve, the name from the page's
    /// fvar.
    /// </summary>
    protected override void WriteContent(BinaryRecordWriter ostr)
    {
        ostr.ekuz(StringTable5.Lookup(-845087712));
        for (int i = 0; i < this.lines.Count; i++)
        {
            ostr.ekvj(this.lines[i]);
            ostr.ekvb();
        }
        ostr.ekuz(StringTable5.Lookup(-844753667));
        ostr.ekvh(StringTable5.Lookup(-845089488), this.lines[this.tabStop]);
        ostr.ekvi(StringTable5.Lookup(-845087693), base.elle(this.font, this.color), false);
        ostr.ekuz(StringTable5.Lookup(-844711987));
        ostr.ekvd();
        ostr.ekva(StringTable5.Lookup(-845089637));
        ostr.ekuz(this.page.fvar());
        ostr.ekve();
    }

    protected override void Render(BinaryRecordWriter ostr)
    {
        this.page.__n0d7556d7fe68a8f641a0dc24(ostr);
    }

    /// <summary>
    /// Grows the element by 10 units to the right and 2 units down, clamped to the limits from
    /// ellc. For example, with right 100 and bottom 50 and limits bxuk 105 and bxul 60, the new
    /// right is 105 (110 is clamped) and the new bottom is 52.
    /// </summary>
    private void AdjustBounds()
    {
        RectangleF bounds = base.ellq();
        float value = bounds.Right + 10f;
        RectangleF bounds2 = base.ellq();
        float value2 = bounds2.Bottom + 2f;
        if (value2 > base.ellc.bxul())
        {
            value2 = base.ellc.bxul();
        }
        if (value > base.ellc.bxuk())
        {
            value = base.ellc.bxuk();
        }
        base.ellr(RectangleF.FromLTRB(base.ellq().Left, base.ellq().Top, value, value2));
    }

    /// <summary>
    /// The page rectangle starts at 0,0 and has the width and height of the adjusted bounds, so
    /// drawing in the content stream uses coordinates local to the element.
    /// </summary>
    private void CreatePage()
    {
        this.page = new PageDocument(base.fvam);
        RectangleF rectangleF = base.ellq();
        RectangleF rectangleF2 = base.ellq();
        this.page.eezt(new RectangleF(0f, 0f, rectangleF.Width, rectangleF2.Height));
        this.page.eezx(this.CreateContentStream());
    }

    /// <summary>
    /// The stream is handed to the page through eezx and is not disposed here. Only lines[tabStop]
    /// is drawn, not the full list.
    /// </summary>
    private MemoryStream CreateContentStream()
    {
        MemoryStream memoryStream = new MemoryStream();
        EventContext context = new EventContext(memoryStream);
        // ellg and ellh enclose the colour, font, offset and text calls that follow.
        ElementBase10.ellf(context, this.page.eezs());
        ElementBase10.ellg(context);
        ElementBase10.elli(context, this.color);
        FontReference3 fontReference = base.ellj(context, this.font);
        // The value passed is the height minus the font size minus one; for example, height 14 and
        // size 10 give 3. The text is then placed at 0,0.
        ElementBase10.ellk(context, base.ellq().Height - this.font.Size() - 1f);
        ElementBase10.elll(context, 0f, 0f);
        ElementBase10.ellm(context, this.lines[this.tabStop], fontReference);
        ElementBase10.ellh(context);
        return memoryStream;
    }
}
/// <summary>
/// Stores its two constructor arguments in the inherited ancq and anco fields. Both callbacks are
/// empty, so value changes and detachment have no effect.
/// </summary>
internal sealed class SettingNode : ResourceBase
{
    public SettingNode(string e, ActionBase3 g)
    {
        this.ancq = e;
        this.anco = g;
    }

    public override void OnValueChanged(ActionBase3 e)
    {
    }

    public override void OnDetached()
    {
    }
}
internal sealed partial class MarkerClassHandler : ElementBase12
{
    internal sealed partial class AttributeSet : ChainedScope, IStringTable2
    {
        /// <summary>
        /// Stays null until ReadProperties runs. Every getter below treats null as an empty set,
        /// returning 0 or null.
        /// </summary>
        private MarkerClassHandler.QualifiedAttribute[] attributes;

        /// <summary>
        /// Sizes the array from the prologue and fills it from the last index down to 0. Each slot
        /// is built from the prologue's description, name, value and label at that index and passed
        /// through QualifiedAttribute.Intern.
        /// </summary>
        public override void ReadProperties(IStringTable2 prologue)
        {
            this.attributes = new MarkerClassHandler.QualifiedAttribute[prologue.GetCount()];
            int num = prologue.GetCount();
            while (--num >= 0)
            {
                string eventObjectQName = prologue.GetDescription(num);
                string targetObjectQName = prologue.GetName(num);
                string eventName = prologue.GetValue(num);
                string newScript = prologue.GetLabel(num);
                this.attributes[num] = MarkerClassHandler.QualifiedAttribute.Intern(eventObjectQName, targetObjectQName, eventName, newScript);
            }
        }

        /// <summary>
        /// Setting an entry does nothing, and GetEntry always returns null, so this set holds no
        /// per-index results.
        /// </summary>
        public override void __n72469eeab6a017daec138641(int eventIndex, IBlendResult script)
        {
        }

        public override IBlendResult GetEntry(int eventIndex)
        {
            return null;
        }

        public int GetCount()
        {
            if (this.attributes == null)
            {
                return 0;
            }
            return this.attributes.Length;
        }

        /// <summary>
        /// Like the other index getters, this returns null instead of throwing when the index is
        /// negative or past the end, when the slot is empty, or when nothing has been read yet.
        /// </summary>
        public string GetDescription(int eventIndex)
        {
            if (this.attributes == null || eventIndex >= this.attributes.Length)
            {
                return null;
            }
            if (eventIndex >= 0 && this.attributes[eventIndex] != null)
            {
                return this.attributes[eventIndex].Description;
            }
            return null;
        }

        /// <summary>
        /// Returns the Prefix, which falls back to the target name when the event name was null at
        /// construction.
        /// </summary>
        public string GetValue(int eventIndex)
        {
            if (this.attributes == null || eventIndex >= this.attributes.Length)
            {
                return null;
            }
            if (eventIndex >= 0 && this.attributes[eventIndex] != null)
            {
                return this.attributes[eventIndex].Prefix;
            }
            return null;
        }

        public string GetName(int eventIndex)
        {
            if (this.attributes == null || eventIndex >= this.attributes.Length)
            {
                return null;
            }
            if (eventIndex >= 0 && this.attributes[eventIndex] != null)
            {
                return this.attributes[eventIndex].Name;
            }
            return null;
        }

        /// <summary>
        /// Every GetDefault overload ignores its arguments and returns the same looked-up string.
        /// </summary>
        public string GetDefault(int i)
        {
            return StringTable5.Lookup(-843597542);
        }

        public string GetLabel(int eventIndex)
        {
            if (this.attributes == null || eventIndex >= this.attributes.Length)
            {
                return null;
            }
            if (eventIndex >= 0 && this.attributes[eventIndex] != null)
            {
                return this.attributes[eventIndex].Value;
            }
            return null;
        }

        /// <summary>
        /// Checks targetObjectQName against Description and eventObjectQName against Prefix. The
        /// scan runs from the end, so when entries repeat, the highest matching index is returned.
        /// The result is -1 when nothing was read, when either name is null, or when there is no
        /// match.
        /// </summary>
        public int FindIndex(string eventObjectQName, string targetObjectQName)
        {
            int num = -1;
            if (this.attributes == null)
            {
                return num;
            }
            if (eventObjectQName == null || targetObjectQName == null)
            {
                return num;
            }
            int num2 = this.attributes.Length;
            while (--num2 >= 0)
            {
                if (this.attributes[num2] != null && targetObjectQName.Equals(this.attributes[num2].Description) && eventObjectQName.Equals(this.attributes[num2].Prefix))
                {
                    return num2;
                }
            }
            return num;
        }

        /// <summary>
        /// Matches only on Name, searching from the end so the last duplicate wins; returns -1 on
        /// null input or no match.
        /// </summary>
        public int FindIndex(string scriptObjectQName)
        {
            int num = -1;
            if (this.attributes == null)
            {
                return num;
            }
            if (scriptObjectQName == null)
            {
                return num;
            }
            int num2 = this.attributes.Length;
            while (--num2 >= 0)
            {
                if (this.attributes[num2] != null && scriptObjectQName.Equals(this.attributes[num2].Name))
                {
                    return num2;
                }
            }
            return num;
        }

        public string GetDefault(string eventobjectQName, string targetobjectQName)
        {
            return StringTable5.Lookup(-843597542);
        }

        public string GetDefault(string scriptObjectQName)
        {
            return StringTable5.Lookup(-843597542);
        }

        /// <summary>
        /// Unlike GetValue(int), which returns the Prefix, this overload returns the matched
        /// entry's Value through GetLabel(int).
        /// </summary>
        public string GetValue(string eventObjectQName, string targetObjectQName)
        {
            int num = this.FindIndex(eventObjectQName, targetObjectQName);
            if (num < 0)
            {
                return null;
            }
            return this.GetLabel(num);
        }

        public string GetLabel(string scriptObjectQName)
        {
            int num = this.FindIndex(scriptObjectQName);
            if (num < 0)
            {
                return null;
            }
            return this.GetLabel(num);
        }
    }

    /// <summary>
    /// Installed as the host's mapper in OnAttached. Each Map call wraps the resource in a new
    /// AttributeSet and records it against its parent, so GetAttributeSet can find it later.
    /// </summary>
    internal sealed class AttributeSetFactory : IColorMapper2
    {
        private MarkerClassHandler owner;

        internal AttributeSetFactory(MarkerClassHandler owner)
        {
            this.owner = owner;
        }

        public ChainedScope Map(ElementBase4 parent, ChainedScope resource)
        {
            ChainedScope scope = new MarkerClassHandler.AttributeSet(parent, resource);
            // The cast throws InvalidCastException if the parent is not a Context, and
            // Dictionary.Add throws ArgumentException if the same parent is mapped a second time.
            this.owner.attributeSets.Add((Context)parent, scope);
            return scope;
        }
    }

    /// <summary>
    /// An immutable four-string record. Instances are made only through Intern, and equality covers
    /// all four fields.
    /// </summary>
    internal sealed class QualifiedAttribute
    {
        internal readonly string Description;

        internal readonly string Name;

        internal readonly string Prefix;

        internal readonly string Value;

        /// <summary>
        /// A single static pool shared by every handler. Intern passes it a fresh instance and
        /// casts back whatever aoag returns, relying on Equals and GetHashCode below for
        /// comparisons.
        /// </summary>
        private static ObjectPool Pool = new ObjectPool();

        private QualifiedAttribute(string eventObjectQName, string targetObjectQName, string eventName, string newScript)
        {
            this.Description = eventObjectQName;
            this.Name = targetObjectQName;
            // A null event name falls back to the target name, so Prefix is null only when both
            // are null.
            this.Prefix = ((eventName == null) ? targetObjectQName : eventName);
            this.Value = newScript;
        }

        internal static MarkerClassHandler.QualifiedAttribute Intern(string eventObjectQName, string targetObjectQName, string eventName, string newScript)
        {
            return (MarkerClassHandler.QualifiedAttribute)MarkerClassHandler.QualifiedAttribute.Pool.aoag(new MarkerClassHandler.QualifiedAttribute(eventObjectQName, targetObjectQName, eventName, newScript));
        }

        /// <summary>
        /// Uses the 17/37 multiply-add scheme over the same four fields that Equals compares, with
        /// a null field contributing 0. This keeps equal records at equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int num = 17;
            num = 37 * num + ((this.Description != null) ? this.Description.GetHashCode() : 0);
            num = 37 * num + ((this.Name != null) ? this.Name.GetHashCode() : 0);
            num = 37 * num + ((this.Prefix != null) ? this.Prefix.GetHashCode() : 0);
            return 37 * num + ((this.Value != null) ? this.Value.GetHashCode() : 0);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (!(obj is MarkerClassHandler.QualifiedAttribute))
            {
                return false;
            }
            MarkerClassHandler.QualifiedAttribute other = (MarkerClassHandler.QualifiedAttribute)obj;
            // Two fields match if they are the same reference or equal strings, so a null field
            // only matches another null.
            return (other.Description == this.Description || (other.Description != null && other.Description.Equals(this.Description))) && (other.Name == this.Name || (other.Name != null && other.Name.Equals(this.Name))) && (other.Prefix == this.Prefix || (other.Prefix != null && other.Prefix.Equals(this.Prefix))) && (other.Value == this.Value || (other.Value != null && other.Value.Equals(this.Value)));
        }
    }

    private string markerClassName;

    /// <summary>
    /// Saved in OnAttached and restored in Close. Handlers therefore nest like a stack, each
    /// putting back the mapper that was there before it.
    /// </summary>
    private IColorMapper2 previousMapper;

    /// <summary>
    /// Filled by AttributeSetFactory.Map. GetAttributeSet's indexer throws KeyNotFoundException for
    /// a context that was never mapped.
    /// </summary>
    private Dictionary<Context, ChainedScope> attributeSets;

    public MarkerClassHandler(Context qe) : base(qe)
    {
        this.attributeSets = new Dictionary<Context, ChainedScope>();
    }

    /// <summary>
    /// When bnsd(16) is negative, bpcn is called with this element's display name. The marker class
    /// name property is required: a null or empty value is reported through bpcp, but the field
    /// still stores that value.
    /// </summary>
    public override void __n19edaee0f04be08430b5e527(ChainedScope resource)
    {
        if (this.bnsd(16) < 0)
        {
            this.bpcn(this.bpcc, this.bpch().bpcv(), StringTable5.Lookup(-844714396), this.GetDisplayName(), StringTable5.Lookup(-843833639));
        }
        this.markerClassName = resource.Lookup(PropertyId.PR_MARKER_CLASS_NAME).__n98cb7c69fdf47356fbd786d7();
        if (string.IsNullOrEmpty(this.markerClassName))
        {
            this.bpcp(StringTable5.Lookup(-844714563));
        }
    }

    internal MarkerClassHandler.AttributeSet GetAttributeSet(Context cxt)
    {
        return (MarkerClassHandler.AttributeSet)this.attributeSets[cxt];
    }

    /// <summary>
    /// Replaces the host's mapper with this handler's factory. It must be paired with Close, or the
    /// factory stays installed after the handler is finished.
    /// </summary>
    internal override void OnAttached()
    {
        DocumentHost host = this.__n14304b1ac5fb60188eab5a3a();
        this.previousMapper = host.cdqx();
        host.cdqy(new MarkerClassHandler.AttributeSetFactory(this));
    }

    /// <summary>
    /// The base class closes first, and then the saved mapper is restored and the reference
    /// cleared, so a second Close would install null.
    /// </summary>
    internal override void Close()
    {
        base.Close();
        this.__n14304b1ac5fb60188eab5a3a().cdqy(this.previousMapper);
        this.previousMapper = null;
    }

    /// <summary>
    /// Attributes are checked only when they are in the namespace named by the looked-up string. In
    /// that namespace, any name that bnsb rejects is passed to bpcn; attributes from other
    /// namespaces are not checked.
    /// </summary>
    internal override void ValidateAttribute(IRange ccel, string namespaceURI, string localName)
    {
        if (StringTable5.Lookup(-844714396).Equals(namespaceURI) && !this.bnsb(namespaceURI, localName))
        {
            this.bpcn(ccel, namespaceURI, localName);
        }
    }

    protected override bool AcceptsChildren()
    {
        return true;
    }

    public string GetMarkerClassName()
    {
        return this.markerClassName;
    }

    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844714582);
    }

    public override int GetNodeKind()
    {
        return 44;
    }

    /// <summary>
    /// Appends the looked-up separator, the marker class name (possibly null) and a closing brace
    /// to the base text.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(base.ToString());
        stringBuilder.Append(StringTable5.Lookup(-844737344)).Append(this.GetMarkerClassName()).Append('}');
        return stringBuilder.ToString();
    }
}
/// <summary>
/// Wraps a parameterless delegate as an action with fixed flags and type.
/// </summary>
internal sealed class ActionExpression : ActionBase4
{
    private readonly Action action;

    public ActionExpression(Action action, ExecutionContext context) : base(context, context.alej(), new PooledString(StringTable5.Lookup(-845003345)), (ActionFlags)2, (BuiltinType)4)
    {
        this.action = action;
        this.bocb(context.alej().agqi().emim().fwjr());
    }

    /// <summary>
    /// Both arguments are ignored. The delegate runs on every call, and any exception it throws
    /// reaches the caller before a result is built.
    /// </summary>
    public override Value2 Evaluate(Value2 x, Value2[] k)
    {
        this.action();
        return Value2.dhcg(this.bobz(), Value2.dhbx);
    }
}
/// <summary>
/// Holds three parallel arrays that start with 4 slots each and four counters that start at zero.
/// All of them are public mutable fields, so callers manage any growth and keep the arrays in step.
/// </summary>
internal sealed class ScanBuffer
{
    public bool[] Flags;

    public int Count;

    public int[] Values;

    public int[] Lengths;

    public int Position;

    public int Start;

    public int End;

    public int Limit;

    public ScanBuffer()
    {
        this.Flags = new bool[4];
        this.Values = new int[4];
        this.Lengths = new int[4];
        this.Count = 0;
        this.Position = 0;
        this.Start = 0;
        this.End = 0;
        this.Limit = 0;
    }
}
/// <summary>
/// Holds no state: on every call it fetches the current target brush from the bounds source, so the
/// result follows that source at call time.
/// </summary>
internal sealed class DelegatingNode : BrushValue
{
    public override BrushBase3 Resolve(BoundsSource ocmd)
    {
        BrushValue target = ocmd.aklo().__nd8a7dac9caf84201ff249e93();
        if (target == null)
        {
            // With no target, the fallback brush from evpk is used; GetColor uses gped in the same
            // way.
            return BrushBase3.evpk();
        }
        return target.Resolve(ocmd);
    }

    public override void Visit(IStyleBuilder infos)
    {
    }

    /// <summary>
    /// Since there are no fields to copy, a clone is simply a fresh instance.
    /// </summary>
    public override BrushValue Clone()
    {
        return new DelegatingNode();
    }

    public override ColorValue6 GetColor(BoundsSource ocmd)
    {
        BrushValue target = ocmd.aklo().__nd8a7dac9caf84201ff249e93();
        if (target == null)
        {
            return ColorValue6.gped;
        }
        return target.GetColor(ocmd);
    }
}
/// <summary>
/// Every reader and document created here sets XmlResolver to null, so external DTDs and entities
/// are not fetched while parsing.
/// </summary>
internal static class XmlHelper2
{
    /// <summary>
    /// The StreamWriter is not disposed here; it stays with the returned XmlTextWriter, and closing
    /// that writer closes the stream as well.
    /// </summary>
    public static XmlTextWriter CreateWriter(Stream s, Encoding encoding)
    {
        return new XmlTextWriter(new StreamWriter(s, encoding)
        {
            NewLine = StringTable5.Lookup(-844702103)
        });
    }

    public static XmlTextReader CreateReader(Stream stream)
    {
        XmlTextReader xmlTextReader = new XmlTextReader(stream);
        xmlTextReader.XmlResolver = null;
        return xmlTextReader;
    }

    /// <summary>
    /// Parses s as XML text, not as a path, with the nsmap prefixes declared in advance. Keys and
    /// values are cast to string, so a non-string entry throws InvalidCastException.
    /// </summary>
    public static XmlTextReader CreateReader(string s, IDictionary<object, object> nsmap)
    {
        NameTable nameTable = new NameTable();
        XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(nameTable);
        if (nsmap != null)
        {
            foreach (KeyValuePair<object, object> keyValuePair in nsmap)
            {
                xmlNamespaceManager.AddNamespace((string)keyValuePair.Key, (string)keyValuePair.Value);
            }
        }
        XmlParserContext context = new XmlParserContext(nameTable, xmlNamespaceManager, null, XmlSpace.Default);
        return new XmlTextReader(s, XmlNodeType.Document, context)
        {
            XmlResolver = null
        };
    }

    /// <summary>
    /// Whitespace is kept only when preserveWhitespace is true; the stream overload always keeps
    /// it.
    /// </summary>
    public static XmlDocument LoadDocument(string s, bool preserveWhitespace)
    {
        XmlDocument xmlDocument = new XmlDocument
        {
            XmlResolver = null
        };
        xmlDocument.PreserveWhitespace = preserveWhitespace;
        xmlDocument.LoadXml(s);
        return xmlDocument;
    }

    public static XmlDocument LoadDocument(Stream stream)
    {
        XmlDocument xmlDocument = new XmlDocument
        {
            XmlResolver = null,
            PreserveWhitespace = true
        };
        xmlDocument.Load(stream);
        return xmlDocument;
    }

    /// <summary>
    /// The document is loaded and then discarded, so the only effect is an exception when the file
    /// cannot be read or is not well-formed XML.
    /// </summary>
    public static void ParseDocument(string path)
    {
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.XmlResolver = null;
        xmlDocument.Load(path);
    }

    public static void SaveDocument(XmlDocument doc, Stream stream)
    {
        doc.Save(stream);
    }

    public static string ToXmlString(XmlDocument document)
    {
        return document.OuterXml;
    }

    /// <summary>
    /// Copies the XmlNodeList into a new List, so the result is a fixed snapshot rather than a live
    /// node list.
    /// </summary>
    public static IList<XmlNode> SelectNodes(XmlElement doc, string expression, IDictionary<string, string> namespaces)
    {
        XmlNodeList xmlNodeList;
        if (namespaces != null)
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
            foreach (KeyValuePair<string, string> keyValuePair in namespaces)
            {
                xmlNamespaceManager.AddNamespace(keyValuePair.Key, keyValuePair.Value);
            }
            xmlNodeList = doc.SelectNodes(expression, xmlNamespaceManager);
        }
        else
        {
            xmlNodeList = doc.SelectNodes(expression);
        }
        IList<XmlNode> list = new List<XmlNode>();
        foreach (XmlNode xmlNode in xmlNodeList)
        {
            list.Add(xmlNode);
        }
        return list;
    }
}
/// <summary>
/// For kinds 1 and 2, the cell is taken from property 103 through Lookup or Resolve respectively.
/// For any other kind, cell stays null and Measure hands the kind and source to the argument
/// instead.
/// </summary>
internal sealed class ValueSelector : IMeasurable
{
    protected readonly ElementBase4 Source;

    private readonly int kind;

    private CellBox cell;

    public ValueSelector(ChainedScope scope, int kind)
    {
        this.Source = scope.GetHost();
        this.kind = kind;
        switch (kind)
        {
            case 1:
                this.cell = scope.Lookup(103).__nc8564fb7cf7f676737687b1b();
                return;
            case 2:
                this.cell = scope.Resolve(103).__nc8564fb7cf7f676737687b1b();
                return;
        }
    }

    public int Width()
    {
        return 1;
    }

    public double Ratio()
    {
        return 1.0;
    }

    /// <summary>
    /// A null argument yields 0. Kinds 1 and 2 measure through the cell cast to INumericValue2,
    /// which throws InvalidCastException if the cell does not implement it.
    /// </summary>
    public int Measure(LengthValue2 arcs)
    {
        int num = 0;
        if (arcs == null)
        {
            return num;
        }
        if (this.kind == 1 || this.kind == 2)
        {
            return ((INumericValue2)this.cell).Offset(arcs);
        }
        return arcs.__n3b38f230f03124b941126a1c(this.kind, this.Source);
    }

    public override string ToString()
    {
        return string.Concat(new object[]
        {
            string.Empty,
            StringTable5.Lookup(-843584469),
            this.Source,
            StringTable5.Lookup(-843584464),
            this.kind,
            StringTable5.Lookup(-843584305),
            this.cell,
            StringTable5.Lookup(-844753667)
        });
    }

    public CellBox GetResolver()
    {
        return this.cell;
    }

    /// <summary>
    /// Combines cell, kind and Source with a factor of 31, the same three fields Equals compares,
    /// so equal selectors hash the same.
    /// </summary>
    public override int GetHashCode()
    {
        int num = 1;
        num = 31 * num + ObjectComparer.emeo(this.cell);
        num = 31 * num + this.kind;
        return 31 * num + ObjectComparer.emeo(this.Source);
    }

    public override bool Equals(object obj)
    {
        return this == obj || (obj is ValueSelector && ObjectComparer.emen(this.cell, ((ValueSelector)obj).cell) && this.kind == ((ValueSelector)obj).kind && ObjectComparer.emen(this.Source, ((ValueSelector)obj).Source));
    }
}
/// <summary>
/// Wraps a Graphics made from an image and remembers its text hint. Disposing restores the hint and
/// disposes the Graphics exactly once; after that, graphics is null, and the setter methods throw
/// NullReferenceException.
/// </summary>
internal sealed class GraphicsScope : IDisposable
{
    private bool disposed;

    private Graphics graphics;

    private readonly TextRenderingHint originalHint;

    public GraphicsScope(Image img)
    {
        this.graphics = Graphics.FromImage(img);
        this.originalHint = this.graphics.TextRenderingHint;
    }

    public void Dispose()
    {
        this.Release(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposed flag makes repeated Dispose calls do nothing. The disposing argument does not
    /// change what happens.
    /// </summary>
    protected void Release(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }
        this.RestoreHint();
        this.disposed = true;
    }

    /// <summary>
    /// This does more than restore the hint: it also disposes the Graphics and clears it, so
    /// calling it directly ends the scope just as Dispose does.
    /// </summary>
    public void RestoreHint()
    {
        if (this.graphics != null)
        {
            this.graphics.TextRenderingHint = this.originalHint;
            this.graphics.Dispose();
            this.graphics = null;
        }
    }

    public void EnableTextRendering()
    {
        this.SetTextRendering();
    }

    public void EnableSmoothing()
    {
        this.graphics.SmoothingMode = SmoothingMode.HighQuality;
    }

    public void SetTextRendering()
    {
        this.graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
    }

    public void EnableHighQualityInterpolation()
    {
        this.graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
    }

    public void Scale(float scale)
    {
        this.graphics.ScaleTransform(scale, scale);
    }

    /// <summary>
    /// Fills a width by height rectangle from the origin of the current transform. The brush is
    /// disposed in the finally block even when FillRectangle throws.
    /// </summary>
    public void FillBackground(ColorValue6 colour, float x, float y, float width, float height)
    {
        Brush brush = new SolidBrush(colour.gpef());
        try
        {
            this.graphics.FillRectangle(brush, 0f, 0f, width, height);
        }
        finally
        {
            if (brush != null)
            {
                ((IDisposable)brush).Dispose();
            }
        }
    }

    public Graphics GetGraphics()
    {
        return this.graphics;
    }
}
/// <summary>
/// The first argument that does not start with the looked-up prefix names the input. Two pairs of
/// flag strings switch on decoding and the fixed text output. The fixed text takes priority over
/// everything else, including the check for a missing input.
/// </summary>
internal sealed class Base64Tool : ResourceLoader3
{
    [SpecialName]
    public override string GetResourceName()
    {
        return StringTable5.Lookup(-844768656);
    }

    public override void ApplyArguments(string[] urlPart)
    {
        string text = null;
        bool flag = false;
        bool flag2 = false;
        foreach (string arg in urlPart)
        {
            if (arg == StringTable5.Lookup(-843658314) || arg == StringTable5.Lookup(-843658307))
            {
                flag = true;
            }
            if (arg == StringTable5.Lookup(-843656114) || arg == StringTable5.Lookup(-843656107))
            {
                flag2 = true;
            }
            // Only the first qualifying argument is taken; later arguments are checked for flags
            // only.
            if (text == null && !arg.StartsWith(StringTable5.Lookup(-844748075)))
            {
                text = arg;
            }
        }
        if (flag2)
        {
            this.WriteOutput(StringTable5.Lookup(-843656104));
            return;
        }
        if (string.IsNullOrEmpty(text))
        {
            throw new ToolException(StringTable5.Lookup(-843655803));
        }
        StreamReader reader = this.OpenReader(text);
        string text2;
        try
        {
            text2 = reader.ReadToEnd();
        }
        finally
        {
            if (reader != null)
            {
                ((IDisposable)reader).Dispose();
            }
        }
        // Encoding goes through ASCII bytes, so any non-ASCII character is replaced with '?'
        // before conversion to base64.
        if (!flag)
        {
            this.WriteOutput(Convert.ToBase64String(Encoding.ASCII.GetBytes(text2)));
            return;
        }
        // Any failure in this block, whether invalid base64 or a write error, is rethrown as
        // ToolException naming the tool and the input, and the original exception is not kept.
        try
        {
            byte[] bytes = Convert.FromBase64String(text2);
            if (this.GetStream() != null)
            {
                this.GetStream().Write(bytes, 0, bytes.Length);
            }
            else
            {
                // Without an output stream, the decoded bytes are written as ASCII text, so bytes
                // above 127 become '?'.
                this.GetContext().__n170ca1bf385f21e802047e6b().Write(Encoding.ASCII.GetString(bytes));
            }
        }
        catch (Exception)
        {
            throw new ToolException(string.Format(StringTable5.Lookup(-843655763), this.GetResourceName(), text));
        }
    }

    /// <summary>
    /// The StreamWriter writes UTF-8 and is flushed but not disposed, which leaves the underlying
    /// stream open for its owner.
    /// </summary>
    private void WriteOutput(string str)
    {
        if (this.GetStream() != null)
        {
            StreamWriter writer = new StreamWriter(this.GetStream());
            writer.Write(str);
            writer.Flush();
            return;
        }
        TextWriter output = this.GetContext().__n170ca1bf385f21e802047e6b();
        output.Write(str);
    }
}
