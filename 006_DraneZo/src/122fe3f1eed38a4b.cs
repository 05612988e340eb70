/*
 * Builds the global scope of a scripting runtime and adds a few small helpers that sit around it.
 * RenderContext2's constructor creates each component, keeps it in a private field and also stores
 * it under a string key in its own indexer. It then binds every descriptor entry back to the
 * context. Components added later through RemoveChild are indexed by their component type so that
 * ResolveService can find them. ValueResolver picks a result string from an input value.
 * DigitCommand and BitmapCommand parse short command strings and replay them on a graphics device,
 * and ServiceRegistrar3 registers transient factories for a set of service interfaces.
 */
using System;

[System.Serializable]
internal sealed class RenderContext2 : ScriptValue, IRenderContext3 {

    /// <summary>
    /// Each component field is filled once by the constructor through its setter and mirrored under
    /// a key in the indexer; changing a field later through a setter does not update the indexer
    /// entry.
    /// </summary>
    private GlobalFunctions globals;
    private ObjectNode namespaces;
    private ScriptHostObject session;
    private DynamicArrayHost canvas;
    private SessionBinder styleSheet;
    private DateFunction layoutEngine;
    private ScriptObject firstChild;
    private ScriptObject lastChild;
    private ScriptObject parentNode;
    private ScriptObject previousSibling;
    private ScriptObject nextSibling;
    private ScriptObject childNodes;
    private ScriptObject documentElement;
    private MathScope formatter;
    private NumberPrototype textContent;
    private CacheOperations theme;
    private StringLibrary domImplementation;
    /// <summary>
    /// Maps a component type to the component registered for it; filled only by RemoveChild and
    /// read by ResolveService.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<System.Type, RegistryComponent> services = new System.Collections.Generic.Dictionary<System.Type, RegistryComponent>();

