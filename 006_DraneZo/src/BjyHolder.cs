/// <summary>
/// Holds one eagerly created shared instance, which GetInstance returns.
/// </summary>
internal sealed class BjyHolder : SingletonBase<bjy>
{
	private static readonly BjyHolder instance = new BjyHolder();

	internal static BjyHolder GetInstance()
	{
		return instance;
	}
}
