/// <summary>
/// Holds one eagerly created shared instance, returned by GetInstance.
/// </summary>
internal sealed class SingletonHolder : SingletonBase<wpj>
{
	private static readonly SingletonHolder instance = new SingletonHolder();

	internal static SingletonHolder GetInstance()
	{
		return instance;
	}
}
