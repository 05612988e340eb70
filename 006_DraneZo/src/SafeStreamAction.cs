/// <summary>
/// Action taking a single Directive operand and resetting it. An IOException from Reset is reported
/// as an ErrorInfo error rather than thrown, while other exceptions still propagate.
/// </summary>
[System.Serializable]
internal sealed class SafeStreamAction : Command2 { 
    private bool initialized;

    public SafeStreamAction() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string ActionName() {
        return StringTable5.Lookup(-844233513);
    }

    private void InitializeTypes() {
        coxn = new System.Type[] {
            typeof(Directive)
        };
    }

    public override bool Execute(EvalStack stack) {
        Directive directive = stack.PeekAsEventValue();
        try {
            directive.Reset();
        }
        catch (System.IO.IOException) {
            EvalStack target = stack;
            ErrorInfo error = new ErrorInfo();
            DocumentItem.ReportError(target, error);
        }
        // Returns true whether or not Reset failed.
        return true;
    }
}
