/// <summary>
/// Resolves a NodeQuery under a NodeFilter to an element or a value. It also looks up listeners by
/// name or key within a SymbolScope.
/// </summary>
internal interface IQueryResolver
{
    ElementRef ResolveElement(NodeQuery query, NodeFilter filter);
    ResolvedValue ResolveValue(NodeQuery query, NodeFilter filter);
    IEventListener LookupSymbol(SymbolScope scope, string name);
    IEventListener LookupSymbol(SymbolScope scope, object key);
}
