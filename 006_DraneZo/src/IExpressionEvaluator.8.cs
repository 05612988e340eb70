/// <summary>
/// Evaluates against a graphics context and a content renderer, returning an IReaderSession.
/// </summary>
[Reveal(RevealOrder.Directive)]
internal interface IExpressionEvaluator
{
    IReaderSession Evaluate(IGraphicsContext3 context, ContentRenderer renderer);
}
