/// <summary>
/// Exposes one shared instance, built at type initialization, through GetInstance.
/// </summary>
internal sealed class OoqSingleton : ValueWrapperFactory<TextStyle>
{
	private static readonly OoqSingleton instance = new OoqSingleton();

	internal static OoqSingleton GetInstance()
	{
		return instance;
	}
}
