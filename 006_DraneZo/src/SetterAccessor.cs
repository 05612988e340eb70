/*
 * A binding result that runs a stored setter with the target and the first argument, then returns
 * ScriptValue2.dpwz.
 */
using System;

internal sealed class SetterAccessor : BindingResult2 {
    readonly Action<ScriptValue2, ScriptValue2> setter;

    public SetterAccessor(Context6 context, Action<ScriptValue2, ScriptValue2> setter)
        : base(context, context.fiuc(), name) {
        this.setter = setter;
    }

    static readonly InternedText name = new InternedText(StringDecoder2.GetString(1580438273));

    public override ScriptValue2 Apply(ScriptValue2 target, ScriptValue2[] arguments) {
        // An empty arguments array throws IndexOutOfRangeException before the setter runs.
        this.setter(target, arguments[0]);
        return ScriptValue2.dpwz;
    }
}
