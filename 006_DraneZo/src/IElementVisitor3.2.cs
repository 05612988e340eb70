/// <summary>
/// Visitor with one method per element type, so each of the eleven visitable types has its own
/// entry point.
/// </summary>
internal interface IElementVisitor3
{
    void Visit(kzj element);
    void VisitPqw(pqw element);
    void VisitTad(tad element);
    void VisitWwu(wwu element);
    void VisitQxi(qxi element);
    void VisitQcq(qcq element);
    void VisitUyc(uyc element);
    void VisitRzl(rzl element);
    void VisitAbnt(abnt element);
    void VisitTsj(tsj element);
    void VisitNad(nad element);
}
