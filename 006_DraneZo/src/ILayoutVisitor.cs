/// <summary>
/// Visitor with one callback for wae blocks and one for pst runs.
/// </summary>
internal interface ILayoutVisitor {
    void VisitBlock(wae block);
    void VisitRun(pst run);
}