    public RenderContext2(CallContext a, ElementFilter flags) : base((ScriptValue) NullSource.Instance) {

        // Options and host are stored first, before any component is built, in case a component's
        // constructor reads them back from this context.
        SetOptions(flags);
        SetHost(a);

        this[StringDecoder2.GetString(1580709356)] = (Operand) NullSource.Instance;

        // This fresh value is shared as the parent of both the default group and the ObjectNode,
        // so the two start from the same base.
        ScriptValue previous = new ScriptValue((ScriptValue) NullSource.Instance);

        // The default group is built with a null host, unlike the host-bound GlobalFunctions
        // entries added at the end of the constructor.
        PropertySpec defaultGroup = new GlobalFunctions(this, null, StringDecoder2.GetString(1580461430), previous);

        SetSession(new ScriptHostObject(this, defaultGroup));

        this[StringDecoder2.GetString(1580461394)] = GetSession();

        SetRouter(new ObjectNode(this, defaultGroup, previous));

        this[StringDecoder2.GetString(1580727742)] = GetNamespaces();

        // The namespace node is bound explicitly here, right after it is stored and before the
        // remaining components exist.
        GetNamespaces().Bind(this);

        SetValidator(new DynamicArrayHost(this));

        this[StringDecoder2.GetString(1580927358)] = GetCanvas();

        SetRenderer(new SessionBinder(this));

        this[StringDecoder2.GetString(1580888184)] = GetStyleSheet();

        SetDispatcher(new DateFunction(this));

        this[StringDecoder2.GetString(1580676530)] = GetLayoutEngine();

        SetFirstBinder(new ScriptObject(this, StringDecoder2.GetString(1580487510)));

        this[StringDecoder2.GetString(1580487510)] = GetFirstChild();

        SetSecondBinder(new ScriptObject(this, StringDecoder2.GetString(1580360738)));

        this[StringDecoder2.GetString(1580360738)] = GetLastChild();

        SetThirdBinder(new ScriptObject(this, StringDecoder2.GetString(1580271883)));

        this[StringDecoder2.GetString(1580271883)] = GetParentNode();

        SetFourthBinder(new ScriptObject(this, StringDecoder2.GetString(1580271898)));

        this[StringDecoder2.GetString(1580271898)] = GetPreviousSibling();

        SetFifthBinder(new ScriptObject(this, StringDecoder2.GetString(1580360112)));

        this[StringDecoder2.GetString(1580360112)] = GetNextSibling();

        SetSixthBinder(new ScriptObject(this, StringDecoder2.GetString(1580423871)));

        this[StringDecoder2.GetString(1580423871)] = GetChildNodes();

        SetSeventhBinder(new ScriptObject(this, StringDecoder2.GetString(1580890668)));

        this[StringDecoder2.GetString(1580890668)] = GetDocumentElement();

        SetLayout(new NumberPrototype(this));

        this[StringDecoder2.GetString(1580387614)] = GetTextContent();

        SetTheme(new CacheOperations(this));

        this[StringDecoder2.GetString(1580890685)] = GetTheme();

        SetLocalizer(new StringLibrary(this));

        this[StringDecoder2.GetString(1581139911)] = GetDomImplementation();

        SetFormatter(new MathScope(this));

        this[StringDecoder2.GetString(1580890672)] = GetFormatter();

        // This runs only after every component above has been stored, so each DescriptorBase found
        // in the indexer is bound to a fully populated context.
        foreach (Operand instance in GetValues())

            if (instance is DescriptorBase descriptor)
                descriptor.Bind(this);

        // Copies an entry out of the textContent component into the context itself. This needs
        // that component, registered earlier, to be in place; GetRange later reads the same key.
        this[StringDecoder2.GetString(1580384108)] = GetTextContent()[StringDecoder2.GetString(1580384108)];

        this[StringDecoder2.GetString(1581152204)] = GetTextContent()[StringDecoder2.GetString(1580890332)];

        this[StringDecoder2.GetString(1580452586)] = (Operand) EmptyValue.Instance;

        // Stores the context under the primary key, so a lookup through that key resolves to this
        // scope itself.
        this[ChainedScope.PrimaryKey] = this;

        // Each of these nine entries is a GlobalFunctions bound to the host, using its own key as
        // its name and the session's value node as its parent.
        this[StringDecoder2.GetString(1580890557)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890557), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890821)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890821), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890842)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890842), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890853)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890853), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890873)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890873), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890766)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890766), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890782)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890782), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890798)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890798), GetSession().GetValueNode());

        this[StringDecoder2.GetString(1580890801)] = new GlobalFunctions(this, a, StringDecoder2.GetString(1580890801), GetSession().GetValueNode());

    }
    private CallInfo documentType;
    private ElementFilter options;

    public CallInfo GetDocumentType() => documentType;

    public void SetHost(CallInfo a) { documentType = a; }

    public ElementFilter GetOptions() => options;

    public void SetOptions(ElementFilter a) { options = a; }

    public override string GetLabel() => StringDecoder2.GetString(1580877144);

    /// <summary>
    /// Flag test, true only when every bit of a is set in the options: options 0b0110 with a =
    /// 0b0100 gives true; with a = 0b0101 gives false. If a is 0, the result is always true.
    /// </summary>
    public bool Matches(ElementFilter a) => (GetOptions() & a) == a;

    public ObjectNode GetNamespaces() => namespaces;

    public void SetRouter(ObjectNode a) { namespaces = a; }

    public ScriptHostObject GetSession() => session;

    public void SetSession(ScriptHostObject a) { session = a; }

    public DynamicArrayHost GetCanvas() => canvas;

    public void SetValidator(DynamicArrayHost a) { canvas = a; }

    public SessionBinder GetStyleSheet() => styleSheet;

    public void SetRenderer(SessionBinder a) { styleSheet = a; }

    public DateFunction GetLayoutEngine() => layoutEngine;

    public void SetDispatcher(DateFunction a) { layoutEngine = a; }

    public ScriptObject GetFirstChild() => firstChild;

    public void SetFirstBinder(ScriptObject a) { firstChild = a; }

    public ScriptObject GetLastChild() => lastChild;

    public void SetSecondBinder(ScriptObject a) { lastChild = a; }

    public ScriptObject GetParentNode() => parentNode;

    public void SetThirdBinder(ScriptObject a) { parentNode = a; }

    public ScriptObject GetPreviousSibling() => previousSibling;

    public void SetFourthBinder(ScriptObject a) { previousSibling = a; }

    public ScriptObject GetNextSibling() => nextSibling;

    public void SetFifthBinder(ScriptObject a) { nextSibling = a; }

    public ScriptObject GetChildNodes() => childNodes;

    public void SetSixthBinder(ScriptObject a) { childNodes = a; }

    public ScriptObject GetDocumentElement() => documentElement;

    public void SetSeventhBinder(ScriptObject a) { documentElement = a; }

    public MathScope GetFormatter() => formatter;

    public void SetFormatter(MathScope a) { formatter = a; }

    public NumberPrototype GetTextContent() => textContent;

    public void SetLayout(NumberPrototype a) { textContent = a; }

    public CacheOperations GetTheme() => theme;

    public void SetTheme(CacheOperations a) { theme = a; }

    public StringLibrary GetDomImplementation() => domImplementation;

    public void SetLocalizer(StringLibrary a) { domImplementation = a; }

    /// <summary>
    /// Reads the entry that the constructor copied from the textContent component.
    /// </summary>
    public Operand GetRange() => this[StringDecoder2.GetString(1580384108)];

    /// <summary>
    /// A RegistryComponent is indexed by its component type before initialization; Dictionary.Add
    /// throws ArgumentException if that type is already registered. Every argument is initialized
    /// against this context, whether indexed or not.
    /// </summary>
    public void RemoveChild(ResolverBase2 a) {

        if (a as RegistryComponent is RegistryComponent data)
            services.Add(data.ComponentType(), data);

        a.Initialize(this);
    }

    /// <summary>
    /// Returns the component registered for exactly this type. If none is found, it throws
    /// ArgumentException with a message built from the type's name.
    /// </summary>
    public RegistryComponent ResolveService(Type a) => services.ContainsKey(a)
            ? services[a]
            : throw new ArgumentException(string.Format(StringDecoder2.GetString(1580877167), a.Name));
}

