/// <summary>
/// A four-argument expression: converts each of args[0] to args[3] with the same accessor and
/// passes the results, in order, to ChildList.ahkc.
/// </summary>
internal sealed class FormulaFunctionTwenty : ExpressionBase {
    public override int GetArity() {
        return 4;
    }
    public override IBlendResult Evaluate(IBlendResult[] args, RenderContext5 context) {
        return ChildList.ahkc(args[0].__nc8564fb7cf7f676737687b1b(), args[1].__nc8564fb7cf7f676737687b1b(), args[2].__nc8564fb7cf7f676737687b1b(), args[3].__nc8564fb7cf7f676737687b1b());
    }
}
