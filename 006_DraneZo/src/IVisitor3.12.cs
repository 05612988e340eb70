/// <summary>
/// Visitor with one Visit overload for each of seven definition types: group, path, text, brush,
/// image, gradient and pattern.
/// </summary>
interface IVisitor3
{
    void Visit(GroupDefinition definition);
    void Visit(PathDefinition definition);
    void Visit(TextDefinition definition);
    void Visit(BrushDefinition definition);
    void Visit(ImageDefinition definition);
    void Visit(GradientDefinition definition);
    void Visit(PatternDefinition definition);
}