internal sealed class ValueResolver : ModelBase {

    private string supportedValues = StringDecoder2.GetString(1580694192);

    public ValueResolver(string a, ReportElement b) {
        value = a;
        target = b;
        key = StringDecoder2.GetString(1580722351);
        isActive = false;
    }

    /// <summary>
    /// The checks run in order and each one overwrites result, so the last match wins. A numeric
    /// value is therefore parsed as a length even if an earlier check also matched it; with no
    /// match, result stays at the default key.
    /// </summary>
    public override void Resolve() {

        result = key;

        // The value is formatted into a pattern and then searched for in the list of supported
        // values, so a plain substring of that list alone is not enough to match.
        if (UtilityHelpers.Contains(supportedValues, string.Format(StringDecoder2.GetString(1580691177), value), true))
            result = value;

        if (value.Equals(StringDecoder2.GetString(1580722336)))
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580691539));

        if (MarkupLoader.IsNumeric(value))
            result = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580691539), value));
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a) { }
}
internal static class ErrorHelper {
    /// <summary>
    /// Never returns: it always throws a ScriptException whose text is the error's message
    /// formatted with the given arguments.
    /// </summary>
    public static void ThrowError(ErrorInfo5 a, params object[] b) {
        throw new ScriptException(string.Format(a.GetMessage(), b));
    }
}
internal sealed class BufferedResponse : Aspose.Foundation.UriResolver.RequestResponses.Response {
    readonly System.Text.Encoding encoding;
    readonly byte[] data;
    readonly string contentType;
    /// <summary>
    /// Keeps the given array, encoding and content type as they are; the array is stored by
    /// reference, so later changes by the caller show through Data.
    /// </summary>
    internal BufferedResponse(byte[] data, System.Text.Encoding encoding, string contentType) {
        this.data = data;
        this.encoding = encoding;
        this.contentType = contentType;
    }
    public override byte[] Data => data;
    public override string ContentType => contentType;
    public override System.Text.Encoding ContentEncoding => encoding;
}
internal sealed class DigitCommand : NumberFormatterBase {
    internal int digit;

    public override string GetKey() => StringDecoder2.GetString(1581197157);

    public int GetDigit() => digit;
    public void SetDigit(int a) { this.digit = a; }

    /// <summary>
    /// Only the character at index 2 is read as the digit, for example "xx1" gives digit 1. Input
    /// of length 2 or less leaves the command disabled with digit 0, and a non-digit character
    /// makes int.Parse throw FormatException. The return value is always 0.
    /// </summary>
    public override int Parse(string a) {

        if (a.Length > 2) {

            digit = int.Parse(a[2].ToString());

            IsEnabled = true;
        }

        return 0;
    }

    /// <summary>
    /// Digits 0, 1 and 2 select one of three device modes; any other digit leaves the device
    /// unchanged.
    /// </summary>
    public override void Accept(IGraphicsContext3 a) {

        if (digit == 0)
            a.GetDevice().SelectFirstMode();
        else if (digit == 1)
            a.GetDevice().SelectSecondMode();
        else if (digit == 2)
            a.GetDevice().SelectThirdMode();
    }

