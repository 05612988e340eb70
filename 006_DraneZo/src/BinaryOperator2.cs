/// <summary>
/// Pairs two ScriptSession operands, allows binding only to the compact font format, and supplies a
/// FontMerger over both as its binder.
/// </summary>
internal sealed class BinaryOperator2 : BinaryOperatorBase2<ScriptSession> {
    public BinaryOperator2(ScriptSession a, ScriptSession b) : base(a, b) {
        bindingList = new FontFormat[]{FontFormat.CompactFontFormat};
    }
    protected override IBuilderFactory2<ScriptSession> CreateBinder() {
        return new FontMerger(left, right);
    }
}
