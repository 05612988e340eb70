/// <summary>
/// Visitor with a single Visit call taking a gvi item.
/// </summary>
internal interface IVisitor8 {
    void Visit(gvi item);
}
