/// <summary>
/// Produces a rewrite result for a node through either ResolveFirst or ResolveLast.
/// </summary>
internal interface IZipResolver
{
    RewriteResult ResolveFirst(Node3 node);
    RewriteResult ResolveLast(Node3 node);
}
