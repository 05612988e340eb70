/// <summary>
/// Looks up a string and zvp pair by key and scope, and matches a zvp against an ffi filter.
/// </summary>
internal interface IPairLookup
{
	System.Tuple<string, zvp> Lookup(string key, mky scope);
	bool Match(zvp value, ffi filter);
}
