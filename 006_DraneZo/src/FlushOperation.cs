/// <summary>
/// Stack operation that takes the top value as a Directive and flushes it with Flush2.
/// </summary>
[System.Serializable]
internal sealed class FlushOperation : Command2 {
    private bool initialized;

    public FlushOperation() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetDisplayName() {
        return StringTable5.Lookup(-845029357);
    }

    private void InitializeTypes() {
        coxn = new System.Type[] { typeof(Directive) };
    }

    public override bool Execute(EvalStack ctx) {
        Directive p1 = ctx.PeekAsEventValue();

        try {
            p1.Flush2();
        } catch (System.IO.IOException) {
            // An IOException is reported on the evaluation context instead of escaping; any other
            // exception still propagates.
            DocumentItem.ReportError(ctx, new ErrorInfo());
        }

        return true;
    }
}