    /// <summary>
    /// When enabled, the key, the digit and a suffix are joined; when disabled, a fixed string is
    /// returned.
    /// </summary>
    public override string ToString() => this.IsEnabled ? StringDecoder2.GetString(1581197157) + digit.ToString() + StringDecoder2.GetString(1580697006) : StringDecoder2.GetString(1581197180);
}
internal sealed class BitmapCommand : NumberFormatterBase {
    /// <summary>
    /// pixelCount counts how many pixels were actually read, which can be fewer than the array
    /// length.
    /// </summary>
    internal byte[] pixels;
    internal int pixelCount;
    private int mode = 1;
    /// <summary>
    /// A width or height of -1 means no size was given; ToString leaves out a negative size.
    /// </summary>
    internal int width = -1;
    internal int height = -1;

    public BitmapCommand() { }

    public override string GetKey() => StringDecoder2.GetString(1581197059);

    public int GetMode() => mode;
    public void SetMode(int a) { mode = a; }

    public int GetWidth() => width;
    public void SetWidth(int a) { width = a; }

    public int GetHeight() => height;

    public void SetHeight(int a) { height = a; }

    public byte[] GetPixels() => pixels;

    /// <summary>
    /// Sets pixelCount to the full array length, so a bitmap set this way always counts as complete
    /// in Accept.
    /// </summary>
    public void SetPixels(byte[] data) { this.pixels = data; this.pixelCount = data.Length; }

    public override int Parse(string a) {

        if (a.Length > 2) {
            // Tokens start after the first two characters. The first token is the mode, and when
            // more tokens follow they are the width, the height and then the pixels.
            Tokenizer tokenizer = new Tokenizer(a.Substring(2), StringDecoder2.GetString(1581196675));
            mode = int.Parse(tokenizer.NextToken());

            if (tokenizer.HasNext()) {
                width = int.Parse(tokenizer.NextToken());
                height = int.Parse(tokenizer.NextToken());

                // Rejects negative sizes and any area that would not fit in an int before the
                // array is allocated; the product is taken in long so the test itself cannot
                // overflow.
                if (width < 0 || height < 0 || (long) width * height > int.MaxValue)
                    throw new FormatException();

                pixels = new byte[width * height];

                var k = 0;

                // Reads at most width*height pixels and turns each into 0 or 1, so negative or
                // zero values become 0. For example, a 2x2 bitmap with tokens 1,5,0 gives pixels
                // 1,1,0,0 and pixelCount 3.
                while (tokenizer.HasNext() && k < pixels.Length) {
                    var value = int.Parse(tokenizer.NextToken());
                    value = value > 0 ? 1 : 0;
                    pixels[k] = (byte) value;

                    k++;
                }

                pixelCount = k;
            }

            IsEnabled = true;
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 a) {
        // With only a mode parsed, width and height stay -1, so the product is 1 and pixelCount 0
        // takes this branch. A bitmap with fewer pixels than its area prints a message and draws
        // with mode 1 and no size.
        if (pixelCount < width * height) {
            System.Console.Out.WriteLine(StringDecoder2.GetString(1581197082));

            a.GetDevice().DrawBitmap(1, -1, -1, pixels);
        }
        else
            a.GetDevice().DrawBitmap(mode, width, height, pixels);
    }

    /// <summary>
    /// Output starts with the key and always ends with ';'. When enabled, the mode, any known sizes
    /// and every array entry are written, including trailing zeros that were never read.
    /// </summary>
    public override string ToString() {

        var b = new System.Text.StringBuilder(StringDecoder2.GetString(1581197059));

        if (IsEnabled) {

            b.Append(mode);

            if (width > -1) {
                b.Append(',');
                b.Append(width);
            }

            if (height > -1) {
                b.Append(',');
                b.Append(height);
            }

            if (pixels != null)

                foreach (byte pixel in pixels) {
                    b.Append(',');
                    b.Append(pixel);
                }
        }

        b.Append(';');

        return b.ToString();
    }
}
internal partial struct ServiceRegistrar3 : IServiceModule {
    /// <summary>
    /// Each ??= creates the factory delegate on first use and keeps it in a static field, so later
    /// calls register the same delegate instance again.
    /// </summary>
    public void ConfigureServices(ServiceCollection services) {

        ServiceCollectionExtensions.AddTransient<IElementCreator>(
            services,
            ServiceFactories.SbaFactory ??= ServiceFactories.Instance.CreateSba);

        ServiceCollectionExtensions.AddTransient<IRenderContext>(
            services,
            ServiceFactories.BinFactory ??= ServiceFactories.Instance.CreateBin);

        ServiceCollectionExtensions.AddTransient<ServiceRegistry2>(
            services,
            ServiceFactories.WhwFactory ??= ServiceFactories.Instance.CreateWhw);

        ServiceCollectionExtensions.AddTransient<NodeTable>(
            services,
            ServiceFactories.QjyFactory ??= ServiceFactories.Instance.CreateQjy);

        ServiceCollectionExtensions.AddTransient<SelectorMatcher>(
            services,
            ServiceFactories.DieFactory ??= ServiceFactories.Instance.CreateDie);

        ServiceCollectionExtensions.AddTransient<IRecordReader2>(
            services,
            ServiceFactories.RwqFactory ??= ServiceFactories.Instance.CreateRwq);

        ServiceCollectionExtensions.AddTransient<IElementSource>(
            services,
            ServiceFactories.YvtFactory ??= ServiceFactories.Instance.CreateYvt);

        ServiceCollectionExtensions.AddTransient<ILogSink3>(
            services,
            ServiceFactories.YceFactory ??= ServiceFactories.Instance.CreateYce);

        ServiceCollectionExtensions.AddTransient<IElementFactory2>(
            services,
            ServiceFactories.GjcFactory ??= ServiceFactories.Instance.CreateGjc);

        ServiceCollectionExtensions.AddTransient<IConverterFactory>(
            services,
            ServiceFactories.BbdFactory ??= ServiceFactories.Instance.CreateBbd);

        // One ServiceFactory2 object is passed for both of the last two service types.
        var defaultProvider = new ServiceFactory2();

        ServiceCollectionExtensions.AddTransient<IPathBuilder3>(
            services,
            defaultProvider);

        ServiceCollectionExtensions.AddTransient<IRecordProvider>(
            services,
            defaultProvider);
    }

