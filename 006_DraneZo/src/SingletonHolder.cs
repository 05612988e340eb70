/// <summary>
/// Exposes one shared instance, created at class initialization, through GetInstance.
/// </summary>
internal sealed class SingletonHolder : ValueWrapperFactory<KeyPair>
{
    private static readonly SingletonHolder instance = new SingletonHolder();

    internal static SingletonHolder GetInstance()
    {
        return instance;
    }
}
