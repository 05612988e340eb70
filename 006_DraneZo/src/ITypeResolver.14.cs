/// <summary>
/// Picks a System.Type from a starting type and an accompanying object.
/// </summary>
internal interface ITypeResolver
{System.Type ResolveType(System.Type p0, object p1);
}
