/*
 * Declares a set of small model types. The kind classes nested in TokenKind7 each expose two
 * shared marker instances built from decoded names. ComposedToken combines a name with such
 * markers, and PositiveCount checks its count. Alongside sit an event listener that forwards to
 * its session and dispatches failures as errors, an evaluation context that reads and writes
 * through a Context6, a no-op command, a render queue that owns and releases graphics paths, a
 * three-operand conditional expression, and argument guards.
 */
using System;
using System.Collections.Generic;

abstract partial class TokenKind7 : GroupNode3
{
    /// <summary>
    /// Holds two shared instances, Alpha and Beta, each named by a decoded string; the kind classes
    /// below follow the same pattern.
    /// </summary>
    public sealed class SmallValueKind : SerializableGroup, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        public static readonly SmallValueKind Alpha = new SmallValueKind(StringDecoder2.GetString(1581244482));
        public static readonly SmallValueKind Beta = new SmallValueKind(StringDecoder2.GetString(1581244526));
    }
    public sealed class PairedKind : NodeGroup3, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        public static readonly PairedKind Gamma = new PairedKind(StringDecoder2.GetString(1581246205));
        public static readonly PairedKind Delta = new PairedKind(StringDecoder2.GetString(1581246093));
    }
    public sealed class ShortKind : NodeGroup3, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        public static readonly ShortKind Epsilon = new ShortKind(StringDecoder2.GetString(1581244831));
        public static readonly ShortKind Zeta = new ShortKind(StringDecoder2.GetString(1581244842));
    }
    public sealed class NumericKind : SerializableGroup, TokenKind7.IKindMarker, ErrorDetail, INamed3
    {
        public static readonly NumericKind Eta = new NumericKind(StringDecoder2.GetString(1581244422));
        public static readonly NumericKind Theta = new NumericKind(StringDecoder2.GetString(1581244437));
    }
    /// <summary>
    /// Iota and Kappa use the same string ids as Lambda and Mu in ExtendedKind, yet the two classes
    /// remain distinct types.
    /// </summary>
    public sealed class WideKind : NodeGroup3, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        public static readonly WideKind Iota = new WideKind(StringDecoder2.GetString(1581245386));
        public static readonly WideKind Kappa = new WideKind(StringDecoder2.GetString(1580497591));
    }
    public sealed class ExtendedKind : NodeGroup3, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        public static readonly ExtendedKind Lambda = new ExtendedKind(StringDecoder2.GetString(1581245386));
        public static readonly ExtendedKind Mu = new ExtendedKind(StringDecoder2.GetString(1580497591));
    }
    public sealed class TaggedKind : NodeGroup3, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        public static readonly TaggedKind Nu = new TaggedKind(StringDecoder2.GetString(1581245184));
        public static readonly TaggedKind Xi = new TaggedKind(StringDecoder2.GetString(1581245205));
    }
    /// <summary>
    /// Named token that carries marker children. Names supplies its base with a fixed list of nine
    /// decoded strings through the override below.
    /// </summary>
    public sealed class ComposedToken : EnumBase, TokenKind7.IKindCarrier, Element3, INamed3
    {
        private static readonly string[] Names = new string[] {
            StringDecoder2.GetString(1581244813),
            StringDecoder2.GetString(1581244458),
            StringDecoder2.GetString(1581244471),
            StringDecoder2.GetString(1581244639),
            StringDecoder2.GetString(1581244642),
            StringDecoder2.GetString(1581244545),
            StringDecoder2.GetString(1581244580),
            StringDecoder2.GetString(1581244533),
            StringDecoder2.GetString(1581244858),
        };

        public static readonly ComposedToken Default = new ComposedToken(StringDecoder2.GetString(1580242636));
        /// <summary>
        /// Prefixed, Suffixed and Wrapped each get one marker and are sealed through Seal(), whose
        /// result is cast back through object to ComposedToken. Default and Plain carry no markers
        /// and are not sealed.
        /// </summary>
        public static readonly ComposedToken Prefixed = (ComposedToken)(object)new ComposedToken(StringDecoder2.GetString(1581244592), new TokenKind7.IKindMarker[] { PairedKind.Delta }).Seal();
        public static readonly ComposedToken Suffixed = (ComposedToken)(object)new ComposedToken(StringDecoder2.GetString(1581245251), new TokenKind7.IKindMarker[] { ShortKind.Zeta }).Seal();
        public static readonly ComposedToken Wrapped = (ComposedToken)(object)new ComposedToken(StringDecoder2.GetString(1581245292), new TokenKind7.IKindMarker[] { ShortKind.Epsilon }).Seal();
        public static readonly ComposedToken Plain = new ComposedToken(StringDecoder2.GetString(1581245310));
        /// <summary>
        /// Adds the markers to this same instance and returns it for chaining, so the receiver
        /// itself is changed, including any shared static instance.
        /// </summary>
        public ComposedToken WithParts(TokenKind7.IKindMarker[] parts)
        {
            AddChildren(parts);
            return this;
        }

        public ComposedToken Clone9()
        {
            return new ComposedToken(this);
        }

        internal override string[] __nc9d7b42e7293d60096616b39()
        {
            return Names;
        }
    }
    public sealed class FlagKind : NodeGroup3, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        public static readonly FlagKind Start = new FlagKind(StringDecoder2.GetString(1581245226));
        public static readonly FlagKind Finish = new FlagKind(StringDecoder2.GetString(1581245243));
    }

    public sealed class PositiveCount : NodeGroup3, TokenKind7.IKindMarker, ErrorDetail, INamed3 {
        /// <summary>
        /// The base constructor runs before the check, so an IndexedItem8 is built even for a count
        /// that then throws. count must be 1 or more.
        /// </summary>
        public PositiveCount(int count):
                base(StringDecoder2.GetString(1581244545), (ConfigItem)new IndexedItem8(count), Array.Empty<Argument>())
        {
            if (count <= 0) throw new ArgumentException(String.Format(StringDecoder2.GetString(1581246271), count));
        }
    }
}

