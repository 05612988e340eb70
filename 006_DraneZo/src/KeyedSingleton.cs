/// <summary>
/// Provides one shared ValueWrapperFactory&lt;TextStyleSet&gt;, created when the type initializes
/// and returned by GetInstance.
/// </summary>
internal sealed class KeyedSingleton : ValueWrapperFactory<TextStyleSet>
{
	private static readonly KeyedSingleton instance = new KeyedSingleton();

	internal static KeyedSingleton GetInstance()
	{
		return instance;
	}
}
