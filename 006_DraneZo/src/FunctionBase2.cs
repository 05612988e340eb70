/*
 * Abstract evaluator over script values: subclasses implement Evaluate, and ReportError raises a
 * not-allowed error through ThrowHelper2 with a message that embeds the callee's name.
 */
#pragma warning disable
internal abstract partial class FunctionBase2 : BindingResult2, IRequestResolver
{
    public abstract ArrayObject Evaluate(ScriptValue2[] arguments, ScriptValue2 target);

    public override ScriptValue2 ReportError(ScriptValue2 target, ScriptValue2[] arguments)
    {
        ThrowHelper2.ThrowNotAllowed(Context, string.Format(StringDecoder2.GetString(1579484436), Callee.GetName()));
        return null;
    }
}
#pragma warning restore
