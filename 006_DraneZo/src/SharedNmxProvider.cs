/// <summary>
/// Exposes one shared instance, created when the type is initialized.
/// </summary>
internal sealed class SharedNmxProvider : ValueWrapperFactory<LookupKey4>
{
    private static readonly SharedNmxProvider instance = new SharedNmxProvider();
    
    internal static SharedNmxProvider GetInstance()
    {
		return instance;
    }
}
