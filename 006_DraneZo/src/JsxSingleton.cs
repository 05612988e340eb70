/// <summary>
/// Holds one shared instance, created at type initialization, returned by GetInstance.
/// </summary>
internal sealed class JsxSingleton : ValueWrapperFactory<CellKey>
{
	private static readonly JsxSingleton instance = new JsxSingleton();

	internal static JsxSingleton GetInstance()
	{
		return instance;
	}
}
