/*
 * Holds several independent pieces: commands for a stack-based interpreter that run against an
 * ExecutionContext, two HTML rules that scan a document and collect EncodingSource issues, a style
 * property handler that turns a token tree into function values, and a loader that turns an
 * XmlDocument into a ClipRegion. The commands read their inputs from the context and push or store
 * results there. The rules return one issue per offending element. The loader serializes the XML,
 * scans it for a root element, and hands that element to one of two lazily created parsers.
 * Defining DEBUG here keeps the Debug.Fail call in ReadContent compiled into this file.
 */
#define DEBUG
using System.Linq;

[System.Serializable]
internal sealed class ClipFillCommand : ItemProvider2
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220422)
        ;
    }
    /// <summary>
    /// Fills the current path with the alternate (even-odd) rule, then starts a new path so the
    /// filled outline is not carried into later drawing.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        context.GetCurrentScope().GetCurrentPath().SetFillMode(System.Drawing.Drawing2D.FillMode.Alternate);
        context.GetCurrentScope().FillPath(context);
        context.GetCurrentScope().CreatePath();
        return true;
    }
}
[System.Serializable]
internal sealed class PaintObjectCommand : ProviderRegistry
{
    /// <summary>
    /// The field initializer runs before the constructor body, so the check is always false at that
    /// point and InitializeAllowedTypes runs once for each instance built through the parameterless
    /// constructor.
    /// </summary>
    private bool initialized = false;
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220566)
        ;
    }
    public PaintObjectCommand()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public PaintObjectCommand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
    private void InitializeAllowedTypes()
    {
        // Declares ProtocolMessage as the only operand type for this command.
        allowedTypes = new System.Type[] { typeof(ProtocolMessage) };
    }
    public override bool Process(ExecutionContext context)
    {
        context.GetValueStackView().Clear();
        ProtocolMessage message = context.PopTyped();
        ((ObjectArrayList)context.GetValueStackView()).Append(message);
        return false;
    }
}
[System.Serializable]
internal sealed class GraphicsPathRecorder : ElementSet
{
    private bool initialized = false;
    private double[] matrixValues = new double[6];
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581233296)
        ;
    }
    public GraphicsPathRecorder()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public GraphicsPathRecorder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
    private void InitializeAllowedTypes()
    {
        allowedTypes = new System.Type[] { typeof(SerializableFlag) };
    }
    /// <summary>
    /// Converts the current path into one flat array of operands: an optional leading literal, the
    /// four bounds values and a literal, then each path element's coordinates followed by its
    /// operator literal. The array is pushed as a single value. If the scope transform cannot be
    /// inverted, it sends a TypeTokenTwo error and returns before reading the path.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        // The flag is read before any other step and only decides whether the leading literal is
        // added.
        bool enabled = context.PeekTmr().GetEnabled();
        if (context.GetCurrentScope().GetTransform().IsInvertible)
        {
            System.Drawing.Drawing2D.Matrix inverse = context.GetCurrentScope().GetTransform().Clone();
            inverse.Invert();
            inverse.Dispose();
        }
        else
        {
            ProtocolMessage.SendError(context, new TypeTokenTwo());
            return true;
        }
        // PathTypes and PathPoints are parallel GDI+ arrays with one type byte for each point: 0
        // starts a figure, 1 is a line, 3 is a Bezier point, and 129 is a line with the
        // CloseSubpath flag (0x80) set.
        System.Drawing.Drawing2D.GraphicsPath path = context.GetCurrentScope().GetCurrentPath().GetGraphicsPath();
        System.Collections.Generic.List<ProtocolMessage> operands = new System.Collections.Generic.List<ProtocolMessage>();
        if (enabled)
        {
            operands.Add(new StringLiteral(StringDecoder2.GetString(1581233357), true));
        }
        // Bounds are emitted in the order left, top, right, bottom. For example, a path spanning x
        // 2 to 10 and y 5 to 8 yields 2, 5, 10, 8.
        System.Drawing.RectangleF bounds = context.GetCurrentScope().GetCurrentPath().GetBounds();
        operands.Add(new NumericValue5(bounds.Left));
        operands.Add(new NumericValue5(bounds.Top));
        operands.Add(new NumericValue5(bounds.Right));
        operands.Add(new NumericValue5(bounds.Bottom));
        operands.Add(new StringLiteral(StringDecoder2.GetString(1581231491), true));
        // Each path type consumes a fixed number of points: 0, 1 and 129 take one, 3 takes three,
        // so j advances separately from i and indexes PathPoints.
        for (int i = 0, j = 0; i < path.PathTypes.Length; i++)
        {
            switch (path.PathTypes[i])
            {
                case 0:
                    operands.Add(new NumericValue5(path.PathPoints[j].X));
                    operands.Add(new NumericValue5(path.PathPoints[j].Y));
                    operands.Add(new StringLiteral(StringDecoder2.GetString(1580665457), true));
                    j++;
                    break;
                case 1:
                    operands.Add(new NumericValue5(path.PathPoints[j].X));
                    operands.Add(new NumericValue5(path.PathPoints[j].Y));
                    operands.Add(new StringLiteral(StringDecoder2.GetString(1580665348), true));
                    j++;
                    break;
                case 3:
                    operands.Add(new NumericValue5(path.PathPoints[j].X));
                    operands.Add(new NumericValue5(path.PathPoints[j].Y));
                    operands.Add(new NumericValue5(path.PathPoints[j + 1].X));
                    operands.Add(new NumericValue5(path.PathPoints[j + 1].Y));
                    operands.Add(new NumericValue5(path.PathPoints[j + 2].X));
                    operands.Add(new NumericValue5(path.PathPoints[j + 2].Y));
                    operands.Add(new StringLiteral(StringDecoder2.GetString(1580665371), true));
                    j += 3;
                    // A Bezier segment has three type entries, one for each of its points. The
                    // loop's own i++ plus these two skip past all three. For example, types
                    // [0,1,3,3,3] produce 3, 3 and then 7 operands, with j ending at 5.
                    i += 2;
                    break;
                // Type 129 is a line to its point that also closes the subpath, so j is advanced
                // here.
                case 129:
                    operands.Add(new NumericValue5(path.PathPoints[j].X));
                    operands.Add(new NumericValue5(path.PathPoints[j].Y));
                    operands.Add(new StringLiteral(StringDecoder2.GetString(1580665348), true));
                    operands.Add(new StringLiteral(StringDecoder2.GetString(1580665385), true));
                    j++;
                    break;
                default:
                    // Any other type byte sends the error and returns without pushing a partial
                    // array.
                    ProtocolMessage.SendError(context, new LabelProvider12());
                    return true;
            }
        }
        ProtocolMessage[] items = operands.ToArray();
        // Every coordinate is wrapped as a NumericValue5 and every operator as a StringLiteral, so
        // the array holds only ProtocolMessage items.
        ArrayNode array = new ArrayNode(items, context.GetAllocator());
        array.Disable();
        context.Push(array);
        return true;
    }
}
[System.Serializable]
internal sealed class MetricsColumnWriter : ByteReaderBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220611)
        ;
    }
    /// <summary>
    /// Fills every column of the current segment table from the context. It walks from the last
    /// slot down to slot 0, so the first values read land at the end. For example, with count 3,
    /// iteration i=0 writes slot 2 and i=2 writes slot 0.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        SegmentTable table = Data.SegmentTables[CurrentTableIndex];
        // The number of entries filled comes from the length of StartIndex. The other arrays are
        // indexed with the same positions and must be at least that long.
        int count = table.StartIndex.Length;
        for (int i = 0; i < count; i++)
        {
            int value = context.PeekSsp().GetValue();
            table.Values[count - 1 - i] = value;
            TextSegment2 segment = context.PeekAbei();
            int end = ReadLength(segment);
            table.EndIndex[count - 1 - i] = end;
            segment = context.PeekAbei();
            // Size is taken from the second segment before ReadLength is called on it. The first
            // segment supplies only the end value.
            int size = segment.Size();
            int start = ReadLength(segment);
            table.StartIndex[count - 1 - i] = start;
            table.Counts[count - 1 - i] = size;
            // Kinds stores the span between the two lengths. For example, start 4 and end 10 give
            // 6.
            table.Kinds[count - 1 - i] = end - start;
        }
        return true;
    }
}
internal struct Coordinate3
{
    public readonly int X;
    public readonly int Y;
    public readonly int UserBookmarkIndex;
    /// <summary>
    /// The constructor stores start in X and end in Y.
    /// </summary>
    public Coordinate3(int start, int end, int userBookmarkIndex)
    {
        this.UserBookmarkIndex = userBookmarkIndex;
        this.X = start;
        this.Y = end;
    }
}
internal sealed class LinkValidationRule : ProviderBase3, IRule
{
    public LinkValidationRule() : base(StringDecoder2.GetString(1580488821), StringDecoder2.GetString(1580486780))
    {
        SetTitle(StringDecoder2.GetString(1580488719));
        SetTags(new[] { StringDecoder2.GetString(1580669134) });
    }
    /// <summary>
    /// Selects elements by a selector and keeps those carrying a given attribute. An element is
    /// flagged when that attribute is present but empty while a second attribute is non-empty. Each
    /// flagged element yields one issue wrapping it, and the list comes back empty rather than null
    /// when nothing matches.
    /// </summary>
    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        var issues = new System.Collections.Generic.List<EncodingSource>();
        var forms = document.QuerySelectorAll(StringDecoder2.GetString(1580488955))
            .Select(e => e as DomElement)
            .Where(e => e.HasAttribute(StringDecoder2.GetString(1580653315))
        );
        foreach (var form in forms)
        {
            if ((form.GetAttribute(StringDecoder2.GetString(1580653315))).Length == 0
                && !string.IsNullOrEmpty(form.GetAttribute(StringDecoder2.GetString(1580717654))))
            {
                issues.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(form)));
            }
        }
        return issues;
    }
}
internal sealed class AnchorValidationRule : ProviderBase3, IDescriptorProvider
{
    public AnchorValidationRule() : base(StringDecoder2.GetString(1580490291), StringDecoder2.GetString(1580490437))
    {
        SetTitle(StringDecoder2.GetString(1580490477));
    }
    /// <summary>
    /// Examines each anchor that has exactly one child element. If that child matches the selector,
    /// it must pass one of two attribute tests and also have both of two further attributes empty
    /// or absent. Only then is one issue added, wrapping the anchor rather than the child.
    /// </summary>
    internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
    {
        var issues = new System.Collections.Generic.List<EncodingSource>();
        var forms = document.Anchors
            .Select(e => e as DomElement);
        foreach (var form in forms)
        {
            if (form.ChildElementCount == 1)
            {
                var text = form.QuerySelector2(StringDecoder2.GetString(1580489087));
                if (text != null)
                {
                    if (string.IsNullOrEmpty(text.GetAttribute(StringDecoder2.GetString(1580653315)))
                        || text.GetAttribute(StringDecoder2.GetString(1580670957)) == StringDecoder2.GetString(1580488967))
                    {
                        if (string.IsNullOrEmpty(text.GetAttribute(StringDecoder2.GetString(1580490266)))
                            && string.IsNullOrEmpty(text.GetAttribute(StringDecoder2.GetString(1580490277))))
                        {
                            issues.Add(new EncodingSource(this, GetDescription(), new ContentWrapper2(form)));
                        }
                    }
                }
            }
        }
        return issues;
    }
}
internal struct NullVisitor4 : IServiceModule
{
    static NullVisitor4() { }
    /// <summary>
    /// Only calls GetDefaultService and drops its result, so any effect comes from that call.
    /// ApplyOptions does nothing.
    /// </summary>
    public void ConfigureServices(ServiceCollection services)
    {
        ServiceCollection defaultService = TypeExtensions2.GetDefaultService(services);
    }
    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
internal abstract class BindableElement : ResolverBase2
{
    /// <summary>
    /// Null until the first OnResolverChanged, so GetBinding and Bind must not be called before
    /// then.
    /// </summary>
    private DescriptorBase binding;
    public abstract string GetBindingKey();
    internal override void OnResolverChanged()
    {
        // The binding is looked up by GetBindingKey on the new resolver before Initialize runs.
        // Anything Initialize does through GetBinding or Bind therefore sees the new resolver's
        // descriptor.
        binding = (DescriptorBase)GetResolver()[GetBindingKey()];
        Initialize();
    }
    internal ScriptValue GetBinding()
    {
        return binding.GetValueNode();
    }
    protected void Bind(string name)
    {
        // Registers a non-enumerable ScriptFunction under the given name. Calls to it are routed
        // through a TokenCallback to Invoke with that same name, so one override can handle every
        // bound name.
        GetBinding().AddWithFlags(name, new ScriptFunction(GetResolver(), name, GetBinding(), new TokenCallback(Invoke), this), Descriptor.DontEnum);
    }
    protected virtual Operand Invoke(string name, Operand target, Operand[] arguments)
    {
        // Unless a subclass overrides it, every bound function returns the empty value.
        return GetEmptyValue();
    }
}
internal sealed class ExpressionEmitter : PropertyHandlerBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580706934)
        ;
    }
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Transform
        ;
    }
    public override bool IsInherited()
    {
        return false
        ;
    }
    /// <summary>
    /// Only a token of kind 41, a function, produces a computed list. Any other kind falls back to
    /// the initial value, a list holding only None.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement token, StyleEngine engine)
    {
        if (token.GetInt16() == 41)
        {
            CssValueList r = new CssValueList();
            AppendValues(token, r, null, null);
            return r;
        }
        return GetInitialValue();
    }
    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[] { ValueCatalog.Palette.None });
    }
    /// <summary>
    /// Walks a token chain recursively. Floor moves to the next sibling and Invert descends into a
    /// function's contents. Each numeric kind becomes a length with a fixed unit code, kind 0 adds
    /// nothing, and an unknown kind throws. When the chain ends, FlushFunction turns the collected
    /// arguments into one FunctionValue. For example, function f with children of kinds 28 and 14
    /// yields f(length unit 11, length unit 1).
    /// </summary>
    private void AppendValues(IMeasurement token, CssValueList list, IMeasurement function, System.Collections.Generic.List<CssValue3> arguments)
    {
        if (token == null)
        {
            FlushFunction(list, function, arguments);
            return;
        }
        CssValue3 e = null;
        switch (token.GetInt16())
        {
            case 28:
                e = new CssLength3(token.GetSingle(), 11);
                break;
            case 23:
                e = new CssLength3(token.GetSingle(), 2);
                break;
            case 15:
                e = new CssLength3(token.GetSingle(), 3);
                break;
            case 16:
                e = new CssLength3(token.GetSingle(), 4);
                break;
            case 17:
                e = new CssLength3(token.GetSingle(), 5);
                break;
            case 19:
                e = new CssLength3(token.GetSingle(), 6);
                break;
            case 20:
                e = new CssLength3(token.GetSingle(), 7);
                break;
            case 18:
                e = new CssLength3(token.GetSingle(), 8);
                break;
            case 21:
                e = new CssLength3(token.GetSingle(), 9);
                break;
            case 22:
                e = new CssLength3(token.GetSingle(), 10);
                break;
            case 14:
                e = new CssLength3(token.GetSingle(), 1);
                break;
            case 13:
                // Kind 13 is the only case read as an integer and built as CssLength rather than
                // CssLength3.
                e = new CssLength(token.GetInt32(), 1);
                break;
            case 0:
                break;
            // A function collects its own arguments from the inverted token, so later siblings
            // keep collecting into the enclosing function's arguments.
            case 41:
                AppendValues(token.Invert(), list, token, new System.Collections.Generic.List<CssValue3>());
                break;
            case 48:
                e = new CssLength3(token.GetSingle(), 19);
                break;
            case 49:
                e = new CssLength3(token.GetSingle(), 20);
                break;
            default:
                throw CharUtils.InvalidValue(token.GetInt16());
        }
        if (e != null)
        {
            if (arguments == null)
                arguments = new System.Collections.Generic.List<CssValue3>();
            arguments.Add(e);
        }
        // Recursion depth grows by one for each sibling, so a long token chain uses a
        // proportionally deep call stack.
        AppendValues(token.Floor(), list, function, arguments);
    }
    private void FlushFunction(CssValueList list, IMeasurement function, System.Collections.Generic.List<CssValue3> arguments)
    {
        // Values collected outside any function reach this point with a null function and are not
        // added to the list.
        if (function == null)
            return;
        // A function with no arguments, such as one whose children are all kind 0, adds nothing to
        // the list.
        if (arguments == null || arguments.Count == 0)
            return;
        FunctionValue d = new FunctionValue(function.GetTitle(), arguments.ToArray());
        if (list == null)
            list = new CssValueList();
        list.AddItem(d);
        // Clearing lets the caller's list object be reused without carrying arguments into the
        // next flush.
        arguments.Clear();
    }
}
internal sealed class ConfigurationHolder
{
    private ResultDescriptor settings;
    /// <summary>
    /// Every accessor below reads or writes through the current settings object. After SetSettings,
    /// they act on the replacement.
    /// </summary>
    public ConfigurationHolder()
    {
        SetSettings(new ResultDescriptor());
    }
    public ConfigurationHolder(ResultKind type, string name, string sourceLocation)
    {
        SetSettings(new ResultDescriptor(type, name, sourceLocation));
    }
    public ResultKind GetMode()
    {
        // The mode is stored as the settings' target.
        return GetSettings().GetTarget();
    }
    public void SetMode(ResultKind mode)
    {
        GetSettings().SetTarget(mode);
    }
    public string GetName()
    {
        return GetSettings().GetName();
    }
    public void SetName(string name)
    {
        GetSettings().SetName(name);
    }
    public string GetDescription()
    {
        return GetSettings().GetDescription();
    }
    public void SetDescription(string description)
    {
        GetSettings().SetDescription(description);
    }
    public ResultDescriptor GetSettings()
    {
        return settings;
    }
    public void SetSettings(ResultDescriptor value)
    {
        settings = value;
    }
    public ItemStore2 CreateWrapper()
    {
        // The wrapper is built over the settings object current at the time of the call.
        return new ItemStore2(new ApiClient3(GetSettings()));
    }
}
internal sealed class DocumentLoader8
{
    private IFontCatalog options;
    private TokenParser tokenParser;
    private DocumentParser documentParser;
    private AttributeReader reader;
    private DataSource source;
    public DocumentLoader8(DataSource source, IFontCatalog options)
    {
        SetSource(source);
        SetOptions(options);
    }
    /// <summary>
    /// Writes the XmlDocument to a memory stream and reads it back through an AttributeReader. It
    /// processes the first recognized root element and returns it with its measured bounds. It
    /// returns null if no root element is found, and the stream is disposed on every path.
    /// </summary>
    [PublicApi]
    public ClipRegion ParseDocument(System.Xml.XmlDocument document)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        try
        {
            XmlHelper.SaveXmlDocument(document, stream);
            // Saving leaves the stream position at its end, so without this rewind the reader
            // would find no elements.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            reader = new AttributeReader(stream);
            Component3 root = ReadRootElement();
            if (root == null)
            {
                return null;
            }
            ProcessingContext context = new ProcessingContext(GetSource(), GetOptions());
            StyledElement3 element = (StyledElement3)root.Process(context);
            System.Drawing.RectangleF bounds = CalculateBounds(element);
            return new ClipRegion(element, bounds);
        }
        finally
        {
            stream.Dispose();
        }
    }
    private static System.Drawing.RectangleF CalculateBounds(StyledElement3 element)
    {
        BoundsCalculator2 calculator = new BoundsCalculator2();
        System.Drawing.RectangleF bounds = calculator.MeasureBounds(element);
        return bounds;
    }
    /// <summary>
    /// Advances through elements with the first name. It returns the content of the first one whose
    /// local name matches and skips the rest. It returns null when the input runs out.
    /// </summary>
    private Component3 ReadRootElement()
    {
        while (reader.ReadToFollowing(StringDecoder2.GetString(1580273931)))
        {
            if (reader.GetLocalName() == StringDecoder2.GetString(1580274992))
            {
                Component3 root = ReadContent();
                return root;
            }
            else
            {
                reader.Skip();
                continue;
            }
        }
        return null;
    }
    private Component3 ReadContent()
    {
        // Each attribute of the root is checked. An unexpected local name triggers Debug.Fail,
        // which is compiled here because DEBUG is defined at the top of the file.
        while (reader.MoveToNextAttribute())
        {
            if (reader.GetLocalName() != StringDecoder2.GetString(1580436818))
            {
                System.Diagnostics.Debug.Fail(reader.GetLocalName());
            }
        }
        // The first element whose name matches one of the two parser names decides the result. All
        // other elements, including the two explicitly listed names, are skipped. The method
        // returns null if no parser name appears.
        while (reader.ReadToFollowing(StringDecoder2.GetString(1580274992)))
        {
            string name = reader.GetLocalName();
            if (name == StringDecoder2.GetString(1580862566))
            {
                return GetSettings().ParseFirstElement(reader);
            }
            else if (name == StringDecoder2.GetString(1580275138))
            {
                return GetContext().Parse(reader);
            }
            else if (name == StringDecoder2.GetString(1580863737) || name == StringDecoder2.GetString(1580863629))
            {
                reader.Skip();
            }
            else
            {
                reader.Skip();
            }
        }
        return null;
    }
    public DataSource GetSource()
    {
        return source;
    }
    public void SetSource(DataSource value)
    {
        source = value;
    }
    public IFontCatalog GetOptions()
    {
        return options;
    }
    public void SetOptions(IFontCatalog value)
    {
        options = value;
    }
    internal TokenParser GetSettings()
    {
        // Created on first use. SetSettings can replace it beforehand, and GetContext below
        // follows the same pattern.
        if (tokenParser == null)
            tokenParser = new TokenParser();
        return tokenParser;
    }
    internal void SetSettings(TokenParser value)
    {
        tokenParser = value;
    }
    internal DocumentParser GetContext()
    {
        if (documentParser == null)
            documentParser = new DocumentParser();
        return documentParser;
    }
    internal void SetContext(DocumentParser value)
    {
        documentParser = value;
    }
}
internal sealed class FlaggedRecord : Pair6
{
    private bool flag;
    /// <summary>
    /// The base always receives 0 and 1 whatever the argument. The flag is true only for exactly 1,
    /// so 0, 2 and -1 all give false.
    /// </summary>
    public FlaggedRecord(int value) : base(0, 1)
    {
        flag = value == 1;
    }
    public bool IsFlagSet()
    {
        return flag;
    }
}
internal sealed class OrderComparer2 : ArgumentDispatcher
{
    public static OrderComparer2 Instance;
    /// <summary>
    /// Orders boxes by Top descending, then by Left ascending. For example, Top 10 versus Top 5
    /// returns -1, so the higher Top comes first. With equal tops, Left 3 versus Left 7 returns -1.
    /// When an object argument equals StringOps.Undefined, the matching double argument is used in
    /// its place.
    /// </summary>
    public override double CallTwoDouble(double firstValue, object first, double secondValue, object second)
    {
        WordBox s = second == StringOps.Undefined ? (WordBox)(object)secondValue : (WordBox)second;
        WordBox j = first == StringOps.Undefined ? (WordBox)(object)firstValue : (WordBox)first;
        if (j.Top > s.Top)
            return -1;
        if (j.Top < s.Top)
            return 1;
        if (j.Top == s.Top)
        {
            if (j.Left < s.Left)
                return -1;
            if (j.Left > s.Left)
                return 1;
        }
        // Equal positions return 0, and so do NaN tops, because every comparison above is false
        // for NaN.
        return 0;
    }
}
