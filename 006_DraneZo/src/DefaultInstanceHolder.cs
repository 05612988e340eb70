/// <summary>
/// Creates one shared instance during type initialization and returns that same object from every
/// GetInstance call.
/// </summary>
internal sealed class DefaultInstanceHolder : SingletonBase<ServiceKey>
{
	private static readonly DefaultInstanceHolder instance = new DefaultInstanceHolder();

	internal static DefaultInstanceHolder GetInstance()
	{
		return instance;
	}
}
