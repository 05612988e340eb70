/// <summary>
/// Eagerly created single instance of a SingletonBase over ImageSource5.
/// </summary>
internal sealed class ProviderHolder2 : SingletonBase<ImageSource5>
{
	private static readonly ProviderHolder2 instance = new ProviderHolder2();

	internal static ProviderHolder2 GetInstance()
	{
		return instance;
	}
}
