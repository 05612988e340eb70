/*
 * Resolves a System.Type to another type given an untyped context.
 */
#pragma warning disable 1591
internal interface ITypeResolver2
{
	System.Type ResolveType(System.Type type, object context);
}
