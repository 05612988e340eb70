/// <summary>
/// Holds one shared DefaultRegistry, created when the type initialises and returned by GetInstance.
/// </summary>
internal sealed class DefaultRegistry : ValueWrapperFactory<StyleKey3>
{
	private static readonly DefaultRegistry instance = new DefaultRegistry();

	internal static DefaultRegistry GetInstance()
	{
		return instance;
	}
}
