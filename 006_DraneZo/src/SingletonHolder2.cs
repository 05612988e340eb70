/// <summary>
/// Holds one shared instance, created at type initialization and returned by GetInstance.
/// </summary>
internal sealed class SingletonHolder2 : ValueWrapperFactory<CachedTextStyle>
{
    private static readonly SingletonHolder2 instance = new SingletonHolder2();

    internal static SingletonHolder2 GetInstance()
    {
        return instance;
    }
}
