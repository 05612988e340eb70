/// <summary>
/// Wraps another visitor and passes each visit call straight to it, with every argument unchanged.
/// A subclass can then override only the calls it wants to alter and inherit plain delegation for
/// the rest. The constructor is protected, so instances come only from subclasses. The wrapped
/// visitor is handed to the base constructor and also kept in a field for forwarding. No override
/// does any work before or after its forwarded call, so the wrapper changes behaviour only through
/// what its subclasses override.
/// </summary>
internal class ForwardingWrapper : BaseVisitor {
    /// <summary>
    /// This is the target of every forwarded call. It is set once in the constructor and never
    /// replaced, so a subclass that overrides a method and still wants the default behaviour can
    /// call the base override, which reaches this visitor.
    /// </summary>
    private readonly BaseVisitor inner;
    /// <summary>
    /// The visitor goes to the base constructor as well as into the field, but the overrides below
    /// use only the field.
    /// </summary>
    protected ForwardingWrapper(BaseVisitor visitor) : base(visitor) {
        inner = visitor;
    }
    /// <summary>
    /// Paint state has a forward and a reverse variant, and each is delegated separately. A
    /// subclass that overrides one direction still gets plain forwarding for the other.
    /// </summary>
    public override void ForwardPaintState(StyleSheet sheet, ProcessingScope scope) {
        inner.ForwardPaintState(sheet, scope);
    }
    public override void ForwardPaintStateReverse(StyleSheet sheet, ProcessingScope scope) {
        inner.ForwardPaintStateReverse(sheet, scope);
    }
    public override void ForwardIndexedFirst(ICssRuleList rules, int index, ProcessingScope scope) {
        inner.ForwardIndexedFirst(rules, index, scope);
    }
    public override void ForwardIndexedSecond(ICssRuleList rules, int index, ProcessingScope scope) {
        inner.ForwardIndexedSecond(rules, index, scope);
    }
    public override void ForwardShapeA(ICssCharsetRule rule, ProcessingScope scope) {
        inner.ForwardShapeA(rule, scope);
    }
    public override void ForwardShapeB(ICssCounterStyleRule rule, ProcessingScope scope) {
        inner.ForwardShapeB(rule, scope);
    }
    public override void ForwardLayerA(ItemRecord item, ProcessingScope scope) {
        inner.ForwardLayerA(item, scope);
    }
    public override void ForwardLayerB(ItemRecord item, ProcessingScope scope) {
        inner.ForwardLayerB(item, scope);
    }
    public override void ForwardBrushA(ICssImportRule rule, ProcessingScope scope) {
        inner.ForwardBrushA(rule, scope);
    }
    public override void ForwardPenA(ICssKeyframesRule rule, ProcessingScope scope) {
        inner.ForwardPenA(rule, scope);
    }
    public override void ForwardPenB(ICssKeyframesRule rule, ProcessingScope scope) {
        inner.ForwardPenB(rule, scope);
    }
    public override void ForwardTextA(ICssKeyframeRule rule, ProcessingScope scope) {
        inner.ForwardTextA(rule, scope);
    }
    public override void ForwardTextB(ICssKeyframeRule rule, ProcessingScope scope) {
        inner.ForwardTextB(rule, scope);
    }
    public override void ForwardImageA(ICssMediaRule rule, ProcessingScope scope) {
        inner.ForwardImageA(rule, scope);
    }
    public override void ForwardImageB(ICssMediaRule rule, ProcessingScope scope) {
        inner.ForwardImageB(rule, scope);
    }
    public override void ForwardPathA(ICssMarginRule rule, ProcessingScope scope) {
        inner.ForwardPathA(rule, scope);
    }
    public override void ForwardPathB(ICssMarginRule rule, ProcessingScope scope) {
        inner.ForwardPathB(rule, scope);
    }
    public override void ForwardGroupA(ICssPageRule rule, ProcessingScope scope) {
        inner.ForwardGroupA(rule, scope);
    }
    public override void ForwardGroupB(ICssPageRule rule, ProcessingScope scope) {
        inner.ForwardGroupB(rule, scope);
    }
    public override void ForwardClipA(ICssStyleRule rule, ProcessingScope scope) {
        inner.ForwardClipA(rule, scope);
    }
    public override void ForwardClipB(ICssStyleRule rule, ProcessingScope scope) {
        inner.ForwardClipB(rule, scope);
    }
    public override void ForwardMaskA(MaskNode mask, ProcessingScope scope) {
        inner.ForwardMaskA(mask, scope);
    }
    /// <summary>
    /// The text-run calls differ only in their extra arguments: a second index, a name, or a name
    /// plus a flag. Each passes those arguments through in the order they arrive.
    /// </summary>
    public override void ForwardTextRunA(ICssStyleDeclaration declaration, int index, ProcessingScope scope) {
        inner.ForwardTextRunA(declaration, index, scope);
    }
    public override void ForwardTextRunB(ICssStyleDeclaration declaration, int index, int secondIndex, ProcessingScope scope) {
        inner.ForwardTextRunB(declaration, index, secondIndex, scope);
    }
    public override void ForwardTextRunNamed(ICssStyleDeclaration declaration, int index, ProcessingScope scope, string name) {
        inner.ForwardTextRunNamed(declaration, index, scope, name);
    }
    public override void ForwardTextRunFlagged(ICssStyleDeclaration declaration, int index, ProcessingScope scope, string name, bool flag) {
        inner.ForwardTextRunFlagged(declaration, index, scope, name, flag);
    }
    public override void ForwardTextRunC(ICssStyleDeclaration declaration, int index, ProcessingScope scope) {
        inner.ForwardTextRunC(declaration, index, scope);
    }
    public override void ForwardRunA(CssValueList values, int index, ProcessingScope scope) {
        inner.ForwardRunA(values, index, scope);
    }
    public override void ForwardRunB(CssValueList values, int index, ProcessingScope scope) {
        inner.ForwardRunB(values, index, scope);
    }
    public override void ForwardStrokeA(StrokeNode stroke, ProcessingScope scope) {
        inner.ForwardStrokeA(stroke, scope);
    }
    public override void ForwardFillA(CssColorValue color, ProcessingScope scope) {
        inner.ForwardFillA(color, scope);
    }
    public override void ForwardEffectA(RawCssValue value, ProcessingScope scope) {
        inner.ForwardEffectA(value, scope);
    }
    public override void ForwardEffectB(ColorParser parser, ProcessingScope scope) {
        inner.ForwardEffectB(parser, scope);
    }
    /// <summary>
    /// The name is forwarded unchanged, including null or empty values, because no check is made
    /// here.
    /// </summary>
    public override void ForwardNamedItem(string name, ProcessingScope scope) {
        inner.ForwardNamedItem(name, scope);
    }
}
