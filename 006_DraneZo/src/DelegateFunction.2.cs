/// <summary>
/// Wraps a delegate as a script function object: Evaluate hands the delegate only the this value,
/// ignores the argument array, and returns whatever the delegate returns.
/// </summary>
internal sealed class DelegateFunction : FunctionBase {
    private readonly System.Func<ScriptValue, ScriptValue> function;
    public DelegateFunction(EvaluationContext2 context, System.Func<ScriptValue, ScriptValue> function) : base(context, context.fvnw(), FunctionName, Arity.Two, JsValueKind.Function) {
        this.function = function;
    }
    private static readonly StringValue FunctionName = new StringValue(StringTable2.GetString2(2122181234));
    public override ScriptValue Evaluate(ScriptValue thisObject, ScriptValue[] arguments) {
        return function.Invoke(thisObject);
    }
}
