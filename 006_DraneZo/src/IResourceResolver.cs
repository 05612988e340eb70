/// <summary>
/// Base type that stores its constructor's StateToken and returns it from GetSource.
/// </summary>
internal abstract class IResourceResolver
{
	private StateToken token;

	internal IResourceResolver(StateToken token)
	{
		this.token = token;
	}

	internal StateToken GetSource()
	{
		return token;
	}
}
