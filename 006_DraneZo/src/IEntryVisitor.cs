/// <summary>
/// Double-dispatch visitor with one Visit overload for each of eleven entry types; every
/// implementer must handle all eleven.
/// </summary>
internal interface IEntryVisitor
{
    void Visit(bey item);

    void Visit(lfu item);

    void Visit(ieu item);

    void Visit(ung item);

    void Visit(rxc item);

    void Visit(ekv item);

    void Visit(tbq item);

    void Visit(nrw item);

    void Visit(vly item);

    void Visit(fbm item);

    void Visit(uku item);
}
