/// <summary>
/// Orders operands by evaluating a configured function on the pair and taking the sign of its
/// numeric result.
/// </summary>
[System.Serializable]
internal sealed class SortComparer : System.Collections.Generic.IComparer<Operand> {
    private CallInfo context;
    private PropertySpec options;

    public SortComparer(CallInfo callInfo, PropertySpec spec) {
        SetContext(callInfo);
        SetOptions(spec);
    }

    public CallInfo Context() {
        return context;
    }

    public void SetContext(CallInfo value) {
        context = value;
    }

    public PropertySpec Options() {
        return options;
    }

    public void SetOptions(PropertySpec value) {
        options = value;
    }

    public int Compare(Operand x, Operand y) {
        // The shared context is reconfigured on every call, so its function and result reflect
        // only the latest comparison.
        Context().SetFunction(Options());
        var arguments = new System.Collections.Generic.List<TypeNode>();
        arguments.Add(new PreprocessorNode(x, System.TypeCode.Object));
        arguments.Add(new PreprocessorNode(y, System.TypeCode.Object));
        new ArgumentSequence(arguments).Accept(Context());
        // Sign maps results such as -3.5, 0 and 2 to -1, 0 and 1.
        return System.Math.Sign(Context().GetResult().AsDouble());
    }
}
