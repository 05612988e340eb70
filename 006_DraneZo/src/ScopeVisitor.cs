/*
 * Element rewriter whose Configure calls CollectionExtensions.cixc on the given collection and
 * keeps the result only in a local; Initialize does nothing.
 */
using DraneZo;
using System.Runtime.CompilerServices;

internal struct ScopeVisitor : IElementRewriter
{
    public void Configure(IServiceCollection curDocument)
    {
        IServiceCollection parentDoc = curDocument;
        IServiceCollection backupDoc = CollectionExtensions.cixc(parentDoc);
    }

    public void Initialize(ConfigurationOptions oresult)
    {
    }
}
