/// <summary>
/// Path segment function with a kind, a domain, a range, input and output counts, and evaluation of
/// an array or a single double.
/// </summary>
internal interface IPathSegment : IDrawingContext, IDocumentNode2, IDocumentNode
{
    SegmentKind GetKind();
    double[] GetDomain();
    double[] GetRange();
    int GetInputCount();
    int GetOutputCount();
    double[] Evaluate(double[] input);
    double Evaluate(double input);
}
