/// <summary>
/// Exposes one shared SvmDefaultProvider, created with the type and returned by GetInstance.
/// </summary>
internal sealed class SvmDefaultProvider : ValueWrapperFactory<StyleKey2>
{
    private static readonly SvmDefaultProvider instance = new SvmDefaultProvider();
    internal static SvmDefaultProvider GetInstance()
    {
        return instance;
    }
}
