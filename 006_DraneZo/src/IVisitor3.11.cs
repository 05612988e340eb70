/// <summary>
/// Visits text, image and path segments, fonts, colors, shapes and groups, each returning its own
/// result type. Complete yields the final okt.
/// </summary>
internal interface IVisitor3
{
    hzq VisitTextSegment(tse segment);

    hzq VisitImageSegment(abh segment);

    hzq VisitPathSegment(uoe segment);

    IMarkupName VisitFont(grw font);

    htr VisitColor(ISource2 color);

    xcl VisitShape(AbstractSource shape);

    nqd VisitGroup(tcp group);

    okt Complete();
}
