/// <summary>
/// Holds the one eagerly created shared instance that GetInstance returns.
/// </summary>
internal sealed class ResourceSingleton : SingletonBase<ResourceEntry>
{
	private static readonly ResourceSingleton instance = new ResourceSingleton();

	internal static ResourceSingleton GetInstance()
	{
		return instance;
	}
}
