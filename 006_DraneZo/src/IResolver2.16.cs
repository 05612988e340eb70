/// <summary>
/// Generic resolver that returns a T for a name within a document context.
/// </summary>
internal interface IResolver2<T> : IResolverBase {
    T Resolve(IDocumentContext context, string name);
}
