/*
 * Exposes an Action<T0> as a member that scripts can call. InvokeAction converts at most the first
 * script argument to a CLR object, passes it to the action, and returns a ScriptValue2 built from
 * fkmm() and null. When T0 is Action and that argument is a Func taking a target and an argument
 * array, the action gets a parameterless Action instead, which calls the Func with
 * ScriptValue2.dpwy and an empty array.
 */
namespace DraneZo;

using System;

internal sealed class DelegateBridge<T0> : BindingResult2
{
    private readonly Action<T0> action;

    public DelegateBridge(Action<T0> action, Context6 context)
        : base(context, context.fiuc(), new InternedText(StringDecoder2.GetString(1580458527)), (Priority2)2, (ScriptValueType)4)
    {
        this.action = action;
        fkmo(context.fiuc().dasf().glyu().havv());
    }

    public override ScriptValue2 InvokeAction(ScriptValue2 target, ScriptValue2[] args)
    {
        DelegateState state = new DelegateState();
        // Extra arguments are ignored; with no arguments, values[0] stays null and the action
        // receives default(T0).
        int count = Math.Min(1, args.Length);
        object[] values = new object[1];
        for (int i = 0; i < count; i++)
        {
            values[i] = args[i].__ndfbeef559bddcc1ea6dd1dad();
        }

        state.Callback = values[0] as Func<ScriptValue2, ScriptValue2[], ScriptValue2>;
        if (state.Callback != null && typeof(T0) == typeof(Action))
        {
            object wrapped = new Action(state.InvokeWithEmptyArgs);
            action((T0)wrapped);
            return ScriptValue2.dpxi(fkmm(), null);
        }

        action(values[0] == null ? default(T0) : (T0)values[0]);
        return ScriptValue2.dpxi(fkmm(), null);
    }

    private sealed class DelegateState
    {
        public Func<ScriptValue2, ScriptValue2[], ScriptValue2> Callback;

        internal void InvokeWithEmptyArgs()
        {
            ScriptValue2 result = Callback(ScriptValue2.dpwy, new ScriptValue2[0]);
        }
    }
}
