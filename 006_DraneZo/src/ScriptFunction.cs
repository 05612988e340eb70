/*
 * Binds a named member by forwarding the name, target and operands to a stored TokenCallback.
 */
using System.Linq.Expressions;

internal sealed class ScriptFunction : PropertySpec
{
    private IRenderContext3 context;

    private TokenCallback callback;

    private string memberName;

    private object binderData;

    public ScriptFunction(IRenderContext3 name, string args, ScriptValue binder, TokenCallback action, string mName, object binderData)
        : base(binder)
    {
        context = name;
        SetName(args);
        callback = action;
        memberName = mName;
        this.binderData = binderData;
    }

    public override Operand Bind(CallInfo memberLazy, VariableScope target, Operand[] errorSuggestion)
    {
        // A target with no value is replaced by the scope resolved from looking up the stored
        // member name, and the callback gets that scope instead. The callback's result is both
        // stored on the call info and returned.
        if (target.GetValue() == null)
        {
            target = target.Lookup(memberName).Resolve();
        }
        Operand result = callback(GetName(), target, errorSuggestion);
        memberLazy.SetResult(result);
        return result;
    }
}
