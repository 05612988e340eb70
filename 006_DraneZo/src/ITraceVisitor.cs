/// <summary>
/// Visitor with overloads for ttm, wd and yge.ygg items.
/// </summary>
internal interface ITraceVisitor {
    void Visit(ttm item);
    void Visit(wd item);
    void Visit(yge.ygg item);
}
