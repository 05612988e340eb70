/// <summary>
/// One shared NameValueList wrapper factory, created when the type initializes.
/// </summary>
internal sealed class SharedInstanceHolder2 : ValueWrapperFactory<NameValueList>
{
    private static readonly SharedInstanceHolder2 instance = new SharedInstanceHolder2();

    internal static SharedInstanceHolder2 GetInstance()
    {
        return instance;
    }
}
