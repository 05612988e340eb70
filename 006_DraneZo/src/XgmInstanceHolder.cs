/// <summary>
/// Single shared instance of this BoundsState wrapper factory, created at type initialization.
/// </summary>
sealed class XgmInstanceHolder : ValueWrapperFactory<BoundsState>
{
    private static readonly XgmInstanceHolder instance = new XgmInstanceHolder();

    internal static XgmInstanceHolder GetInstance()
    {
        return instance;
    }
}
