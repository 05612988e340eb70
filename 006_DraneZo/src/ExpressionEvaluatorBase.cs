/// <summary>
/// Abstract evaluator whose one internal method turns three inputs into an IDocumentInfo.
/// </summary>
internal abstract class ExpressionEvaluatorBase
{
    internal abstract IDocumentInfo Evaluate(ICompressionFactory p0, plo p1, tfa p2);
}
