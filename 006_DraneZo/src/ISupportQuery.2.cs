/// <summary>
/// A boolean support check, plus a Resolve that maps a name string to a string.
/// </summary>
internal interface ISupportQuery
{
	bool IsSupported();

	string Resolve(string name);
}
