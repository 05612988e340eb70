/*
 * Supplies font metrics and string widths, pools of HTML tokens, a text style with value equality,
 * a console validation sink, and loading and running of script elements for a DOM document.
 * TextRun6 reads its box, matrix and units per em from a provider once, caches them behind locks,
 * and then uses them to measure strings. ScriptRunner fetches script text over the network and
 * compiles it into an OperationStatus through CreateResult. ProcessScriptElement then checks
 * security and flags before running that result through ExecuteResult. Load, compile and run
 * failures are sent to the document as events rather than thrown, except a code-2 target, which
 * throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// Font metrics backed by a provider; when the provider is a ValueNode2, defaults (an empty box, a
/// default matrix, 1000 units per em) replace values read from the provider's context.
/// </summary>
internal sealed class TextRun6 : SeriesModel {
    private MetadataProvider3 provider;
    private uint unitsPerEm;
    private BoundingBox2 boundingBox;
    private AffineMatrix6 fontMatrix;
    private string familyName;
    private string faceName;
    private string copyright;
    private double ascender;
    private double descender;
    private double lineGap;
    private double xHeight;
    private double capHeight;
    private double underlinePosition;
    private double underlineThickness;
    private object syncRoot = new object();
    private object matrixSyncRoot = new object();
    /// <summary>
    /// double.MinValue marks "not yet computed"; FallbackBrush does not reset these caches, so
    /// replace the box before the first GetX or GetWidth call.
    /// </summary>
    internal double AscentCache = double.MinValue;
    internal double DescentCache = double.MinValue;
    internal TextRun6(MetadataProvider3 provider) {
        this.provider = provider;
    }
    internal string GetFamilyName() {
        return familyName;
    }
    internal void SetFamilyName(string value) {
        familyName = value;
    }
    internal string GetFaceName() {
        return faceName;
    }
    internal void SetFaceName(string value) {
        faceName = value;
    }
    public string GetCopyright() {
        return copyright;
    }
    internal void SetCopyright(string value) {
        copyright = value;
    }
    public double GetAscender() {
        return ascender;
    }
    internal void SetAscender(double value) {
        ascender = value;
    }
    public double GetDescender() {
        return descender;
    }
    internal void SetDescender(double value) {
        descender = value;
    }
    public double GetLineGap() {
        return lineGap;
    }
    internal void SetLineGap(double value) {
        lineGap = value;
    }
    public double GetXHeight() {
        return xHeight;
    }
    internal void SetXHeight(double value) {
        xHeight = value;
    }
    public double GetCapHeight() {
        return capHeight;
    }
    internal void SetCapHeight(double value) {
        capHeight = value;
    }
    /// <summary>
    /// Returns the top edge (max Y) of the bounding box, computed once and then cached; unlike
    /// GetFill this cache has no lock, so concurrent first calls may each compute it.
    /// </summary>
    public override double GetX() {
        if (AscentCache == double.MinValue) {
            AscentCache = GetFill().GetMaxY();
        }
        return AscentCache;
    }
    /// <summary>
    /// Returns the bottom edge (min Y) of the bounding box, cached the same way as GetX.
    /// </summary>
    public override double GetWidth() {
        if (DescentCache == double.MinValue) {
            DescentCache = GetFill().GetMinY();
        }
        return DescentCache;
    }
    public double GetUnderlinePosition() {
        return underlinePosition;
    }
    internal void SetUnderlinePosition(double value) {
        underlinePosition = value;
    }
    public double GetUnderlineThickness() {
        return underlineThickness;
    }
    internal void SetUnderlineThickness(double value) {
        underlineThickness = value;
    }
    /// <summary>
    /// Double-checked locking builds the box once; the four bbox elements go to the constructor in
    /// index order 0 to 3.
    /// </summary>
    public override BoundingBox2 GetFill() {
        if (boundingBox == null) {
            lock (syncRoot) {
                if (boundingBox == null) {
                    if (provider is ValueNode2) {
                        boundingBox = new BoundingBox2();
                    } else {
                        boundingBox = new BoundingBox2(provider.GetContext().GetFontBBox().ToArray()[0], provider.GetContext().GetFontBBox().ToArray()[1], provider.GetContext().GetFontBBox().ToArray()[2], provider.GetContext().GetFontBBox().ToArray()[3]);
                    }
                }
            }
        }
        return boundingBox;
    }
    internal override void FallbackBrush(BoundingBox2 value) {
        boundingBox = value;
    }
    public override AffineMatrix6 GetStroke() {
        if (fontMatrix == null) {
            // A separate lock from syncRoot, so building the matrix never waits on box or
            // units-per-em initialisation.
            lock (matrixSyncRoot) {
                if (fontMatrix == null) {
                    if (provider is ValueNode2) {
                        fontMatrix = new AffineMatrix6();
                    } else {
                        fontMatrix = new AffineMatrix6(provider.GetContext().GetFontMatrix().GetElements());
                    }
                }
            }
        }
        return fontMatrix;
    }
    internal override void Layout(AffineMatrix6 value) {
        fontMatrix = value;
    }
    /// <summary>
    /// Zero means "not computed", so SetZOrder(0) makes the next call derive the value again; this
    /// shares syncRoot with GetFill.
    /// </summary>
    public override uint GetZOrder() {
        if (unitsPerEm == 0u) {
            lock (syncRoot) {
                if (unitsPerEm == 0u) {
                    if (provider is ValueNode2) {
                        unitsPerEm = 1000u;
                    } else {
                        // Reciprocal of the first matrix element, truncated by the cast: 0.001
                        // gives 1000, 0.0005 gives 2000, 0.0003 gives 3333.
                        unitsPerEm = (uint)(1d / provider.GetContext().GetFontMatrix().GetElements()[0]);
                    }
                }
            }
        }
        return unitsPerEm;
    }
    public override void SetZOrder(uint value) {
        unitsPerEm = value;
    }
    /// <summary>
    /// Labels are keyed by their text's hash, so two LabelValue2 objects with equal text share a
    /// key; other glyphs use their own hash code.
    /// </summary>
    internal override int GetKey(GlyphInfo glyph) {
        LabelValue2 label = glyph as LabelValue2;
        if (label != null) {
            return label.GetText().GetHashCode();
        }
        return glyph.GetHashCode();
    }
    /// <summary>
    /// A base width of zero is treated as missing, and the provider's glyph advance (GetOffsetX) is
    /// used instead. A glyph whose real width is zero still triggers this lookup. ValueNode2
    /// providers skip it.
    /// </summary>
    public override double MeasureAngle(GlyphInfo glyph) {
        double width = base.MeasureAngle(glyph);
        if (width == 0d) {
            if (!(provider is ValueNode2)) {
                ShapeContainer shape = provider.FindGlyph(glyph);
                if (shape != null) {
                    return shape.GetOffsetX();
                }
            }
        }
        return width;
    }
    /// <summary>
    /// Widths come only from the base class and the provider; this override always throws
    /// NotSupportedException.
    /// </summary>
    public override void SetAngle(GlyphInfo glyph, double value) {
        throw new NotSupportedException();
    }
    /// <summary>
    /// Sums glyph advances in a 1000-unit space and scales by font size: a total of 1500 at size 12
    /// gives 1500 * 12 / 1000 = 18. The encoding cast to CharacterMap runs even for fallback
    /// providers.
    /// </summary>
    public override double GetNamedValue(string text, double fontSize) {
        double width = 0d;
        IntRegistry codes = ((CharacterMap)provider.Encoding()).GetCodeTable();
        bool isFallback = provider is ValueNode2;
        TextRun6 fallbackFont = null;
        if (isFallback) {
            fallbackFont = (TextRun6)provider.FontSet();
        }
        for (int i = 0; i < text.Length; i++) {
            char character = text[i];
            // Each character has count candidate names. The first one that resolves to a glyph is
            // used and the rest are skipped. A character with no resolving name adds nothing.
            int count = CharacterClassifier2.GetInstance().CountDigits(character);
            for (int j = 0; j < count; j++) {
                string name = CharacterClassifier2.GetInstance().FormatCode((uint)character, j);
                // Fallback providers measure by name through the fallback font. A zero width moves
                // on to the next candidate, and this branch never reaches the code-table lookup
                // below.
                if (isFallback) {
                    double glyphWidth = fallbackFont.MeasureAngle(new LabelValue2(name));
                    if (glyphWidth == 0d) {
                        continue;
                    }
                    width += glyphWidth;
                    break;
                }
                // Otherwise the name must map to a code in the encoding table, and that code must
                // map to a glyph in the provider, before its advance counts.
                if (codes.ContainsKey(name)) {
                    int code = codes[name];
                    ShapeContainer glyph = provider.FindGlyph(new SymbolKey((uint)code));
                    if (glyph != null) {
                        width += glyph.GetOffsetX();
                        break;
                    }
                }
            }
        }
        return width * fontSize / 1000d;
    }
}
/// <summary>
/// Holds one pool for StringBuilder and one for each HTML token type, each exposed through its own
/// accessor.
/// </summary>
internal sealed class ObjectPools : IDisposable {
    private readonly ValueHolder6<StringBuilder> stringBuilderPool;
    private readonly ValueHolder6<HtmlToken.CharacterToken> characterTokenPool;
    private readonly ValueHolder6<HtmlToken.CommentToken> commentTokenPool;
    private readonly ValueHolder6<HtmlToken.DoctypeToken> doctypeTokenPool;
    private readonly ValueHolder6<HtmlToken.StartTagToken> startTagTokenPool;
    private readonly ValueHolder6<HtmlToken.EndTagToken> endTagTokenPool;
    private readonly ValueHolder6<HtmlToken.EndTagToken2.PooledStack> pooledStackPool;
    internal ValueHolder6<StringBuilder> GetStringBuilderPool() {
        return stringBuilderPool;
    }
    internal ValueHolder6<HtmlToken.CharacterToken> GetCciPool() {
        return characterTokenPool;
    }
    internal ValueHolder6<HtmlToken.CommentToken> GetCckPool() {
        return commentTokenPool;
    }
    internal ValueHolder6<HtmlToken.DoctypeToken> GetCcePool() {
        return doctypeTokenPool;
    }
    internal ValueHolder6<HtmlToken.StartTagToken> GetCclPool() {
        return startTagTokenPool;
    }
    internal ValueHolder6<HtmlToken.EndTagToken> GetCcdPool() {
        return endTagTokenPool;
    }
    internal ValueHolder6<HtmlToken.EndTagToken2.PooledStack> GetCchPool() {
        return pooledStackPool;
    }
    public void Dispose() {
    }
    /// <summary>
    /// Each factory creates a fresh token bound to the owning ObjectPools, so tokens can reach
    /// their pools again.
    /// </summary>
    private sealed class CclFactory : ObjectPools.PoolFactory<HtmlToken.StartTagToken> {
        internal CclFactory(ObjectPools owner) : base(owner) {
        }
        public override HtmlToken.StartTagToken Find() {
            return new HtmlToken.StartTagToken(Owner);
        }
    }
    private sealed class CciFactory : ObjectPools.PoolFactory<HtmlToken.CharacterToken> {
        internal CciFactory(ObjectPools owner) : base(owner) {
        }
        public override HtmlToken.CharacterToken Find() {
            return new HtmlToken.CharacterToken(Owner);
        }
    }
    private sealed class CckFactory : ObjectPools.PoolFactory<HtmlToken.CommentToken> {
        internal CckFactory(ObjectPools owner) : base(owner) {
        }
        public override HtmlToken.CommentToken Find() {
            return new HtmlToken.CommentToken(Owner);
        }
    }
    /// <summary>
    /// Shared factory base: Find creates a new token, and Matches accepts a token only when its
    /// CanReuse reports true.
    /// </summary>
    private abstract class PoolFactory<T0> : IFinder<T0> where T0 : HtmlToken {
        protected readonly ObjectPools Owner;
        public abstract T0 Find();
        protected PoolFactory(ObjectPools owner) {
            Owner = owner;
        }
        public bool Matches(T0 token) {
            return token.CanReuse();
        }
    }
    private sealed class CceFactory : ObjectPools.PoolFactory<HtmlToken.DoctypeToken> {
        internal CceFactory(ObjectPools owner) : base(owner) {
        }
        public override HtmlToken.DoctypeToken Find() {
            return new HtmlToken.DoctypeToken(Owner);
        }
    }
    private sealed class CchFactory : ObjectPools.PoolFactory<HtmlToken.EndTagToken2.PooledStack> {
        internal CchFactory(ObjectPools owner) : base(owner) {
        }
        public override HtmlToken.EndTagToken2.PooledStack Find() {
            return new HtmlToken.EndTagToken2.PooledStack(Owner);
        }
    }
    private sealed class CcdFactory : ObjectPools.PoolFactory<HtmlToken.EndTagToken> {
        internal CcdFactory(ObjectPools owner) : base(owner) {
        }
        public override HtmlToken.EndTagToken Find() {
            return new HtmlToken.EndTagToken(Owner);
        }
    }
}
/// <summary>
/// A value pair of nodes; the one-argument constructor and default(NodePair5) leave the second node
/// null.
/// </summary>
internal struct NodePair5 {
    private Node4 first;
    private Node4 second;
    public NodePair5(Node4 first) {
        this.first = first;
        second = null;
    }
    public NodePair5(Node4 first, Node4 second) {
        this.first = first;
        this.second = second;
    }
    internal Node4 GetFirst() {
        return first;
    }
    internal Node4 GetSecond() {
        return second;
    }
}
/// <summary>
/// A mutable text style whose equality and hash cover all six fields.
/// </summary>
internal class TextStyle5 : IEquatable<TextStyle5> {
    private bool bold;
    private bool italic;
    private bool underline;
    private bool strikeout;
    private FontFace font;
    private Brush3 brush;
    internal bool GetBold() {
        return bold;
    }
    internal void SetBold(bool value) {
        bold = value;
    }
    internal bool GetItalic() {
        return italic;
    }
    internal void SetItalic(bool value) {
        italic = value;
    }
    internal bool GetUnderline() {
        return underline;
    }
    internal void SetUnderline(bool value) {
        underline = value;
    }
    internal bool GetStrikeout() {
        return strikeout;
    }
    internal void SetStrikeout(bool value) {
        strikeout = value;
    }
    internal FontFace GetFont() {
        return font;
    }
    /// <summary>
    /// Private, so the font can be set only inside this class, in practice only by Duplicate.
    /// </summary>
    private void SetFont(FontFace value) {
        font = value;
    }
    internal Brush3 GetBrush() {
        return brush;
    }
    internal void SetBrush(Brush3 value) {
        brush = value;
    }
    /// <summary>
    /// Duplicate always builds a plain TextStyle5 through Create(), so a subclass must override
    /// Clone to keep its own type.
    /// </summary>
    public virtual TextStyle5 Clone() {
        return Duplicate(this);
    }
    protected internal virtual LayoutRun CreateLayoutRun(ValueSink2 sink) {
        return new LayoutRun(sink, this);
    }
    public static TextStyle5 Create() {
        return new TextStyle5();
    }
    public static TextStyle5 Duplicate(TextStyle5 source) {
        TextStyle5 style = Create();
        style.SetItalic(source.GetItalic());
        style.SetUnderline(source.GetUnderline());
        style.SetStrikeout(source.GetStrikeout());
        style.SetBold(source.GetBold());
        style.SetFont(source.GetFont());
        style.SetBrush(source.GetBrush());
        return style;
    }
    /// <summary>
    /// A null initializer is allowed and yields a style with every field at its default.
    /// </summary>
    public static TextStyle5 Create(Action<TextStyle5> initializer) {
        TextStyle5 style = new TextStyle5();
        if (initializer != null) {
            initializer(style);
        }
        return style;
    }
    public bool Equals(TextStyle5 other) {
        if (other == null) {
            return false;
        }
        if (ReferenceEquals(this, other)) {
            return true;
        }
        return GetBold() == other.GetBold() && GetItalic() == other.GetItalic() && GetUnderline() == other.GetUnderline() && GetStrikeout() == other.GetStrikeout() && GetFont() == other.GetFont() && GetBrush() == other.GetBrush();
    }
    /// <summary>
    /// Requires the exact same runtime type, so a subclass instance never equals a base instance
    /// with the same fields.
    /// </summary>
    public override bool Equals(object other) {
        if (other == null) {
            return false;
        }
        if (ReferenceEquals(this, other)) {
            return true;
        }
        if (other.GetType() != GetType()) {
            return false;
        }
        return Equals((TextStyle5)other);
    }
    /// <summary>
    /// Combines fields with the multiplier 397, which wraps on overflow in the default unchecked
    /// context. Font and brush enter through explicit int conversions.
    /// </summary>
    public override int GetHashCode() {
        int hashCode = GetBold().GetHashCode();
        hashCode = (hashCode * 397) ^ GetItalic().GetHashCode();
        hashCode = (hashCode * 397) ^ GetUnderline().GetHashCode();
        hashCode = (hashCode * 397) ^ GetStrikeout().GetHashCode();
        hashCode = (hashCode * 397) ^ (int)GetFont();
        hashCode = (hashCode * 397) ^ (int)GetBrush();
        return hashCode;
    }
}
/// <summary>
/// Both checks return true, so every allowed or denied message is written to standard output.
/// </summary>
internal sealed class ConsoleLogger2 : IValidationSink {
    public bool IsAllowed() {
        return true;
    }
    public bool IsDenied() {
        return true;
    }
    public void Allow(string message) {
        Console.Out.WriteLine(message);
    }
    public void Deny(string message) {
        Console.Out.WriteLine(message);
    }
}
internal sealed class ScriptRunner {
    /// <summary>
    /// Runs a script element's loaded target in a fixed order. It first checks security and the
    /// blocked flag, then missing or failed loads, then runs the script while counting nesting, and
    /// finally dispatches a completion event.
    /// </summary>
    public static void ProcessScriptElement(IStyleLink link, DomDocument document) {
        Element6 element = link.GetOptions();
        if ((element.ParentDocument.Context.Security & SecurityFlags.DisableScripts) == SecurityFlags.DisableScripts) {
            return;
        }
        // A blocked element runs only when its parent document is the document passed in.
        if (element.UserData.HasFlag(ScriptFlags.BlockedFlag) && !ReferenceEquals(element.ParentDocument, document)) {
            return;
        }
        // No target means the load produced nothing, for example when LoadScript returned null for
        // a failed response.
        if (link.GetTarget() == null) {
            document.DispatchEvent(DomEvent.Create(StringDecoder2.GetString(1580488331)));
            return;
        }
        if (link.GetTarget().Error() != null) {
            document.DispatchEvent(DomEvent.FromException(link.GetTarget().Error()));
            return;
        }
        DomDocument countedDocument = null;
        // Sync elements and code-2 targets raise the nesting level. The finally block lowers it
        // again even when execution throws.
        if (element.UserData.HasFlag(ScriptFlags.SyncFlag) || link.GetTarget().Code() == 2) {
            countedDocument = document;
            countedDocument.ScriptNestingLevel++;
        }
        // PendingFlag is saved here and restored in finally, so a script that changes it cannot
        // leave it changed.
        IStyleLink savedPending = document.PendingFlag;
        try {
            // Code 1 (set by CreateResult) executes the compiled result. Code 2 throws, and any
            // other code does nothing.
            switch (link.GetTarget().Code()) {
            case 1:
                ExecuteResult(link.GetTarget(), (DocumentSession2)element.OwnerDocument.Context);
                break;
            case 2:
                throw new Exception(StringDecoder2.GetString(1580262729));
            }
        } finally {
            document.PendingFlag = savedPending;
            if (countedDocument != null) {
                countedDocument.ScriptNestingLevel--;
            }
        }
        // Reached only when the switch did not throw, so in practice this runs for sync elements
        // with code-1 or other non-2 targets.
        if (element.UserData.HasFlag(ScriptFlags.SyncFlag) || link.GetTarget().Code() == 2) {
            element.DispatchEvent(DomEvent.Create(StringDecoder2.GetString(1580435103)));
        }
    }
    /// <summary>
    /// Compile errors are stored on the result instead of thrown, so callers must check Error() as
    /// ProcessScriptElement does. Title holds the source and Text holds the URL.
    /// </summary>
    public static OperationStatus CreateResult(DocumentSession2 session, string source, string url) {
        OperationStatus result = new OperationStatus();
        result.Code(1);
        result.Title(source);
        result.Text(url);
        try {
            result.Result(session.GetScriptEngine().Compile(source, session));
        } catch (Exception exception) {
            result.Error(exception);
        }
        return result;
    }
    /// <summary>
    /// Returns null for a non-success status. The request, response and reader are all disposed by
    /// their using blocks.
    /// </summary>
    private static OperationStatus LoadScript(Element6 owner, Url location, Encoding encoding) {
        DocumentSession2 session = (DocumentSession2)owner.OwnerDocument.Context;
        using (HttpRequestOptions request = new HttpRequestOptions(location)) {
            using (ResponseWrapper response = session.Network.Send(request)) {
                if (response.IsSuccessStatusCode()) {
                    // The response's Content-Type is given to EncodingLookup along with the
                    // caller's encoding to choose how the body is decoded.
                    encoding = EncodingLookup.GetEncoding(response.GetData().GetHeaders().GetContentType(), encoding);
                    using (StreamReader reader = new StreamReader(response.GetContent().ReadAsStream(), encoding)) {
                        string text = reader.ReadToEnd();
                        return CreateResult(session, text, location.Href);
                    }
                }
                return null;
            }
        }
    }
    /// <summary>
    /// Checks the session's security flag again, so direct callers follow the same rule. Runtime
    /// exceptions become events on the active document.
    /// </summary>
    public static void ExecuteResult(OperationStatus script, DocumentSession2 session) {
        if ((session.Security & SecurityFlags.DisableScripts) == SecurityFlags.DisableScripts) {
            return;
        }
        try {
            session.GetScriptEngine().Execute(script.Result(), session);
        } catch (Exception exception) {
            session.ActiveDocument.DispatchEvent(DomEvent.FromException(exception));
        }
    }
    /// <summary>
    /// Both methods load Link for the session's element and store the result, or null, as the
    /// link's target.
    /// </summary>
    private sealed class FetchContext {
        public Url Link;
        public ScriptRunner.ScriptSession Session;
        internal void FetchPrimary() {
            Session.ScriptLink.SetTarget(ScriptRunner.LoadScript(Session.Element, Link, Session.Encoding));
        }
        internal void FetchFallback() {
            Session.ScriptLink.SetTarget(ScriptRunner.LoadScript(Session.Element, Link, Session.Encoding));
        }
    }
    /// <summary>
    /// Reports a captured exception to the session's document as a ParseError2 event.
    /// </summary>
    private sealed class ErrorContext {
        public Exception Error;
        public ScriptRunner.FetchContext Fetch;
        internal void ReportError() {
            Fetch.Session.Document.DispatchEvent(new ParseError2(Error));
        }
    }
    /// <summary>
    /// Script state flags registered on top of the node mutation event names.
    /// </summary>
    internal sealed class ScriptFlags : Node4.NodeMutationEvents {
        public static readonly int SkippedFlag;
        public static readonly int DeferredFlag;
        public static readonly int BlockedFlag;
        public static readonly int AllowedFlag;
        public static readonly int PendingFlag;
        public static readonly int SyncFlag;
        public static readonly int CompletedFlag;
        public static readonly int FailedFlag;
        private static readonly FlagSet5.FlagNameList flagNames;
        /// <summary>
        /// Each flag's value is whatever AddName returns, so the registration order sets the
        /// values; BlockedFlag is registered before DeferredFlag regardless of field order.
        /// Interlocked.Exchange publishes the finished list.
        /// </summary>
        static ScriptFlags() {
            FlagSet5.FlagNameList names = new FlagSet5.FlagNameList((IEnumerable<string>)new Node4.NodeMutationEvents());
            SkippedFlag = names.AddName(StringDecoder2.GetString(1580243113));
            BlockedFlag = names.AddName(StringDecoder2.GetString(1580243127));
            DeferredFlag = names.AddName(StringDecoder2.GetString(1580243805));
            AllowedFlag = names.AddName(StringDecoder2.GetString(1580243815));
            PendingFlag = names.AddName(StringDecoder2.GetString(1580243824));
            SyncFlag = names.AddName(StringDecoder2.GetString(1580243730));
            CompletedFlag = names.AddName(StringDecoder2.GetString(1580243765));
            FailedFlag = names.AddName(StringDecoder2.GetString(1580243907));
            Interlocked.Exchange(ref flagNames, names);
        }
        protected override FlagSet5.FlagNameList GetFlagNames() {
            return flagNames;
        }
    }
    private sealed class ScriptSession {
        public Element6 Element;
        public DomDocument Document;
        public IStyleLink ScriptLink;
        public Encoding Encoding;
        public Node4.NodeMutationEvents Flags;
        public ManualResetEvent CompletedEvent;
        internal void ReportBlocked() {
            Element.ParentDocument.DispatchEvent(DomEvent.Create(StringDecoder2.GetString(1580488331)));
        }
        /// <summary>
        /// Sets the completed flag before signalling the event, so a thread woken by CompletedEvent
        /// already sees the flag.
        /// </summary>
        internal void SignalCompletion(CompletionArgs args) {
            Flags.SetFlag(ScriptFlags.CompletedFlag);
            CompletedEvent.Set();
        }
    }
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Comment)]
internal sealed partial class ComScriptObject : ExcludingFilterBase {
    /// <summary>
    /// Returns this node's name as decoded by StringDecoder2.
    /// </summary>
    internal override string GetNodeName() {
        return StringDecoder2.GetString(1580269002);
    }
    internal static ComScriptObject Create(Exporter exporter) {
        return new ComScriptObject(exporter);
    }
    /// <summary>
    /// Double dispatch: the visitor receives this object through its comment-specific method.
    /// </summary>
    public override void Accept(NodeVisitor7 visitor) {
        visitor.VisitComment(this);
    }
}
