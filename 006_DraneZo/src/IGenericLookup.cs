/// <summary>
/// Looks up a vgc of T by string key.
/// </summary>
internal interface IGenericLookup<T>
{
	vgc<T> Lookup(string key);
}