/// <summary>
/// Event listener identified by a string key. Equality and hashing depend on key alone, so two
/// instances with the same key but a different session or target compare equal. key must be
/// non-null for GetHashCode and Equals.
/// </summary>
sealed class LabelledElement : ObservableModel, IEventListener {
    private readonly string key;
    private readonly EventTarget target;
    private readonly DocumentSession2 session;
    public LabelledElement(DocumentSession2 session, EventTarget target, string key){
        this.target=target;
        this.key=key;
        this.session=session;
    }
    /// <summary>
    /// Passes the key and session to the object returned by session.dzow(). Any exception is
    /// wrapped in ParseError2 and dispatched on the session's active document instead of
    /// propagating.
    /// </summary>
    public void HandleEvent(DomEvent domEvent) {
        try {
            session.dzow().__n595d9fd79f0af2cdc512a8d4 (key,session);
        } catch (Exception throwable){
            session.ActiveDocument.DispatchEvent (new ParseError2 (throwable));
        }
    }
    public override int GetHashCode ()
        => key.GetHashCode ();
    public override bool Equals (object obj)
        => IsEqualTo (obj as LabelledElement);
    private bool IsEqualTo (LabelledElement other)
        => other != null &&
           (this == other ||
            key.Equals(other.key));
    /// <summary>
    /// Reports IEventListener as the type.
    /// </summary>
    public override Type __n3f812deee7c3ee41e296e983 ()
        => typeof (IEventListener);
}
/// <summary>
/// Thin view over a Context6, plus a message and state for each evaluation. isTracking is fixed at
/// construction: it is true when fisv is non-empty or fisw is set. After the parameterless
/// constructor document is null, so members that reach into document throw NullReferenceException.
/// </summary>
internal sealed class EvaluationContext2 {
    internal bool HasFlagSet ()
        => document.fisw;
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal PropertyBagBase GetCurrentValue ()
        => document.fivk ();
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal void SetCurrentValue (PropertyBagBase value) {
        document.fitn = value;
    }
    /// <summary>
    /// Passes the change on only when tracking; otherwise it is dropped.
    /// </summary>
    public void ApplyChange (ExpressionNode2 tuple) {
        if (isTracking)
            document.fivc (tuple);
    }
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public void Reset (ElementBase value) {
        SetCurrentValue (value);
        message = null;
        state = default;
    }
    [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public bool IsActive ()
        => state != default(ResultKind2);
    public EvaluationContext2 (){
        document = null;
        isNoMargin =
            false;
        isTracking = false
        ;
    }
    public EvaluationContext2 (Context6 coroutine){
        document = coroutine;
        isNoMargin = coroutine.fiuj ().dotg ().dovw ();
        isTracking =coroutine.fisv.Length !=0|| coroutine.fisw;
    }
    private readonly bool isTracking;
    public readonly Context6 document;
    public readonly bool isNoMargin;
    public string message;
    public ResultKind2 state;
}
/// <summary>
/// Command that stores a name and an element and does nothing when its overrides run.
/// </summary>
internal sealed class EmptyCommand: ModelBase {
    public EmptyCommand(string name, ReportElement element)  {
        this.eqwd=name;
        this.target= element;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element){}
    public override void __nb8defe3c7382b964bf469f5e(){}
}
/// <summary>
/// Owns GraphicsPath2 keys with int values, plus a StyledElement3. Dispose releases both, after
/// which GetEntries returns null and AddEntry throws. The enumeration members always throw
/// InvalidOperationException.
/// </summary>
sealed class RenderQueue : PathNode2 {
    private System.Drawing.RectangleF bounds;
    private StyledElement3 owner;
    private Dictionary<GraphicsPath2, int> entries = new Dictionary<GraphicsPath2, int >();
    internal RenderQueue(){
        owner = new StyledElement3();
        bounds = System.Drawing.RectangleF.Empty;
    }
    internal override  System.Drawing.PointF GetLocation ()
        => bounds.Location;
    internal override void SetLocation (System.Drawing.PointF value) {
        bounds.Location=value;
    }
    internal override System.Drawing.RectangleF GetBounds2 ()
        => bounds;
    internal override string GetLabel (){
        return string.Empty;
    }
    /// <summary>
    /// Writes two decoded lines to standard output.
    /// </summary>
    internal override void Refresh (){
        Console.Out.WriteLine(StringDecoder2.GetString(1580687533));
        Console.Out.WriteLine(StringDecoder2.GetString(1580687523));
    }
    internal override  float GetScale ()
        =>0.0f;
    /// <summary>
    /// Returns the center of bounds: for bounds at (10, 20) sized 40 by 60, it returns (30, 50).
    /// </summary>
    internal override System.Drawing.PointF GetOffset (){
        var area =GetBounds2();
        return new System.Drawing.PointF (area.X + area.Width    / 2, area.Y +  area.Height    / 2);
    }
    internal override float GetRotation ()
        => 0.0f;
    internal override ElementFlags2 GetContext ()
        => default;
    internal override string GetTitle ()
        => string.Empty;
    internal override float GetOpacity ()
        => 1.0f;
    public override IEnumerator<GridCursor> GetEnumerator () {
        throw new InvalidOperationException(StringDecoder2.GetString(1580687536));
    }
    public override bool MoveNext () {
        throw new InvalidOperationException(StringDecoder2.GetString(1580687536));
    }
    public override void Reset () {
        throw new  InvalidOperationException(StringDecoder2.GetString(1580687536));
    }
    internal override void ApplyStyle (SizedItem item){
    }
    /// <summary>
    /// Dictionary.Add throws ArgumentException when the key is already present.
    /// </summary>
    internal void AddEntry(GraphicsPath2 key, int value) {
        GetEntries().Add(key, value);
    }
    internal StyledElement3 GetOwner()
        => owner;
    internal void SetOwner(StyledElement3 value) {
        owner = value;
    }
    internal override bool IsSelected ()
        => false;
    public override GridCursor Current {
        get {
            throw new InvalidOperationException(StringDecoder2.GetString(1580687536));
        }
    }
    internal override  float __n611c9a8794f051bcab77dcbd ()
        => 0.0f;
    internal override bool IsVisible ()
        => false;
    internal Dictionary<GraphicsPath2, int> GetEntries()
        => entries;
    /// <summary>
    /// Releases every key and the owner, then sets both fields to null; a second call finds them
    /// null and releases nothing.
    /// </summary>
    public override void Dispose () {
        if (entries!=null) {
            foreach (var it in entries.Keys)
                it.Release ();
            entries.Clear();
        }
        entries=null;
        if (null !=owner)
            owner.Release();
        owner=null;
    }
}

/// <summary>
/// Conditional expression whose three operands are fixed at construction; its value type is that of
/// the second operand.
/// </summary>
sealed class CompoundNode : Expression {
    private Expression first;
    private Expression second;
    private Expression third;
    internal CompoundNode (Expression parent, Expression currentText, Expression check){
        SetFirstOperand(parent);
        SetSecondOperand(currentText);
        SetThirdOperand(check);
    }
    public sealed override ExpressionKind Kind ()
        => ExpressionKind.Conditional;
    public override Type ValueType ()
        => GetSecondOperand().ValueType();
    internal Expression GetFirstOperand ()
        => first;
    private void SetFirstOperand (Expression value) {
        first=value;
    }
    internal Expression GetSecondOperand ()
        => second;
    private void SetSecondOperand (Expression value) {
        second=value;
    }
    internal Expression GetThirdOperand ()
        => third;
    private void SetThirdOperand (Expression value) {
        third=value;
    }
    /// <summary>
    /// Dispatches to the visitor's VisitCompound.
    /// </summary>
    protected internal override void __n8434553e4cedd6c23429b2a2 (ContentVisitor visitor){
        visitor.VisitCompound (this);
    }
}
static class ArgumentValidator {
    public static void ThrowIfNull (Object value, string name) {
        if (value == null) {
            throw new ArgumentNullException (name);
        }
    }
    /// <summary>
    /// Both null and empty strings raise ArgumentException, not ArgumentNullException.
    /// </summary>
    public static void ThrowIfNullOrEmpty (string value, string name) {
        if (String.IsNullOrEmpty (value)) {
            throw new ArgumentException (name);
        }
    }
}
