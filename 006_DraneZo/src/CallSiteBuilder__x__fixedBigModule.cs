internal sealed partial class CallSiteBuilder : ComponentBase
{
    /// <summary>
    /// The base constructor receives the static fgpl, which the static constructor has already set,
    /// because a static constructor runs before the first instance is built.
    /// </summary>
    internal CallSiteBuilder(BindingContext context, Scope scope, FunctionTable functionTable) : base(context, scope, fgpl)
    {
        // SetContext must run first, because sourceModel and dwup both read fgpm through
        // GetContext and would otherwise get the field before it is assigned.
        SetContext(new CallContext(context, scope, functionTable));
        sourceModel = GetContext();
        dwup = new Binding(GetContext(), (ValueFlags)42);
        dwuq = new Binding(CoreNames.fqat, (ValueFlags)16);
    }

    static CallSiteBuilder()
    {
        fgpl = new Descriptor(StringTable.Lookup(-1427410933));
    }

    internal CallContext GetContext()
    {
        return fgpm;
    }

    private void SetContext(CallContext context)
    {
        fgpm = context;
    }

    public override ScriptValue InvokeWithArgs(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // A plain call goes through the construct path, with thisObject passed on as the new
        // target.
        return CreateInvocation(arguments, thisObject);
    }

    public override ScriptObject CreateInvocation(ScriptValue[] arguments, ScriptValue newTarget)
    {
        return dwvq(this, newTarget, BindMode.Normal, arguments);
    }

    internal CallSiteResult CreateCallSite(CallRequest request, CallArgs args, CallOptions options)
    {
        // The checks on request.bxvr are tried in order and the first one that holds picks the
        // builder. A request passing both checks therefore takes the script path, and anything
        // else falls back to the default builder.
        if (request.bxvr.__n559c7e7db6f3a32cda17c62c())
        {
            return CreateScriptCallSite(request, args, options);
        }
        else if (request.bxvr.__n6061558c55e4904feb832faa())
        {
            return CreatePlanCallSite(request, args, options);
        }
        else
        {
            return CreateDefaultCallSite(request, args, options);
        }
    }

    private CallSite CreatePlanCallSite(CallRequest request, CallArgs args, CallOptions options)
    {
        QueryPlan plan = dwux.dwso().fdpy().ewdo();
        var callSite = dwvr(plan, request, request.bxvt(), args, options);
        // When request.bxvq is null, the same fallback string as in the other two builders is
        // used.
        callSite.dwve((ScriptValue)(request.bxvq ?? StringTable.Lookup(-1427165677)), null, false);
        return callSite;
    }

    private CallSite CreateDefaultCallSite(CallRequest request, CallArgs args, CallOptions options)
    {
        var callSite = dwvr(dwux.dwso().fdpv().fgpn(), request, request.bxvt(), args, options);
        var text = request.bxvq ?? StringTable.Lookup(-1427165677);
        callSite.dwve((ScriptValue)text, null, false);
        // Only the default builder makes this dwvl call after setting the name.
        callSite.dwvl(true, null);
        return callSite;
    }

    private CallSite CreateScriptCallSite(CallRequest request, CallArgs args, CallOptions options)
    {
        // Kind 1 is chosen when request.bxvs() or agnb.arbb is true, and kind 2 otherwise; the
        // other builders take the kind from request.bxvt() instead.
        var kind = (CallKind)(request.bxvs() || agnb.arbb ? 1 : 2);
        string name;
        if (request.bxvr.__n080961b3e16e0664750951d9() == null)
        {
            name = StringTable.Lookup(-1427165677);
        }
        else
        {
            name = request.bxvr.__n080961b3e16e0664750951d9().bqsj() ?? StringTable.Lookup(-1427165677);
        }
        var callSite = dwvr(dwux.dwso().fdro().fqkc(), request, kind, args, options);
        callSite.dwve((ScriptValue)name, null, false);
        EvaluationScope scope = ScriptObject.agom(agnb, dwux.dwso().fdro().fqkc().epvt());
        callSite.agod(ResultKeys.cafn, new Binding(scope, (ValueFlags)4));
        return callSite;
    }
}
