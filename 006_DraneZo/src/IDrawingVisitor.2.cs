/// <summary>
/// Visitor with nine Visit overloads, one per drawable item type, chosen from the argument's
/// compile-time type.
/// </summary>
internal interface IDrawingVisitor
{
    void Visit(yla item);

    void Visit(gvy item);

    void Visit(lfw item);

    void Visit(oxn item);

    void Visit(aaxa item);

    void Visit(bsc item);

    void Visit(erq item);

    void Visit(xdi item);

    void Visit(vjk item);
}
