/// <summary>
/// Applies itself to a transform context, and returns a style declaration for a given element and
/// input declaration.
/// </summary>
internal interface ITransformer
{
    void Apply(TransformContext p0);
    CssStyleDeclaration Transform(ElementStore p0, CssStyleDeclaration p1);
}
