/// <summary>
/// Abstract base that turns an Element3 into an IPageRenderer; subclasses supply Evaluate.
/// </summary>
internal abstract class ElementEvaluator
{
    internal abstract IPageRenderer Evaluate(Element3 element);
}
