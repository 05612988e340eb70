/// <summary>
/// Visitor over thirteen distinct expression types, with one object-returning method per type.
/// Adding an expression type therefore means adding a method here and in every implementation.
/// </summary>
internal interface IExpressionVisitor
{
    object VisitFirst(tzf expression);
    object VisitSecond(tsz expression);
    object VisitThird(cee expression);
    object VisitFourth(ngr expression);
    object VisitFifth(hwg expression);
    object VisitSixth(kpy expression);
    object VisitSeventh(qzf expression);
    object VisitEighth(xtb expression);
    object VisitNinth(ngq expression);
    object VisitTenth(rke expression);
    object VisitEleventh(ovl expression);
    object VisitTwelfth(icr expression);
    object VisitThirteenth(aadu expression);
}
