/// <summary>
/// Resolves a ForeignSymbol from properties and context, also returning a name through out.
/// </summary>
internal interface ITargetResolver
{
    ForeignSymbol ResolveTarget(IPropertyMap properties, IDocumentContext3 context, bool first, bool second, out string name);
}
