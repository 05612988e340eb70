/// <summary>
/// Resolves URL strings in a day context and compares two Url values.
/// </summary>
internal abstract class UrlResolver
{
	public abstract string Resolve(string url, day context);

	public abstract string Compare(Url first, Url second, bool ignoreCase);
}
