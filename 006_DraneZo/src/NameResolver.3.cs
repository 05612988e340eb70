/// <summary>
/// Looks up an IMeasureProvider by string name through Resolve.
/// </summary>
internal interface NameResolver
{
	IMeasureProvider Resolve(string p0);
}
