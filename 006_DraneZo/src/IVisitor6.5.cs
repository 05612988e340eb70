/// <summary>
/// Declares one Visit overload for each node type. C# picks the overload from the argument's
/// compile-time type, so a caller must hold the concrete node type to reach the matching method.
/// Adding a node type means adding an overload here, and every implementer must then supply it.
/// </summary>
internal interface IVisitor6
{
    void Visit(awg node);

    void Visit(aadd node);

    void Visit(qff node);

    void Visit(ps node);

    void Visit(xjn node);

    void Visit(jkb node);

    void Visit(mxh node);

    void Visit(ogb node);

    void Visit(lhv node);

    void Visit(fgt node);

    void Visit(sjw node);

    void Visit(knb node);

    void Visit(ngf node);

    void Visit(ssq node);

    void Visit(roe node);

    void Visit(uur node);

    void Visit(owx node);

    void Visit(uly node);

    void Visit(lbs node);

    void Visit(aapx node);

    void Visit(ois node);

    void Visit(mvs node);

    void Visit(wsx node);

    void Visit(tca node);

    void Visit(ecg node);

    void Visit(pyk node);

    void Visit(szt node);

    void Visit(ljk node);

    void Visit(ncy node);

    void Visit(jar node);

    void Visit(qxg node);

    void Visit(ydh node);

    void Visit(raz node);

    void Visit(eji node);

    void Visit(xn node);

    void Visit(DocumentSettings node);
}
