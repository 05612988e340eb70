/// <summary>
/// Visitor contract with one Visit method per node type, thirteen in all, each returning an object
/// so every implementation chooses what a visit yields.
/// </summary>
internal interface IAstVisitor
{
    object VisitFuq(fuq node);

    object VisitRbj(rbj node);

    object VisitGfo(gfo node);

    object VisitAdn(adn node);

    object VisitYxo(yxo node);

    object VisitFgc(fgc node);

    object VisitYmr(ymr node);

    object VisitFup(fup node);

    object VisitXhg(xhg node);

    object VisitOaf(oaf node);

    object VisitGpk(gpk node);

    object VisitWcc(wcc node);

    object VisitPke(pke node);
}
