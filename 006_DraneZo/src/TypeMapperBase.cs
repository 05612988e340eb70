/// <summary>
/// Abstract resolver that produces an object from a resolve request within a scope.
/// </summary>
internal abstract class TypeMapperBase
{
    public abstract object ResolveType(ResolveRequest request, ResolveScope scope);
}
