/// <summary>
/// Visitor with one Visit overload for each of five argument types.
/// </summary>
internal interface IElementVisitor
{
    void Visit(ikf p0);

    void Visit(kvh p0);

    void Visit(azf p0);

    void Visit(grr p0);

    void Visit(kow p0);
}
