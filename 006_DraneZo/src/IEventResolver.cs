/// <summary>
/// Resolves node references to element or optional nodes within a context, and looks up event
/// listeners in a scope by string name or by object key.
/// </summary>
interface IEventResolver
{
    ElementNode Resolve(NodeRef node, IContext context);
    OptionalNode ResolveOptional(NodeRef node, IContext context);
    IEventListener Lookup(EventScope scope, string name);
    IEventListener LookupObject(EventScope scope, object key);
}
