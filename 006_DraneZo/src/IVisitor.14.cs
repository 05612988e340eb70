/// <summary>
/// Visitor with Visit overloads for thirteen node types, each returning object. The overload is
/// picked by the static type of the argument.
/// </summary>
internal interface IVisitor
{
    object Visit(qbt p0);
    object Visit(oo p0);
    object Visit(qzh p0);
    object Visit(auy p0);
    object Visit(oyb p0);
    object Visit(ofw p0);
    object Visit(dag p0);
    object Visit(oqx p0);
    object Visit(ihn p0);
    object Visit(yih p0);
    object Visit(xng p0);
    object Visit(bsl p0);
    object Visit(mon p0);
}
