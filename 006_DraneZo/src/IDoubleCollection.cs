/// <summary>
/// A node list that adds four get/set pairs reading and writing doubles named First through Fourth.
/// </summary>
internal interface IDoubleCollection : INodeList, IPdfNode, System.Collections.Generic.IEnumerable<IPdfNode>, System.Collections.IEnumerable, IDocumentNode {
    double GetFirst();
    void SetFirst(double value);
    double GetSecond();
    void SetSecond(double value);
    double GetThird();
    void SetThird(double value);
    double GetFourth();
    void SetFourth(double value);
}