    [System.Serializable]
    private sealed partial class ServiceFactories {
        /// <summary>
        /// These static fields cache the delegates that ConfigureServices builds from Instance.
        /// </summary>
        public static System.Func<System.IServiceProvider, IElementCreator> SbaFactory;
        public static System.Func<System.IServiceProvider, IRenderContext> BinFactory;
        public static System.Func<System.IServiceProvider, ServiceRegistry2> WhwFactory;
        public static System.Func<System.IServiceProvider, NodeTable> QjyFactory;
        public static System.Func<System.IServiceProvider, SelectorMatcher> DieFactory;
        public static System.Func<System.IServiceProvider, IRecordReader2> RwqFactory;
        public static System.Func<System.IServiceProvider, IElementSource> YvtFactory;
        public static System.Func<System.IServiceProvider, ILogSink3> YceFactory;
        public static System.Func<System.IServiceProvider, IElementFactory2> GjcFactory;
        public static System.Func<System.IServiceProvider, IConverterFactory> BbdFactory;
        public static System.Func<IEntryAcceptor> LslFactory;
        public static readonly ServiceFactories Instance = new ServiceFactories();

        /// <summary>
        /// Each factory ignores its provider argument and returns a new object on every call, which
        /// matches the transient registrations.
        /// </summary>
        internal IElementCreator CreateSba(System.IServiceProvider a) => new RecordFactory2();

        internal IRenderContext CreateBin(System.IServiceProvider a) => new HandlerRegistry3();

        internal ServiceRegistry2 CreateWhw(System.IServiceProvider a) => new ServiceRegistry2();

        internal NodeTable CreateQjy(System.IServiceProvider a) => new NodeTable();

        /// <summary>
        /// The matcher registered for SelectorMatcher is an AcceptAllFilter.
        /// </summary>
        internal SelectorMatcher CreateDie(System.IServiceProvider a) => new AcceptAllFilter();

        internal IElementSource CreateYvt(System.IServiceProvider a) => new DefaultFactory4();

        internal ILogSink3 CreateYce(System.IServiceProvider a) => new ElementFactory14();

        internal IElementFactory2 CreateGjc(System.IServiceProvider a) => new ElementFactory11();

        internal IConverterFactory CreateBbd(System.IServiceProvider a) => new RequestFactory();

        internal IEntryAcceptor CreateLsl() => new DomBindings();
    }
}
