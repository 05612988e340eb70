/// <summary>
/// One instance, created during type initialization, is what every GetShared call returns.
/// </summary>
internal sealed class SharedEksHolder : SingletonBase<eks>
{
    // Fields
    private static readonly SharedEksHolder instance = new SharedEksHolder();

    // Methods

    internal static SharedEksHolder GetShared()
    {
        return instance;
    }
}
