/// <summary>
/// Enumerable item list of document objects that also carries four read-write double bounds:
/// minimum and maximum width, and minimum and maximum height. Nothing in the contract ties a
/// minimum to its maximum.
/// </summary>
internal interface IPropertyCollection : IItemList3, IDocumentObject, System.Collections.Generic.IEnumerable<IDocumentObject>, System.Collections.IEnumerable, INodeBase {
    double GetMinWidth();
    void SetMinWidth(double value);
    double GetMaxWidth();
    void SetMaxWidth(double value);
    double GetMinHeight();
    void SetMinHeight(double value);
    double GetMaxHeight();
    void SetMaxHeight(double value);
}
