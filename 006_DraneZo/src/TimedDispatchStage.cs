internal sealed partial class TimedDispatchStage : ContextHost
{
    /// <summary>
    /// Keeps the timeout that ankp later passes to TaskDispatcher.bydc.
    /// </summary>
    internal TimedDispatchStage(akw owner, System.TimeSpan dispatchTimeout) : base(owner) => timeout = dispatchTimeout;

    /// <summary>
    /// Runs state.azww first, then emits a Start event when tracing is enabled and calls addu when
    /// mqp.ddlx().bcdr() holds.
    /// </summary>
    internal override void azww(ExecutionState state)
    {
        state.azww(adfo());
        gwn tracing = ((RequestContext)adfo().Context).anjw<gwn>();
        if (tracing.bvto()) tracing.bvtq().fnxx().amwe(string.Empty).asfk(new wyu(StringTable.ypf(1421873861), owj.Op, xju.Start));
        if (mqp.ddlx().bcdr()) mqp.ddlx().bcdv().addu();
    }

    /// <summary>
    /// Undoes azww and ankp: it emits the Stop event and calls addw, then runs state.aqng. It
    /// disposes the activeTask that ankp created, calls dkcs again, and ends with
    /// TaskDispatcher.bydb.
    /// </summary>
    internal override void aqng(ExecutionState state)
    {
        gwn tracing = ((RequestContext)adfo().Context).anjw<gwn>();
        if (tracing.bvto()) tracing.bvtq().fnxx().amwe(string.Empty).asfk(new wyu(StringTable.ypf(1421873861), owj.Op, xju.Stop));
        if (mqp.ddlx().bcdr()) mqp.ddlx().bcdv().addw();
        state.aqng();
        activeTask.Dispose();
        ((RequestContext)adfo().Context).anjw<vmt>().dkcs(adfo());
        adfo().aiym().TaskDispatcher.bydb();
    }

    /// <summary>
    /// Passes timeout to TaskDispatcher.bydc, builds a scope and stores a new pld as activeTask. It
    /// then wraps each foj from aqlm in a cih with the given parent, keeping their order.
    /// </summary>
    internal override System.Collections.Generic.IEnumerable<iki> ankp(ExecutionState state, ContextHost parent)
    {
        adfo().aiym().TaskDispatcher.bydc(timeout);
        hqx scope = uza.frxi(state.adfs(), adfo());
        activeTask = new pld(adfo().aiym(), scope);
        ((RequestContext)adfo().Context).anjw<vmt>().dkcs(adfo());
        foj[] items = ((RequestContext)adfo().Context).anjw<bul>().aqlm(adfo(), scope);
        iki[] result = new iki[items.Length];
        for (int index = 0; index < items.Length; index++) result[index] = new cih(items[index], parent);
        return result;
    }
}
