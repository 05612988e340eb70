/// <summary>
/// Holds the single shared ColorRequest wrapper factory, created at type initialization.
/// </summary>
internal sealed class SingletonHolder3 : ValueWrapperFactory<ColorRequest>
{
	internal static SingletonHolder3 GetInstance()
	{
		return SingletonHolder3.instance;
	}

	private static readonly SingletonHolder3 instance = new SingletonHolder3();
}
