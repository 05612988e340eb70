/*
 * Adapts an ExecutionContext to the ScriptHostBase operations: binding names, parsing expression
 * text, evaluating the parsed result, name queries and typed message receivers. Parsing and
 * evaluation each open a ScopeManager scope tied to the creation context and dispose the slot
 * taken from that context in a finally block, so the slot is released even when the work throws.
 * Evaluate accepts only parse results that are ResultWrapper instances.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ExpressionBinder : ScriptHostBase {
    private readonly ExecutionContext context;
    private readonly Adapter adapter;

    public ExpressionBinder(ExecutionContext a) {
        context = a;
        // The adapter holds this binder and is what GetScope returns and what turns a parsed node
        // into a result.
        adapter = new Adapter(this);
    }

    /// <summary>
    /// Created once and shared by Lookup; LookupWithContext builds its own options so this instance
    /// is never changed.
    /// </summary>
    private static readonly ParseOptions2 defaultOptions = CreateOptions();

    public override void Bind(string a, object b) {
        // A value that is not a Value2 throws InvalidCastException here.
        context.alew(a, (Value2) b);
    }

    public override void SetContext(BrushBase4 a) {
        ArgumentNode d = context.alej().agqk();
        // Copies each key and flagged value from the collection of the action found for the
        // brush's key into node d, then stores d back on the brush.
        foreach (System.Collections.Generic.KeyValuePair<Value2, FlaggedValue> pair in ((ActionBase4) d.dhcj((Value2) a.fjtn().dgcb().__n66c50a9713a01a8922d97bdf())).boca()
            .__nf5fa1f2a3290267b65ff55b4()) {
            d.bodq(pair.Key, pair.Value);
        }

        a.fjtn().dgcc(d);
    }

    public override void SetBindings(
        System.Collections.Generic.Dictionary<string, ElementOwner> a) {
        System.Collections.Generic.List<NodeItem> b =
            new System.Collections.Generic.List<NodeItem>(a.Count);
        foreach (ElementOwner f in a.Values) {
            NodeItem e = new NodeItem(f, context);
            b.Add(e);
            context.alej().agqk().bods((Value2) f.__n66c50a9713a01a8922d97bdf(), e, true,
                false, true);
        }

        // ahlu runs only after every NodeItem has been registered, so each call sees all bindings
        // in place.
        b.ForEach(g => { g.ahlu(); });
    }

    public override ParseResult2 Lookup(string a, CreationContext b) {
        return ParseExpression(a, defaultOptions, b);
    }

    public override ParseResult2 LookupWithContext(
        string a, ParseSettings b, CreationContext c) {
        ParseOptions2 d = CreateOptions();
        d.btgu(b.gorc());
        return ParseExpression(a, d, c);
    }

    public override ValueNode3 __n3a99c5e15bf0c9b3edde846d() {
        return new ReaderWrapper(context.alet());
    }

    public override void Invoke(object a, object b,
        params object[] c) {
        Value2[] d = new Value2[c.Length];
        // Each argument, and the target b below, is converted through Value2.dhcg before a is
        // called as an IPathMerger.
        for (int e = 0; e < c.Length; e++) d[e] = Value2.dhcg(context, c[e]);
        ((IPathMerger) a).__n09f3cffb8e3bc9940e116a6a(Value2.dhcg(context, b), d);
    }

    public override string
        GetQualifiedName(string a) {
        // The cast throws if agqk returns something other than a QueryEngine; the engine is both
        // the receiver and the first argument.
        QueryEngine d = (QueryEngine) context.alej().agqk();
        QueryEngine e = d;
        Value2[] f = new Value2[1];
        f[0] = context.alej().agqi().emjr().__neade60724acc4f1ed67bb07f(new PooledString(a));
        // Differs from ResolveName only in calling fmrm instead of fmrp with the same
        // single-element argument.
        return d.fmrm(e, f).ToString();
    }

    public override
        string ResolveName(string a) {
        QueryEngine d = (QueryEngine) context.alej().agqk();
        QueryEngine e = d;
        Value2[] f = new Value2[1];
        f[0] = context.alej().agqi().emjr().__neade60724acc4f1ed67bb07f(new PooledString(a));
        return d.fmrp(e, f).ToString();
    }

    public override
        IMessageReceiver<T> GetService<T>() {
        return TypedEmitter<T>.Create<T>(context);
    }

    public override ValueNode3 GetProperty(string a) {
        return new ReaderWrapper(new LookupService(context).bgnh(a));
    }

    public override object Evaluate(ParseResult2 a, CreationContext b) {
        using (ScopeManager.bill(new System.Action<int>(b.gqyl().dwri))) {
            // The slot may be null, which the finally block allows for.
            SlotValue d = b.gqyk().grhc();
            try {
                // Throws InvalidCastException for a parse result made outside this class's
                // wrapper.
                DeclarationNode2 c = ((ResultWrapper) a).GetValue();
                return context.alfa(c).__nbad25f458777881a9093bb20();
            } finally {
                if (d != null) ((System.IDisposable) d).Dispose();
            }
        }
    }

    public override object EvaluateName(string a, CreationContext b) {
        // Parses with the default options and evaluates under the same creation context.
        return Evaluate(Lookup(a, b), b);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ActionScheduler GetScope() {
        return adapter;
    }

    private ParseResult2 ParseExpression(string a, ParseOptions2 b, CreationContext c) {
        using (ScopeManager.bill(new System.Action<int>(c.gqyl().dwrh))) {
            SlotValue e = c.gqyk().grhd();
            try {
                // Parses the whole text with no extra context argument and false for the last
                // flag.
                DeclarationNode2 g = new ParseSession(b).bfmr(a, null, false);
                return adapter.dhhn(g);
            } finally {
                if (e != null) ((System.IDisposable) e).Dispose();
            }
        }
    }

    private static ParseOptions2 CreateOptions() {
        ParseOptions2 b = new ParseOptions2();
        b.btgu(false);
        return b;
    }

    private sealed class ResultWrapper : ParseResult2 {
        public ResultWrapper(DeclarationNode2 a) {
            value = a;
        }

        public DeclarationNode2 GetValue() {
            return value;
        }

        private readonly DeclarationNode2 value;
    }

    /// <summary>
    /// Receives values and forwards them, converted to Value2, to the callback set the context
    /// supplies: typed values go to OnUpdate and untyped ones to OnComplete. The wrapped value is
    /// the callbacks' target.
    /// </summary>
    private sealed class TypedEmitter<T> : ReaderWrapper, IMessageReceiver<T> {
        private readonly ExecutionContext context;
        private readonly CallbackSet callbacks;

        private TypedEmitter(ExecutionContext a, CallbackSet b) : base(b.GetTarget()) {
            callbacks = b;
            context = a;
        }

        public static ExpressionBinder.TypedEmitter<T> Create<T>(ExecutionContext a) {
            return new TypedEmitter<T>(a, a.alfd());
        }

        public void __ncaf49d441d68a3cf15833184(T c) {
            callbacks.GetOnUpdate()(Value2.dhcg(context, c));
        }

        public void Receive(object c) {
            callbacks.GetOnComplete()(Value2.dhcg(context, c));
        }

        public override object __nbad25f458777881a9093bb20() {
            return callbacks.GetTarget();
        }
    }
}
