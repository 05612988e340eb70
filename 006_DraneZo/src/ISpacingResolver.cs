using DraneZo;

/// <summary>
/// Resolves spacing from a resource scope and a document session.
/// </summary>
internal interface ISpacingResolver
{
    Spacing Resolve(IResourceScope p0, IDocumentSession2 p1);
}
