/// <summary>
/// Creates one SingletonHolder when the type initializes and hands that same instance to every
/// GetSharedInstance caller.
/// </summary>
internal sealed class SingletonHolder : SingletonBase<SingletonItem>
{
    private static readonly SingletonHolder sharedInstance = new SingletonHolder();

    internal static SingletonHolder GetSharedInstance()
    {
        return sharedInstance;
    }
}
