/// <summary>
/// Array node exposing four double edges, left, top, right and bottom, each with a getter and a
/// setter.
/// </summary>
internal interface IBounds : IPdfArray, IDocumentNode, System.Collections.Generic.IEnumerable<IDocumentNode>, System.Collections.IEnumerable, INodeBase {
    double Left();
    void SetLeft(double value);
    double Top();
    void SetTop(double value);
    double Right();
    void SetRight(double value);
    double Bottom();
    void SetBottom(double value);
}
