/*
 * Generic contract looking up a string key and returning a typed lookup result.
 */
#pragma warning disable 1591
internal interface ITypedLookup<T>
{
	LookupResult<T> Lookup(string key);
}
