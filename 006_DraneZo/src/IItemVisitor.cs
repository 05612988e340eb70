/// <summary>
/// Visitor with one void Visit overload for each of VisitItem1 through VisitItem7.
/// </summary>
internal interface IItemVisitor {
    void Visit(VisitItem1 item);
    void Visit(VisitItem2 item);
    void Visit(VisitItem3 item);
    void Visit(VisitItem4 item);
    void Visit(VisitItem5 item);
    void Visit(VisitItem6 item);
    void Visit(VisitItem7 item);
}
