/*
 * A script object holding a parent reference that exposes one built-in function. That function
 * returns its receiver unchanged. InvokeMethod requires the receiver to be a ResolvedSymbol and
 * returns the array object that symbol produces.
 */
using System;

internal class ModuleBase :
    ProxyBase2
{
    #region constructors

    internal ModuleBase(Context6 page, ContextState context, ProxyBase2 parent) : base(page, context)
    {
        fkmh = parent;
    }

    #endregion

    protected override void InitializeProperties()
    {
        ExportTable dic = new ExportTable(1);
        // The table has one entry: Builtin04 bound to a callback taking zero declared arguments
        // that returns its receiver.
        dic[NameRegistry3.Builtin04] = new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1579487282), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(ReturnReceiver), 0, BindingFlags2.Function), true, false, true);
        fkmw(dic);
    }

    private static ScriptValue2 ReturnReceiver(ScriptValue2 receiver, ScriptValue2[] arguments) => receiver;

    internal ScriptValue2 InvokeMethod(ScriptValue2 receiver, ScriptValue2[] arguments)
    {
        ResolvedSymbol symbol = receiver as ResolvedSymbol;
        // Receivers of any other type are reported through ThrowNotAllowed with the current
        // context state.
        if (symbol == null)
        {
            ContextState state = AppHost.fiuc();
            ThrowHelper2.ThrowNotAllowed(state, null);
        }
        ArrayObject result;
        symbol.__n283e79648df7f6abffb7c979(out result);
        return result;
    }
}
