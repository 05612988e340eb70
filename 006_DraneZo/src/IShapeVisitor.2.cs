/// <summary>
/// Visitor that applies to text shapes and to CSS font-face rules.
/// </summary>
internal interface IShapeVisitor
{
    void Apply(TextShape shape);
    void Apply(ICssFontFaceRule rule);
}
