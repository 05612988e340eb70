/// <summary>
/// Groups several independent helpers with no shared state. ActionResult holds a size, margins,
/// background and layout, and can be deep-cloned. LineWriterStream writes each byte as two
/// characters, wraps lines at 80 characters and closes with a single terminator. Other classes
/// cover syntax-tree and configuration nodes, a function shading that rasterizes its domain into a
/// texture fill, a big-endian byte writer, SVG path list cloning, serialization and number/flag
/// parsing. MeteredLicense is a replaceable singleton whose license-state checks compare its
/// bufferSize field against fixed values, and which hands other operations to a script engine or a
/// metering client.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal class ActionResult {
    private StateHolder2 layout;
    private PageLayout4 margins;
    private System.Drawing.Color background;
    private Quantity width = (Quantity)300f;
    private Quantity height = (Quantity)300f;
    /// <summary>
    /// Margins and layout start as fresh instances, so the getters return non-null objects for a
    /// newly built instance.
    /// </summary>
    public ActionResult() {
        SetMargins(new PageLayout4());
        SetLayout(new StateHolder2());
        SetBackground(System.Drawing.Color.Transparent);
    }
    public StateHolder2 GetLayout() {
        return layout;
    }
    private void SetLayout(StateHolder2 value) {
        layout = value;
    }
    public PageLayout4 GetMargins() {
        return margins;
    }
    private void SetMargins(PageLayout4 value) {
        margins = value;
    }
    public virtual Quantity get_Width() {
        return width;
    }
    public virtual void set_Width(Quantity value) {
        ArgumentGuard.ThrowIfNull(value, StringTable5.Lookup(-844755475));
        width = value;
    }
    public System.Drawing.Color GetBackground() {
        return background;
    }
    public void SetBackground(System.Drawing.Color value) {
        background = value;
    }
    public virtual Quantity get_Height() {
        return height;
    }
    public virtual void set_Height(Quantity value) {
        ArgumentGuard.ThrowIfNull(value, StringTable5.Lookup(-844755475));
        height = value;
    }
    /// <summary>
    /// MemberwiseClone alone would leave the copy sharing margins, layout and quantities with this
    /// instance, so each is replaced. Width and height are rebuilt in points, so the copy holds the
    /// same sizes expressed in that unit. The background is a struct and is copied by
    /// MemberwiseClone.
    /// </summary>
    private ActionResult CloneCore() {
        ActionResult copy = (ActionResult)MemberwiseClone();
        copy.SetMargins(GetMargins().DeepCopy());
        copy.set_Width(new Quantity(width.ToValue(Unit.Point), Unit.Point));
        copy.set_Height(new Quantity(height.ToValue(Unit.Point), Unit.Point));
        copy.SetLayout(GetLayout().Clone());
        return copy;
    }
    internal static class CloneHelper {
        public static ActionResult Clone(ActionResult source) {
            return source.CloneCore();
        }
    }
}
internal sealed class LineWriterStream : BufferedStreamBase, IMarker {
    /// <summary>
    /// Counts down the characters still allowed on the current output line and is refilled to 80
    /// when a line break is written.
    /// </summary>
    private int charsLeftInLine;
    /// <summary>
    /// Set once the terminator has been written, so that later flushes or closes do not write it
    /// again.
    /// </summary>
    private bool finished;
    public LineWriterStream(System.IO.Stream stream) : base(stream) {
        charsLeftInLine = 80;
        finished = false;
    }
    public override void Write(byte[] buffer, int offset, int count) {
        // A single sign test covers four cases, because ORing the values gives a negative result
        // if any one of them is negative. It catches a negative offset, a negative count, a range
        // past the end, and an offset plus count that overflows. Example: a 10-byte buffer with
        // offset 4 and count 8 gives 10 - 12 = -2, so the call throws.
        if ((offset | count | buffer.Length - (count + offset) | offset + count) < 0) {
            throw new System.IndexOutOfRangeException();
        }
        for (int index = 0; index < count; index++) {
            WriteByte(buffer[offset + index]);
        }
    }
    public override void WriteByte(int value) {
        int masked = value & 255;
        // The code accepts only a one- or two-character result from the format lookup. A
        // one-character result is padded on the left with '0' (code 48), so every input byte
        // becomes exactly two output characters.
        string hex = masked.ToString(StringTable5.Lookup(-844726322));
        switch (hex.Length) {
            case 1:
                WriteChar(48);
                WriteChar(hex[0]);
                return;
            case 2:
                WriteChar(hex[0]);
                WriteChar(hex[1]);
                return;
            default:
                throw new System.IO.IOException(StringTable5.Lookup(-844230091) + value.ToString() + StringTable5.Lookup(-844229934));
        }
    }
    /// <summary>
    /// Writes the terminator character 62 ('&gt;'), flushes, and passes the call on to an inner
    /// stream that also implements IMarker. The finished flag makes repeat calls do nothing.
    /// </summary>
    public void FlushBaseStream() {
        if (!finished) {
            finished = true;
            WriteChar(62);
            base.Flush();
            if (innerStream is IMarker) {
                ((IMarker)innerStream).FlushBaseStream();
            }
        }
    }
    /// <summary>
    /// The terminator is written before the base close, because after the base stream closes
    /// nothing more could be written.
    /// </summary>
    public override void Close() {
        FlushBaseStream();
        base.Close();
    }
    /// <summary>
    /// The line break (byte 10) is written only before a character that would exceed the line, so
    /// output never ends with a trailing break. Example: 160 characters give two 80-character lines
    /// joined by one break.
    /// </summary>
    internal void WriteChar(int value) {
        if (charsLeftInLine == 0) {
            charsLeftInLine = 80;
            base.WriteByte(10);
        }
        charsLeftInLine--;
        base.WriteByte(value);
    }
}
internal sealed class RestElement : Expression4, IEnvironment {
    internal Expression4 child;
    private MemberKind settings;
    private AstNode logger;
    private bool ready;
    private bool clipped;
    private bool preserved;
    public RestElement(MemberKind settings, AstNode logger, bool ready, Expression4 child, bool clipped, bool preserved) : base(NodeKind2.Property) {
        SetSettings(settings);
        SetLogger(logger);
        SetIsReady(ready);
        this.child = child;
        SetIsClipped(clipped);
        SetIsPreserved(preserved);
    }
    public MemberKind GetSettings() {
        return settings;
    }
    private void SetSettings(MemberKind value) {
        settings = value;
    }
    public AstNode GetLogger() {
        return logger;
    }
    private void SetLogger(AstNode value) {
        logger = value;
    }
    public bool IsReady() {
        return ready;
    }
    private void SetIsReady(bool value) {
        ready = value;
    }
    public Expression4 GetChild() {
        return child;
    }
    Expression4 IEnvironment.GetCache() {
        return GetChild();
    }
    internal bool GetIsClipped() {
        return clipped;
    }
    private void SetIsClipped(bool value) {
        clipped = value;
    }
    internal bool GetIsPreserved() {
        return preserved;
    }
    private void SetIsPreserved(bool value) {
        preserved = value;
    }
    /// <summary>
    /// Passes the logger node, the child expression and the preserved flag to the enumerator, which
    /// produces the result.
    /// </summary>
    internal override Expression4 Resolve(ref NodeSequence.NodeEnumerator enumerator) {
        return enumerator.MatchConditional(GetLogger(), GetChild(), GetIsPreserved());
    }
    private RestElement CreateCopy(AstNode node, Expression4 expression) {
        return new RestElement(GetSettings(), node, IsReady(), expression, GetIsClipped(), GetIsPreserved());
    }
    protected internal override object Accept(IVisitor2 visitor) {
        return visitor.Visit(this);
    }
    /// <summary>
    /// Returns this instance when both arguments are the same references already held. Callers can
    /// therefore test the result by reference to see whether anything changed, and no new node is
    /// allocated. Any other combination produces a copy that keeps the settings and flags.
    /// </summary>
    public RestElement WithChild(AstNode node, Expression4 expression) {
        if ((object)node == (object)GetLogger() && (object)expression == (object)GetChild()) {
            return this;
        }
        return CreateCopy(node, expression);
    }
}
internal sealed class NumberedEntry : ConfigNode2, ILocalizer {
    /// <summary>
    /// Kept in a field rather than in the items that hold title and description, so Unwrap and
    /// LoadXml must handle it separately.
    /// </summary>
    private System.Nullable<int> number;
    public System.Nullable<int> GetNumber() {
        return number;
    }
    public void SetNumber(System.Nullable<int> value) {
        number = value;
    }
    internal string GetTitle() {
        return (string)FindItem(StringTable5.Lookup(-844939683)).GetValue();
    }
    internal void SetTitle(string value) {
        ConverterBase4 item = FindItem(StringTable5.Lookup(-844939683));
        item.SetValue(value);
    }
    internal string GetDescription() {
        return (string)FindItem(StringTable5.Lookup(-844424022)).GetValue();
    }
    internal void SetDescription(string value) {
        ConverterBase4 item = FindItem(StringTable5.Lookup(-844424022));
        item.SetValue(value);
    }
    public override object Unwrap() {
        // The base copy does not carry this field, so it is assigned here.
        NumberedEntry copy = (NumberedEntry)base.Unwrap();
        copy.number = number;
        return copy;
    }
    internal override void LoadXml(LoadContext context, System.Xml.XmlNode node) {
        // Reads the number before the base class loads the rest of the node.
        number = context.ReadNullableInt(node);
        base.LoadXml(context, node);
    }
    internal override ConfigNode2 CloneTyped() {
        // Returns an empty instance; any state has to be copied in afterwards, as Unwrap does for
        // the number.
        return new NumberedEntry();
    }
    internal override string GetTagName() {
        return StringTable5.Lookup(-844912100);
    }
    /// <summary>
    /// Returns null when there is no number, otherwise the number formatted for the given culture.
    /// </summary>
    public string Format(System.Globalization.CultureInfo culture) {
        if (!number.HasValue) {
            return null;
        }
        return number.Value.ToString(culture);
    }
    /// <summary>
    /// Text is parsed with the invariant culture, not the culture Format uses. Any parse failure,
    /// including null or overflow, yields false. Leading zeros still match: "007" matches 7.
    /// </summary>
    public bool Matches(string text) {
        if (!number.HasValue) {
            return false;
        }
        try {
            int parsed = int.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            return parsed.Equals(number.Value);
        } catch (System.Exception) {
            return false;
        }
    }
}
internal sealed class FunctionShading : ShadingBase {
    private float dpiX = 72f;
    private float dpiY = 72f;
    public FunctionShading(Interpolator interpolator, object[] functions, object background, IBoundingBox bounds, IMatrixTransform matrix, double[] domain, ITypedValue colorSpace) : base(interpolator, functions, background, bounds, domain, colorSpace, matrix) {
        // The domain must hold exactly four values, read as x minimum, x maximum, y minimum and y
        // maximum.
        if (domain == null || domain.Length != 4) {
            throw new System.ArgumentNullException(StringTable5.Lookup(-845037540));
        }
        if (functions.Length == 0) {
            throw new System.ArgumentNullException(StringTable5.Lookup(-844356737));
        }
    }
    public override ILifecycleHooks Render(RenderedPage page, double value, bool flag, System.Nullable<BoundsOptions> options = default) {
        OutlineRenderer result = new OutlineRenderer();
        // area is the domain rectangle after the matrix transform. scaled is the same box
        // multiplied by dpi/72 on each axis, so at the default 72 dpi the two are identical.
        // Example: at 144 dpi an area running from 10 to 110 on x becomes 20 to 220.
        IBoundingBox area = CreateDomainPath().GetBounds();
        IBoundingBox scaled = CreateDomainPath().GetBounds();
        scaled = BoundsFactory.CreateRectangle(scaled.GetX() * GetDpiX() / 72f, scaled.GetY() * GetDpiY() / 72f, scaled.GetWidth() * GetDpiX() / 72f, scaled.GetHeight() * GetDpiY() / 72f, BoundsOptions.Default);
        // The bitmap size comes from area truncated to int, so a box under one unit wide or high
        // yields an empty result with no layers.
        int height = (int)area.GetHeight();
        int width = (int)area.GetWidth();
        if (width == 0 || height == 0) {
            return result;
        }
        BitmapWriter bitmap = new BitmapWriter(width, height, 96, null, null, null, 1d, 1d);
        bitmap.Lock();
        try {
            for (int row = 0; row < height; row++) {
                byte[] rowData;
                byte[] mask;
                bitmap.GetRow(row, out rowData, out mask);
                try {
                    // Three bytes per pixel, in R, G, B order.
                    byte[] pixels = new byte[width * 3];
                    int offset = 0;
                    for (int column = 0; column < width; column++) {
                        // Each pixel is sampled at the area origin plus its row and column.
                        // Samples outside scaled take the background color; samples inside are
                        // mapped linearly into the domain and passed to Evaluate.
                        float y = row + area.GetY();
                        float x = column + area.GetX();
                        if (y > scaled.GetY() + scaled.GetHeight() || y < scaled.GetY() || x > scaled.GetX() + scaled.GetWidth() || x < scaled.GetX()) {
                            System.Drawing.Color outside = (background as IColorValue).ToColor();
                            pixels[offset++] = outside.R;
                            pixels[offset++] = outside.G;
                            pixels[offset++] = outside.B;
                        } else {
                            double s = Interpolate(x, scaled.GetX(), scaled.GetX() + scaled.GetWidth(), domain[0], domain[1]);
                            double t = Interpolate(y, scaled.GetY(), scaled.GetY() + scaled.GetHeight(), domain[2], domain[3]);
                            System.Drawing.Color inside = (Evaluate(s, t) as IColorValue).ToColor();
                            pixels[offset++] = inside.R;
                            pixels[offset++] = inside.G;
                            pixels[offset++] = inside.B;
                        }
                    }
                    bitmap.SetRow(pixels, rowData, mask);
                } finally {
                    // Each row is released even if evaluating a color throws, and the bitmap is
                    // unlocked in the outer finally for the same reason.
                    bitmap.ReleaseRow(rowData);
                }
            }
        } finally {
            bitmap.Unlock();
        }
        IDisplaySurface surface = BoundsFactory.CreateSurface(BoundsOptions.Default, bitmap.Capture(), false);
        result.AddLayer(new PathBrushFill(GetFillColor(page).ToColor(), new System.Drawing.TextureBrush((System.Drawing.Image)surface.Capture())));
        return result;
    }
    public float GetDpiX() {
        return dpiX;
    }
    public void SetDpiX(float value) {
        dpiX = value;
    }
    public float GetDpiY() {
        return dpiY;
    }
    public void SetDpiY(float value) {
        dpiY = value;
    }
    private IPathContext CreateDomainPath() {
        // Builds the corner path from the domain as (x0, y0) with width x1 - x0 and height y1 -
        // y0. The path is closed and then mapped through the shading matrix, so its bounds are in
        // transformed space.
        IBoundingBox box = BoundsFactory.CreateRectangle((float)domain[0], (float)domain[2], (float)(domain[1] - domain[0]), (float)(domain[3] - domain[2]), BoundsOptions.Default);
        IPathContext path = BoundsFactory.CreatePath(BoundsOptions.Default);
        path.MoveTo(box.GetX(), box.GetY());
        path.LineTo(box.GetX() + box.GetWidth(), box.GetY());
        path.LineTo(box.GetX() + box.GetWidth(), box.GetY() + box.GetHeight());
        path.LineTo(box.GetX(), box.GetY() + box.GetHeight());
        path.ClosePath();
        path.Transform(BoundsFactory.CreateMatrix(BoundsOptions.Default, matrix));
        return path;
    }
    /// <summary>
    /// Linear remap. Example: value 50 in the range 0 to 100 mapped onto 0 to 1 gives 0 + 50 * (1 /
    /// 100) = 0.5.
    /// </summary>
    protected static double Interpolate(double value, double sourceMin, double sourceMax, double targetMin, double targetMax) {
        return targetMin + (value - sourceMin) * ((targetMax - targetMin) / (sourceMax - sourceMin));
    }
    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares arrays such as the domain with the original.
    /// </summary>
    public override ITypedValue Clone() {
        return (ITypedValue)MemberwiseClone();
    }
}
internal sealed class BigEndianWriter {
    private byte[] buffer;
    private int position;
    public BigEndianWriter(byte[] buffer) {
        this.buffer = buffer;
    }
    public int GetPosition() {
        return position;
    }
    /// <summary>
    /// Allows any value from 0 through the buffer length. Position equal to the length is valid and
    /// means the buffer is full.
    /// </summary>
    public void SetPosition(int value) {
        if (value < 0) {
            throw new System.ArgumentException(StringTable5.Lookup(-844873710));
        }
        if (value > buffer.Length) {
            throw new System.ArgumentException(StringTable5.Lookup(-844873500));
        }
        position = value;
    }
    public int GetLength() {
        return buffer.Length;
    }
    /// <summary>
    /// Writes the most significant byte first. Example: 0x01020304 is stored as 01 02 03 04, and
    /// position advances by 4.
    /// </summary>
    public void Write(int value) {
        buffer[position] = (byte)(value >> 24);
        buffer[position + 1] = (byte)(value >> 16);
        buffer[position + 2] = (byte)(value >> 8);
        buffer[position + 3] = (byte)value;
        position += 4;
    }
    public void Write(uint value) {
        buffer[position] = (byte)(value >> 24);
        buffer[position + 1] = (byte)(value >> 16);
        buffer[position + 2] = (byte)(value >> 8);
        buffer[position + 3] = (byte)value;
        position += 4;
    }
    /// <summary>
    /// Two bytes, high byte first; negative values keep their two's-complement bits, so -2 is
    /// stored as FF FE.
    /// </summary>
    public void Write(short value) {
        buffer[position] = (byte)(value >> 8);
        buffer[position + 1] = (byte)value;
        position += 2;
    }
    public void WriteUInt16(ushort value) {
        buffer[position] = (byte)(value >> 8);
        buffer[position + 1] = (byte)value;
        position += 2;
    }
    public void Write(byte value) {
        buffer[position] = value;
        position++;
    }
}
internal sealed class SegmentTypeName : NamedTypeBase {
    internal override string GetName() {
        return StringTable5.Lookup(-844786163);
    }
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGPathSegList")]
[Priority(PriorityLevel.High)]
internal sealed class StateValue : ItemList5<PathPoint> {
    internal override object Clone() {
        StateValue copy = new StateValue();
        // Each point is cloned, so the copy and the original can be edited independently; the
        // order of points is kept.
        foreach (PathPoint point in this) {
            copy.AddItem((PathPoint)point.Clone());
        }
        return copy;
    }
}
internal sealed class AnimatedPathValueSerializer : TypedSerializerBase<AnimatedPathValue> {
    public override string Serialize(AnimatedPathValue value, FormatProvider provider) {
        PathValue current;
        // The provider decides whether the base value or the animated value is written.
        if (!provider.UseAnimatedValues()) {
            current = value.BaseVal;
        } else {
            current = value.AnimVal;
        }
        return ConverterRegistry.FormatValue<PathValue>(current);
    }
}
internal abstract class TypeListBase {
    protected abstract PathPoint CreateRenderer();
    /// <summary>
    /// Subclasses list the arguments their segment expects, in order. Each float consumes one
    /// number and each bool consumes one flag.
    /// </summary>
    protected abstract System.Collections.Generic.List<System.Type> GetRequiredTypes();
    /// <summary>
    /// Values accumulate across TryParse calls; only ClearLists empties these lists.
    /// </summary>
    protected System.Collections.Generic.List<float> numbers = new System.Collections.Generic.List<float>();
    protected System.Collections.Generic.List<bool> flags = new System.Collections.Generic.List<bool>();
    protected TypeListBase() {
    }
    internal void ClearLists() {
        numbers.Clear();
        flags.Clear();
    }
    /// <summary>
    /// Stops at the first argument that fails and returns false, but values parsed before that
    /// point stay in the lists. The segment from CreateRenderer is added only after every argument
    /// has parsed.
    /// </summary>
    internal virtual bool TryParse(ValueAdapter reader, SegmentCollection target) {
        bool ok = true;
        foreach (System.Type type in GetRequiredTypes()) {
            reader.IsResolved();
            if (type == typeof(float)) {
                ok = ParseNumber(reader);
            } else if (type == typeof(bool)) {
                ok = ParseFlag(reader);
            }
            if (!ok) {
                return false;
            }
        }
        target.Add(CreateRenderer());
        return true;
    }
    protected bool ParseFlag(ValueAdapter reader) {
        // Only token kinds 36 and 37 are accepted, giving false and true; any other kind fails the
        // parse without adding a flag.
        switch (reader.GetTarget().GetKind()) {
            case 36:
                flags.Add(false);
                return true;
            case 37:
                flags.Add(true);
                return true;
            default:
                return false;
        }
    }
    protected bool ParseNumber(ValueAdapter reader) {
        INode token = reader.GetTarget();
        float number;
        switch (token.GetKind()) {
            case 17:
                // Kind 17 is parsed as a float and kind 24 as a long, both using the shared
                // culture.
                number = float.Parse(token.GetText(), CultureHolder2.Culture);
                break;
            case 24:
                number = long.Parse(token.GetText(), CultureHolder2.Culture);
                break;
            default:
                return false;
        }
        if (reader.IsResolved()) {
            token = reader.GetTarget();
            // A following token of kind 15 is an exponent. Its text, minus the first character, is
            // parsed as a power of ten. Example: 2.5 followed by a kind-15 token whose remaining
            // text is 3 gives 2.5 * 1000 = 2500.
            if (token.GetKind() == 15) {
                number *= (float)System.Math.Pow(10d, long.Parse(token.GetText().Substring(1), CultureHolder2.Culture));
            } else {
                reader.Resolve();
            }
        }
        numbers.Add(number);
        return true;
    }
}
internal sealed class MeteredLicense {
    private string publicKey;
    private string privateKey;
    private Mode4 mode;
    private string address;
    private string tokenAddress;
    /// <summary>
    /// The license-state checks compare this value with 256 and the range above it; 4096 is the
    /// starting value, which those checks do not treat as licensed.
    /// </summary>
    private int bufferSize = 4096;
    /// <summary>
    /// The endpoint pair and mode are chosen once, when the instance is built, from
    /// ServiceSettings.
    /// </summary>
    public MeteredLicense() {
        if (ServiceSettings.UseAlternateEndpoint()) {
            mode = Mode4.Third;
            address = StringTable5.Lookup(-844222843);
            tokenAddress = StringTable5.Lookup(-844222822);
            return;
        }
        mode = Mode4.Fourth;
        address = StringTable5.Lookup(-844791236);
        tokenAddress = StringTable5.Lookup(-844791087);
    }
    /// <summary>
    /// Shared instance used by the static state checks; ResetInstance replaces it, which also
    /// restores bufferSize to 4096.
    /// </summary>
    internal static MeteredLicense instance = new MeteredLicense();
    public static MeteredLicense GetInstance() {
        return instance;
    }
    internal bool Configure(string first, string second) {
        object[] arguments = new object[] { this, first, second };
        // The call is handed to the script engine with this instance and both strings as
        // arguments, and its result is cast to bool.
        return (bool)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "!Pu[j`PffN", arguments);
    }
    /// <summary>
    /// Only the first product is checked. Its name is lowercased, and the method returns true if
    /// the name contains any of three looked-up substrings.
    /// </summary>
    private bool ContainsProduct(ProductList products) {
        bool found = false;
        if (products != null && products.Count > 0) {
            string name = products[0].GetName();
            if (name != null) {
                name = name.ToLower();
                if (name.IndexOf(StringTable5.Lookup(-844791050)) != -1 || name.IndexOf(StringTable5.Lookup(-844791047)) != -1 || name.IndexOf(StringTable5.Lookup(-844791158)) != -1) {
                    found = true;
                }
            }
        }
        return found;
    }
    internal static LicenseState GetState() {
        // Licensed only when an instance exists and bufferSize is exactly 256.
        if (instance != null && instance.bufferSize == 256) {
            return LicenseState.Licensed;
        }
        return LicenseState.Unlicensed;
    }
    internal static bool IsInRange() {
        // True for values 257 through 271.
        return instance.bufferSize > 256 && instance.bufferSize < 272;
    }
    /// <summary>
    /// Also treats as licensed a bufferSize equal to 256 plus the numeric flag value. Example: a
    /// flag value of 3 requires 259.
    /// </summary>
    internal static LicenseState GetState(BindFlags flags) {
        if (GetState() != LicenseState.Licensed) {
            if (instance.bufferSize == 256 + (int)flags) {
                return LicenseState.Licensed;
            }
            return LicenseState.Unlicensed;
        }
        return LicenseState.Licensed;
    }
    internal static void ResetInstance() {
        instance = new MeteredLicense();
    }
    internal decimal GetQuantity() {
        object[] arguments = new object[] { this };
        return (decimal)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "rP?Cg`PffR", arguments);
    }
    internal decimal QueryConsumption() {
        // Both keys must be set before any network call is made.
        if (publicKey == null || privateKey == null) {
            throw new System.InvalidOperationException(StringTable5.Lookup(-844791126));
        }
        decimal result = default(decimal);
        try {
            MeteringClient client = new MeteringClient(mode, address, tokenAddress);
            // The first product returned is used; an empty or null list is an error.
            ProductList products = client.GetApi().FindProducts(StringTable5.Lookup(-844729238), null, default(System.Nullable<int>), default(System.Nullable<int>), publicKey, privateKey);
            if (products == null || products.Count <= 0) {
                throw new System.InvalidOperationException(StringTable5.Lookup(-844790921));
            }
            Product product = products[0];
            XmlEntryList entries = client.GetApi().GetUsage(product.GetId());
            if (entries != null && entries.Count > 0) {
                // Returns the value of the first usage entry whose key matches the looked-up name,
                // or 0 when none matches.
                foreach (UsageEntry entry in entries) {
                    if (entry.GetKey().Equals(StringTable5.Lookup(-844791017))) {
                        result = entry.GetValue();
                        break;
                    }
                }
            }
        } catch (System.Exception ex) {
            throw ex;
        }
        return result;
    }
    internal void Open() {
        object[] arguments = new object[] { this };
        ScriptEngine engine = ScriptHost3.GetEngine();
        System.IO.Stream stream = ScriptHost3.GetResourceStream();
        engine.Execute(stream, "e\\T/?`Pfgj", arguments);
    }
    internal string GetName() {
        object[] arguments = new object[] { this };
        return (string)ScriptHost3.GetEngine().Invoke(ScriptHost3.GetResourceStream(), "0#>HB`Pff`", arguments);
    }
    internal static void ResetBufferSize() {
        // Restores the shared instance's default without replacing the instance.
        instance.bufferSize = 4096;
    }
}
