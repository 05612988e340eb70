/*
 * Groups several small internal types that share no state: a validator for comma-separated matrix
 * values, plain state holders, a parser for a brace-delimited size token, a run-once disposable,
 * an XPath-to-boolean conversion, a length-prefixed binary record, SVG element wrappers, a
 * statement evaluator and a lazily indexed archive reader. The evaluator is the most involved: it
 * converts statements once, runs them in order, stops at the first non-normal completion and turns
 * caught exceptions into throw results. The archive reader builds its entry index on the first
 * open or split call and then answers every later lookup from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.XPath;

/// <summary>
/// Checks every node matched by the query in Validate; each node's text must be a comma-separated
/// list of 7 to 15 values, and no value may repeat anywhere in the document.
/// </summary>
internal sealed class MatrixValuesValidator : CatalogBase, IElementProvider {
    public MatrixValuesValidator() : base(StringTable2.GetString2(2122047136), StringTable2.GetString2(2122047123)) {
        ewmh(StringTable2.GetString2(2122047111));
        cfgp(new string[]{StringTable2.GetString2(2122277433)});
    }
    /// <summary>
    /// Collects per-node problems first, then pools every split value from all nodes so that one
    /// document-level duplicate check runs at the end.
    /// </summary>
    internal override IList<ColumnItem> Validate(DocumentContext2 document) {
        List<ColumnItem> results = new List<ColumnItem>();
        gwe nodes = document.__n782059aadfc1e2350e5073ee(StringTable2.GetString2(2122043684));
        List<string> values = new List<string>();
        foreach (kgz node in ((IEnumerable<SourceItem>)nodes).Select(item => item as kgz)) {
            // When this check on the content holds, the node gets the same message id passed to
            // the base constructor and its content is not split.
            if (StringChecks.gnvh(node.Content)) {
                results.Add(new ColumnItem(this, StringTable2.GetString2(2122047123), new ElementEntry(node)));
            } else {
                // A non-empty value without any comma gets its own entry and also fails the count
                // check below, because Split then returns a single part; for example "5" yields
                // two entries.
                if (node.Content.Length > 0 && !node.Content.Contains(",")) {
                    results.Add(new ColumnItem(this, StringTable2.GetString2(2122043648), new ElementEntry(node)));
                }
                string[] parts = node.Content.Split(new char[]{','});
                // The accepted range is inclusive: "1,2,3" gives 3 parts and is reported, while 7
                // or 15 parts pass.
                if (parts.Length < 7 || parts.Length > 15) {
                    results.Add(new ColumnItem(this, StringTable2.GetString2(2122047123), new ElementEntry(node)));
                }
                if (parts.Length != 0) {
                    // Values are pooled across all nodes, so a repeat between two different nodes
                    // counts as a duplicate, as do two empty parts such as those in "a,,b,,c".
                    values.AddRange(parts);
                }
            }
        }
        // Duplicates produce a single entry for the whole document rather than one per node.
        if (values.GroupBy(value => value).Where(group => group.Count() > 1).Select(group => group.Key).Any()) {
            ElementEntry target = new ElementEntry(document.DocumentElement);
            // The entry is attached to the first node matched by this query when there is one;
            // otherwise it stays on the document element.
            ElementNode4 root = (ElementNode4)(object)((IEnumerable<AttributeContext>)document.fufc(StringTable2.GetString2(2122158837))).FirstOrDefault();
            if (root != null) {
                target = new ElementEntry(root);
            }
            results.Add(new ColumnItem(this, StringTable2.GetString2(2122043773), target));
        }
        return results;
    }
}
/// <summary>
/// Holds animation style values; both colours start as Color.Empty until a setter assigns them.
/// </summary>
internal sealed class StyleState : fve {
    private IAnimationTiming brush;
    private int index;
    private Color startColor = Color.Empty;
    private Color endColor = Color.Empty;
    public StyleState() {
    }
    public IAnimationTiming GetBrush() {
        return brush;
    }
    public void SetBrush(IAnimationTiming value) {
        brush = value;
    }
    public int GetIndex() {
        return index;
    }
    public void SetIndex(int value) {
        index = value;
    }
    public Color GetStartColor() {
        return startColor;
    }
    public void SetStartColor(Color value) {
        startColor = value;
    }
    public Color GetEndColor() {
        return endColor;
    }
    public void SetEndColor(Color value) {
        endColor = value;
    }
}
/// <summary>
/// Handles text that starts with its registered prefix, reads one size value from inside the braces
/// and passes whatever follows the closing brace on for further processing.
/// </summary>
internal sealed class TransformParser : Handler {
    public override bool CanParse(string text) {
        return text.StartsWith(StringTable2.GetString2(2121076773));
    }
    public override Element4 Parse(string text) {
        // Skips a fixed 8-character lead, or 9 characters when the text contains the second
        // marker; that marker also sets the flag passed to the engine.
        string body = text.Substring(8);
        bool flag = false;
        if (text.Contains(StringTable2.GetString2(2122305681))) {
            body = text.Substring(9);
            flag = true;
        }
        Element4 element;
        // If the body has no closing brace, IndexOf returns -1 and Substring throws
        // ArgumentOutOfRangeException.
        int end = body.IndexOf('}');
        string inner = body.Substring(0, end).Trim();
        string[] parts = inner.Split(new char[]{','});
        parts = LengthParser.facv(parts);
        // One or two parts are accepted, but only the first is read as the size; any other count
        // throws ArgumentException.
        switch (parts.Length) {
        case 1:
        case 2:
            // float.Parse uses the current culture, so the decimal separator depends on the
            // thread's culture settings.
            float size = float.Parse(parts[0]);
            element = Engine.__nb73e67c39c5b88e9d6455766(size, Engine.__nd451e72c8f487bb2416ecb50(), flag);
            break;
        default:
            throw new ArgumentException(StringTable2.GetString2(2121076755));
        }
        Engine.__n4edb9a693e52bae93c992e1f(LengthParser.fabs(element));
        // The new element is also added to this list when either engine condition holds.
        if (Engine.__n2a13e78cfda15aa8d4cc1615() || Engine.__n52308084b7d0c4c9f1225d83()) {
            Engine.__n802bb1e258e9377ba460d5f0().Add(element);
        }
        // The remainder is cut from the original text at its first '}', not from the trimmed body,
        // and Parse itself returns null.
        __n6d05ccfea8f920c10f484b63(LengthParser.facr(text.Substring(text.IndexOf('}') + 1)));
        return null;
    }
    internal override void __nfad59f3d34e4d035fe07af8f(Dictionary<string, Handler> handlers) {
        // Dictionary.Add throws if another handler already registered the same prefix.
        handlers.Add(StringTable2.GetString2(2121076773), this);
    }
}
internal abstract class ElementBounds2 : eai {
    public int SecondValue;
    public int FirstValue;
    /// <summary>
    /// Both values come from the same call, FirstValue first, so the order of the two assignments
    /// decides which value each field receives.
    /// </summary>
    public virtual void Initialize() {
        FirstValue = bkvh.__n59e4b41e6b09c0e36533fe0a();
        SecondValue = bkvh.__n59e4b41e6b09c0e36533fe0a();
    }
    /// <summary>
    /// Formats as the base string followed by the two separators and values, FirstValue before
    /// SecondValue.
    /// </summary>
    public override string ToString() {
        string[] parts = new string[5];
        parts[0] = base.ToString();
        parts[1] = StringTable2.GetString2(2121825550);
        parts[2] = FirstValue.ToString();
        parts[3] = StringTable2.GetString2(2122308553);
        parts[4] = SecondValue.ToString();
        return string.Concat(parts);
    }
}
internal sealed class ActionDisposable : xtm {
    private Action onDispose;
    public ActionDisposable(Action action) {
        onDispose = action;
    }
    /// <summary>
    /// Interlocked.Exchange takes the action and clears the field in one step, so the action runs
    /// at most once even when Dispose is called repeatedly or from several threads.
    /// </summary>
    protected override void Dispose(bool disposing) {
        Action action = Interlocked.Exchange<Action>(ref onDispose, null);
        if (action != null) {
            action.Invoke();
        }
    }
}
/// <summary>
/// Each instance starts with one Entries key per name in DefaultNames, each mapped to null; the
/// three defaults are set by the static constructor.
/// </summary>
internal class PropertyRegistry {
    public static List<string> DefaultNames;
    internal float OffsetX;
    public float OffsetY;
    internal float ExtentX;
    internal float ExtentY;
    public Dictionary<string, aaka> Entries = new Dictionary<string, aaka>();
    public PropertyRegistry() {
        // Names are read when the instance is built, so changes to the shared static list affect
        // later instances, and a repeated name would make Dictionary.Add throw.
        foreach (string name in DefaultNames) {
            Entries.Add(name, null);
        }
    }
    static PropertyRegistry() {
        string[] names = new string[3];
        names[0] = StringTable2.GetString2(2122285970);
        names[1] = StringTable2.GetString2(2121796007);
        names[2] = StringTable2.GetString2(2122060807);
        DefaultNames = new List<string>(names);
    }
}
internal static class StringCompare {
    /// <summary>
    /// Compares length characters starting at each index using a culture-sensitive comparison; true
    /// means the two ranges compare equal.
    /// </summary>
    public static bool RegionMatches(string left, int leftIndex, string right, int rightIndex, int length) {
        return string.Compare(left, leftIndex, right, rightIndex, length) == 0;
    }
    public static bool EqualsIgnoreCase(string left, string right) {
        // Uses the current culture with case ignored, so results can differ between cultures for
        // some letters.
        return string.Compare(left, right, true) == 0;
    }
    public static int CompareCultureSort(string left, string right) {
        CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
        // StringSort makes hyphens and apostrophes sort before other non-alphanumeric symbols
        // instead of being given minimal weight.
        return compareInfo.Compare(left, right, CompareOptions.StringSort);
    }
}
/// <summary>
/// Converts an XPath result of any kind to a boolean once, at construction; Value then returns the
/// stored result.
/// </summary>
internal sealed class XPathBooleanValue : nft {
    private readonly bool result;
    internal XPathBooleanValue(object source, XPathResultType type) {
        switch (type) {
        case XPathResultType.String:
            // Any non-empty string is true, including "false"; only the empty string stays false.
            if (((string)source).Length != 0) {
                result = true;
                return;
            }
            break;
        case XPathResultType.Number:
            double number = (double)source;
            // Zero, negative zero and NaN stay false; every other number, infinities included, is
            // true.
            if (number != 0d) {
                if (!double.IsNaN(number)) {
                    result = true;
                    return;
                }
            }
            break;
        case XPathResultType.Boolean:
            result = (bool)source;
            return;
        case XPathResultType.NodeSet:
            XPathNodeIterator iterator = source as XPathNodeIterator;
            // An empty or non-iterator node set stays false; otherwise only the first node's text
            // is used.
            if (iterator != null && iterator.MoveNext()) {
                string text = ((byx)(object)iterator.Current).arwh().TextContent;
                // bool.TryParse accepts "true" or "false" in any case with surrounding whitespace,
                // so "False" gives false; any other text, such as "abc", gives true because the
                // text is not null.
                if (!bool.TryParse(text, out result)) {
                    result = text != null;
                    return;
                }
            }
            break;
        default:
            // Other result types go to this error routine; if it returns, the result stays false.
            ParseErrors.dsqh();
            break;
        }
    }
    public override bool Value {
        get {
            return result;
        }
    }
}
/// <summary>
/// Plain holder for a name, a value and an owner, with no checks on any setter.
/// </summary>
internal sealed class NamedValueHolder {
    private string name;
    private object value;
    private tfm owner;
    public string GetName() {
        return name;
    }
    public void SetName(string newName) {
        name = newName;
    }
    public object GetValue() {
        return value;
    }
    public void SetValue(object newValue) {
        value = newValue;
    }
    public tfm GetOwner() {
        return owner;
    }
    public void SetOwner(tfm newOwner) {
        owner = newOwner;
    }
}
internal sealed class ItemListRecord : RecordBase {
    private readonly List<SubRecord> items;
    internal ItemListRecord() {
        items = new List<SubRecord>();
    }
    internal List<SubRecord> GetItems() {
        return items;
    }
    /// <summary>
    /// The body starts with a signed 16-bit byte count; subrecords are read until the stream
    /// position reaches start plus that count.
    /// </summary>
    protected override void ReadBody(BinaryReader reader) {
        short length = reader.ReadInt16();
        long end = reader.BaseStream.Position + length;
        while (reader.BaseStream.Position < end) {
            SubRecord item = new SubRecord();
            item.__n2e989c95ad6d181aa354ae13(reader);
            GetItems().Add(item);
        }
    }
    /// <summary>
    /// Writes a zero placeholder, then the subrecords, then seeks back and patches in the real
    /// length, so the stream must be seekable.
    /// </summary>
    protected override void WriteBody(BinaryWriter writer) {
        long start = writer.BaseStream.Position;
        writer.Write((short)0);
        foreach (SubRecord item in GetItems()) {
            item.__nb1df53e9ec9c7f113e06fdf1(writer);
        }
        long end = writer.BaseStream.Position;
        writer.BaseStream.Position = start;
        // The stored length excludes the 2-byte prefix: subrecords of 6 and 4 bytes give end -
        // start = 12 and a stored value of 10, and the cast to short means only bodies up to 32767
        // bytes keep their count.
        writer.Write((short)(end - start - 2L));
        // Restores the position after the body so later writes follow the record instead of
        // overwriting it.
        writer.BaseStream.Position = end;
    }
}
internal sealed class FirstItemFactory : aael {
    protected override ChildItem CreateFirst() {
        // Builds the first child from element 0 of gqna, so gqna must not be empty when this is
        // called.
        return new wiu(gqna[0]);
    }
}
[ComVisible(true)]
[ElementMarker]
[DomName("SVGFEDisplacementMapElement")]
[Config(ElementFlags.Exposed)]
internal sealed class SvgDisplacementMapElement : ElementNode3, ISVGFilterPrimitiveStandardAttributes {
    private readonly AttributeNode x;
    private readonly AttributeNode y;
    private readonly AttributeNode width;
    private readonly AttributeNode height;
    private readonly SvgStringAttribute result;
    private readonly SvgStringAttribute in1;
    private readonly SvgStringAttribute in2;
    private readonly oqb scale;
    private readonly tvo xChannelSelector;
    private readonly jcc yChannelSelector;
    internal SvgDisplacementMapElement(ElementHost host, ElementInfo info) : base(host, info) {
        // x and y share one default id, while width and height share another.
        x = new AttributeNode(this, StringTable2.GetString2(2122293848), StringTable2.GetString2(2122253460));
        y = new AttributeNode(this, StringTable2.GetString2(2122293837), StringTable2.GetString2(2122253460));
        width = new AttributeNode(this, StringTable2.GetString2(2122288559), StringTable2.GetString2(2122311802));
        height = new AttributeNode(this, StringTable2.GetString2(2122288127), StringTable2.GetString2(2122311802));
        result = new SvgStringAttribute(this, StringTable2.GetString2(2122043268));
        in1 = new SvgStringAttribute(this, StringTable2.GetString2(2122290412));
        in2 = new SvgStringAttribute(this, StringTable2.GetString2(2121972760));
        scale = new oqb(this, StringTable2.GetString2(2122039142));
        xChannelSelector = new tvo(this);
        yChannelSelector = new jcc(this);
    }
    public AttributeValue X {
        get {
            return x.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    public AttributeValue Y {
        get {
            return y.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    public AttributeValue Width {
        get {
            return width.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    public AttributeValue Height {
        get {
            return height.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    public SvgString Result {
        get {
            return result.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    [DomName("in1")]
    public SvgString In1 {
        get {
            return in1.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    [DomName("in2")]
    public SvgString In2 {
        get {
            return in2.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    [DomName("scale")]
    public qly Scale {
        get {
            return scale.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    [DomName("xChannelSelector")]
    public lmv XChannelSelector {
        get {
            return xChannelSelector.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    [DomName("yChannelSelector")]
    public lmv YChannelSelector {
        get {
            return yChannelSelector.__n4c1912e5b7ede2c4b735fc37();
        }
    }
}
/// <summary>
/// Converts between a plain item list and an animated list value, copying items into new buffers in
/// one direction and into the existing base value in the other.
/// </summary>
internal abstract class ListConverter<TAnimated, TList, TItem> : ConverterBase2<TAnimated, List<TItem>> where TAnimated : wfv<TList> where TList : zbj<TItem> {
    protected abstract TList CreateBuffer();
    protected abstract TAnimated CreateBuffer(TList list, Func<TList, TList> clone);
    protected override TAnimated Convert(List<TItem> items) {
        // Fills a fresh buffer from the items and pairs it with a clone function for that list
        // type.
        return CreateBuffer(Fill(items), this.catz<TList>());
    }
    private TList Fill(List<TItem> items) {
        TList buffer = CreateBuffer();
        foreach (TItem item in items) {
            buffer.glbv(item);
        }
        return buffer;
    }
    protected override void WriteItems(TAnimated value) {
        // The guard wraps the whole rewrite of the base value and is disposed in the finally block
        // even if adding an item throws.
        eux guard = new eux((udc)__n4c1912e5b7ede2c4b735fc37().BaseVal);
        try {
            // The existing base list is cleared first, then refilled in the order of
            // value.BaseVal.
            __n4c1912e5b7ede2c4b735fc37().BaseVal.glbp();
            foreach (TItem item in value.BaseVal) {
                __n4c1912e5b7ede2c4b735fc37().BaseVal.glbv(item);
            }
        } finally {
            ((IDisposable)guard).Dispose();
        }
    }
}
[ComVisible(true)]
[ElementMarker]
[DomName("SVGCircleElement")]
[Config(ElementFlags.Exposed)]
internal sealed class SvgCircleElement : NoteNode {
    private AttributeNode cx;
    private AttributeNode cy;
    private AttributeNode r;
    [DomName("cx")]
    public AttributeValue Cx {
        get {
            if (cx == null) {
                cx = new AttributeNode(this, StringTable2.GetString2(2122002266), StringTable2.GetString2(2122307855), rdb.Length);
            }
            return cx.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    [DomName("cy")]
    public AttributeValue Cy {
        get {
            if (cy == null) {
                cy = new AttributeNode(this, StringTable2.GetString2(2122251224), StringTable2.GetString2(2122307855), rdb.Length);
            }
            return cy.__n4c1912e5b7ede2c4b735fc37();
        }
    }
    [DomName("r")]
    public AttributeValue R {
        get {
            if (r == null) {
                // Unlike cx and cy, r passes an extra true argument to its wrapper.
                r = new AttributeNode(this, StringTable2.GetString2(2122296311), StringTable2.GetString2(2122307855), true, rdb.Length);
            }
            return r.__n4c1912e5b7ede2c4b735fc37();
        }
    }
}
/// <summary>
/// Resolves to the fixed fallback text unless the pattern matches the step name wrapped in two
/// copies of the same delimiter, in which case the name itself is used; Apply does nothing.
/// </summary>
internal sealed class ExtendedNameRule : NamedStepBase {
    private string pattern = StringTable2.GetString2(2122170704);
    public ExtendedNameRule(string name, ChangeEvent change) {
        gncy = name;
        gncw = change;
        gndb = true;
        gncx = StringTable2.GetString2(2122170427);
        gndd = false;
    }
    public override void Apply(ChangeEvent change) {
    }
    public override void Resolve() {
        gncz = gncx;
        if (StringMatcher.clmx(pattern, StringTable2.GetString2(2122303845) + gncy + StringTable2.GetString2(2122303845), true)) {
            gncz = gncy;
        }
    }
}
internal sealed partial class ResultEvaluator {
    private readonly AstNode node;
    private readonly Handle<AstNode> statements;
    /// <summary>
    /// Built once, one entry per statement, by the first call to Evaluate.
    /// </summary>
    private ResultEvaluator.RuleEntry[] entries;
    private bool initialized;
    private readonly bool isOpen;
    public ResultEvaluator(IDocumentContext2 context) : this((ecl)(object)context.GetResources()) {
        isOpen = context.IsOpen();
    }
    public ResultEvaluator(AstNode node, Handle<AstNode> statements) {
        this.node = node;
        this.statements = statements;
    }
    private void BuildEntries(EvalContext2 context) {
        // Each entry pairs the statement's converter with a precomputed outcome; when
        // context.encd() is true no outcome is stored and every run translates the statement.
        ResultEvaluator.RuleEntry[] built = new ResultEvaluator.RuleEntry[statements.__n9d7342f3e0a87adfed5bdc0e()];
        for (int i = 0; i < built.Length; i++) {
            AstNode statement = statements[i];
            StatementConverter rule = StatementConverter.Create(statement);
            EncodedResult outcome = context.encd() ? null : StatementConverter.CreateForLabel(statement);
            built[i] = new ResultEvaluator.RuleEntry(){Rule = rule, Outcome = outcome};
        }
        entries = built;
    }
    public EncodedResult Evaluate(EvalContext2 context) {
        // Entries are built with the first context only, so a later context with a different
        // encd() answer reuses the earlier choice.
        if (!initialized) {
            BuildEntries(context);
            initialized = true;
        }
        if (node != null) {
            context.enbz = node;
            context.ence(node);
        }
        EncodedResult result;
        StatementConverter current = null;
        result = EncodedResult.dhsl;
        EncodedResult previous = result;
        ScriptValue lastValue = null;
        try {
            foreach (ResultEvaluator.RuleEntry entry in entries) {
                current = entry.Rule;
                result = entry.Outcome ?? EncodedResult.dhsl;
                // Reference comparison through object avoids any overloaded equality; a missing
                // precomputed value means the statement must be translated now.
                if ((object)result.dhsp == null) {
                    result = current.Translate(context);
                }
                if (result.dhso != EncodingKind.Normal) {
                    // Any completion other than Normal ends the loop at once; when it carries no
                    // value, the value from the previous statement is kept.
                    return new EncodedResult(result.dhso, result.dhsp ?? previous.dhsp, result.dhsm);
                }
                previous = result;
                if (result.dhsp != (ScriptValue)null) {
                    // Tracks the last non-null value, so statements producing none leave the
                    // result unchanged; if no statement produces one, the result is Undefined.
                    lastValue = result.dhsp;
                }
            }
        } catch (EvalException ex) {
            return ThrowResult(current, ex);
        } catch (aayz ex) {
            // With no current rule these handlers return nothing and control reaches the final
            // return, built from the initial result.
            if (current != null) {
                Node3 location = ex.gvrb() ?? current.dnul;
                // The error message is turned into a thrown value through this binding, located at
                // the exception's own node when it has one, otherwise at the rule.
                return ThrowResult(context.enbx.fvnw().ezoz().ffaj(), ex, (ResourceStore)location);
            }
        } catch (jah ex) {
            if (current != null) {
                return ThrowResult(context.enbx.fvnw().ezoz().ffak(), ex, (ResourceStore)current.dnul);
            }
        } catch (Exception ex) {
            EvaluationContext2 engineContext = context.enbx;
            IErrorHandler handler = engineContext.fvoa().gjpr();
            EvalException converted;
            // Unconverted exceptions are rethrown with throw; so the original stack trace is kept.
            if (handler == null || !handler.__n8737cf5d45e99150c1f31e2a(engineContext, ex, out converted)) {
                throw;
            }
            if (current != null) {
                return new EncodedResult(EncodingKind.Throw, converted.chmg(), current.GetScope());
            }
        }
        return new EncodedResult(result.dhso, lastValue ?? ScriptValue.Undefined, result.dhsm);
    }
    private static EncodedResult ThrowResult(CallSiteBinding binding, Exception error, ResourceStore location) {
        ResultValue2 value = binding.BindWithTarget(new ScriptValue[]{(ScriptValue)error.Message});
        return new EncodedResult(EncodingKind.Throw, (ScriptValue)value, location);
    }
    /// <summary>
    /// Prefers the node carried by the error as the location and falls back to the rule's node;
    /// without a rule it returns the dhsr() result.
    /// </summary>
    private static EncodedResult ThrowResult(StatementConverter rule, EvalException error) {
        if (rule != null) {
            ResourceStore location = rule.dnul;
            if (error.chmf() != null) {
                location = SyntaxHelpers.WrapNode(error.chmf());
            }
            return new EncodedResult(EncodingKind.Throw, error.chmg(), location);
        }
        return EncodedResult.dhsr();
    }
    /// <summary>
    /// Binds every identifier of each declaration before creating function objects, so a function
    /// declaration's name is first bound like any other identifier and then given its function.
    /// </summary>
    internal static void ProcessEntries(EvaluationContext2 context, Binding3 binding, List<xhg> declarations) {
        List<string> names;
        int i, j;
        xhg declaration;
        string name;
        ArrayNode arrayNode;
        lid functionNode;
        StructureNode structure;
        Marker marker = binding.dind.fvnv().aoin;
        names = new List<string>();
        for (i = 0; i < declarations.Count; i++) {
            declaration = declarations[i];
            // The name list is reused and cleared for each declaration, so identifiers never carry
            // over between declarations.
            names.Clear();
            SyntaxHelpers.CollectIdentifiers((Node3)declaration, names);
            for (j = 0; j < names.Count; j++) {
                name = names[j];
                arrayNode = (object)declaration as ArrayNode;
                // Only identifiers from const ArrayNode declarations use the first binding call
                // with true; all others use the second with false.
                if (arrayNode != null && arrayNode.frkr() == DeclarationKind.Const) {
                    binding.__n42274cc3917ac8a794ffbb18(name, true);
                } else {
                    binding.__n70473b200525a3c5f684f98e(name, false);
                }
            }
            functionNode = (object)declaration as lid;
            if (functionNode != null) {
                structure = new StructureNode(functionNode);
                string tag = structure.Tag;
                FunctionBase function = binding.dind.fvnw().ezoz().feyq().guhu(structure, binding, marker);
                binding.__n7f6a3f26fe1477b0d2407543(tag, function);
            }
        }
    }
    private sealed class RuleEntry {
        internal StatementConverter Rule;
        /// <summary>
        /// This default is always replaced in BuildEntries, which assigns both fields.
        /// </summary>
        internal EncodedResult Outcome = new EncodedResult();
        public RuleEntry() {
        }
    }
}
internal sealed class ArchiveStreamReader : abcl, IDisposable, ISplitter {
    private Stream stream;
    private ann reader;
    private string rootPath;
    private ull index;
    public ArchiveStreamReader(Stream stream, string rootPath) {
        this.stream = stream;
        reader = new ann(stream);
        // Trims spaces, backslashes and the separator from both ends and turns backslashes into
        // the separator, so the root matches entry paths normalized the same way in OpenEntry.
        this.rootPath = rootPath.Trim(new char[]{' ', '\\', qy.afyn}).Replace('\\', qy.afyn);
    }
    public gmr OpenEntry(string path, bool flag = false) {
        EnsureIndex();
        // A missing entry yields a result with a null stream rather than an exception.
        Stream entry = index.afyr(path.Trim(new char[]{' ', '\\', qy.afyn}).Replace('\\', qy.afyn), flag);
        if (entry == null) {
            return new gmr(null, path);
        }
        return new gmr(nlk.dpeh(entry, false), path);
    }
    public string[] Split(string path, string pattern = null) {
        EnsureIndex();
        return index.fkqx(path, pattern).ToArray();
    }
    private void EnsureIndex() {
        if (index != null) {
            return;
        }
        // Reads every entry header once; arguments are evaluated left to right, so akiw() is
        // called before and after akix() for each entry.
        index = new ull(rootPath);
        while (reader.akiv()) {
            index.__n13089f80205dc487ea101297(reader.akiw(), reader.akix(), reader.akiw());
        }
    }
    public void Dispose() {
        // Disposes only the underlying stream; the index stays in memory until the object is
        // released.
        stream.Dispose();
    }
}
