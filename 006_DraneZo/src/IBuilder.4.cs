/*
 * Factory contract that creates a path context from a resource scope and a render target.
 */
using DraneZo;

internal interface IBuilder
{
    IPathContext2 CreatePathContext(IResourceScope scope, IRenderTarget target);
}
