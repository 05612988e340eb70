/*
 * Wraps one script value as an expression segment that answers to a single name. The constructor
 * creates a binder from the context and the state's session and keeps it in the inherited summary
 * field; CountTokens declares each name in it as undefined, while ParseSegment and CreateCopy both
 * define the return-value entry as the stored value. CreateCopy does this inside a request on the
 * context, then builds a promise capability and returns its first part.
 */
using System.Text;
using System.Collections.Generic;

internal sealed class NameSegment : ExpressionBase2 {
    private readonly ScriptValue2 initialValue;

    /// <summary>
    /// Holds one name; GetNames hands out this same list, so changes made through it also change
    /// what FindEntry accepts.
    /// </summary>
    private readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> {
        StringDecoder2.GetString(1580708682)
    };

    internal NameSegment(Context6 scope, ContextState state, ScriptValue2 value, string source) : base(scope, state, source) {
        initialValue = value;
        summary = BinderFactory.Create(context, state.GetSession());
    }

    public override System.Collections.Generic.List<string> GetNames(System.Collections.Generic.List<CyclicModule> modules = null) {
        var self = this;
        System.Collections.Generic.List<string> result = self.names;
        return result;
    }

    internal override CompositeKey2 FindEntry(string name, System.Collections.Generic.List<NamedReference6> references = null) {
        var self = this;
        System.Collections.Generic.List<string> list = self.names;
        string key = name;
        if (list.Contains(key)) {
            return new CompositeKey2(this, name);
        }

        return null;
    }

    public override void Reset() {
    }

    public override ScriptValue2 CreateCopy() {
        DataValueBase registry = summary;
        ContextState state = owner;
        NameSegment segment = this;
        var request = new RenderRequest(segment, summary, registry, null, state, null, null);
        // The return-value definition sits between BeginRequest and EndRequest, so it is made
        // while this segment's request is active.
        context.BeginRequest(request);
        summary.Define(WellKnownKeys.ReturnValue, initialValue, true);
        context.EndRequest();
        var pcGenerator = PromiseConstructor.CreateCapability(context, owner.GetConfig().GetPrototype());
        // ReportError is called on the capability's second part with undefined and no arguments
        // before the first part is returned.
        pcGenerator.GetSecond().ReportError(ScriptValue2.Undefined, System.Array.Empty<ScriptValue2>());
        return pcGenerator.GetFirst();
    }

    protected internal override int CountTokens(System.Collections.Generic.Stack<CyclicModule> stack, int count) {
        foreach (string item in names) {
            summary.AssignName((CachedString)item, false);
            summary.Bind((CachedString)item, ScriptValue2.Undefined);
        }

        return count;
    }

    protected internal override GraphicsState6 ParseSegment(System.Collections.Generic.Stack<CyclicModule> stack, int index, ref int position) {
        var self = this;
        summary.Define(WellKnownKeys.ReturnValue, self.initialValue, true);
        // Returns a Normal result whose value is the index converted to ScriptValue2; position is
        // not advanced.
        GraphicsState6 result = new GraphicsState6(ResultKind2.Normal, (ScriptValue2)index, (PropertyBagBase)new IdentifierExpression2(string.Empty));
        return result;
    }
}
