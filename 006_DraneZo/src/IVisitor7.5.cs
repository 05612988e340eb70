/// <summary>
/// Visitor with one Visit overload per node kind, nine in all, from generic nodes through text,
/// images and shapes to links.
/// </summary>
internal interface IVisitor7
{
    void Visit(IVisitNode node);
    void Visit(IVisitText text);
    void Visit(IVisitImage image);
    void Visit(IVisitLine line);
    void Visit(IVisitRect rect);
    void Visit(IVisitPath path);
    void Visit(IVisitGroup group);
    void Visit(IVisitShape shape);
    void Visit(IVisitLink link);
}
