/// <summary>
/// Holds one static instance, created when the type is initialized and returned by GetInstance.
/// </summary>
internal sealed class SharedInstanceProvider : ValueWrapperFactory<ShapeStyle2>
{
	private static readonly SharedInstanceProvider instance = new SharedInstanceProvider();

	internal static SharedInstanceProvider GetInstance()
	{
		return instance;
	}
}
