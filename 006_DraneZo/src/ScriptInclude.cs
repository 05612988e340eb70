using System;

/// <summary>
/// Stores a value in the resolver under the include's tag, then runs the optional script against
/// that value.
/// </summary>
internal class ScriptInclude : ResolverBase2 {
    private readonly string tag;
    private readonly string script;
    private readonly object value;

    public ScriptInclude(string tag) {
        this.tag = tag;
    }
    public ScriptInclude(string tag, string script) : this(tag) {
        this.script = script;
    }
    public ScriptInclude(string tag, object value) : this(tag) {
        this.value = value;
    }
    public ScriptInclude(string tag, object value, string script) : this(tag, value) {
        this.script = script;
    }
    protected void StoreValue(Operand operand) {
        RenderContext2 resolver = GetResolver();
        string key = GetTag();
        resolver[key] = operand;
    }
    public override void Execute() {
        Operand result;
        // If no value is given, the result comes from the resolver's namespaces instead.
        if (value != null) {
            result = GetResolver().ResolveService(value.GetType()).GetInstance(value);
        } else {
            result = GetResolver().GetNamespaces().frgq();
        }
        // The value is stored before the script runs, so the script can see it through the
        // resolver.
        StoreValue(result);
        if (!string.IsNullOrEmpty(script)) {
            // Any exception from parsing or running the script is swallowed, and the stored value
            // stays in place.
            try {
                VisitableNode6 node = ScriptContext2.ekfx(script, false);
                if (node != null) {
                    node.__n8434553e4cedd6c23429b2a2(new ltu((ScriptValue)(object)result, GetResolver()));
                }
            } catch (Exception) {
            }
        }
    }
    public override string GetTag() {
        return tag;
    }
}
