/// <summary>
/// Produces a cancellable runner from a resource scope and a document session.
/// </summary>
internal interface IResultResolver
{
    ICancellableRunner ResolveResult(IResourceScope scope, IDocumentSession2 session);
}
