/// <summary>
/// Forwards every operation to ResourceProvider.GetCache(), passing the stream from
/// ResourceProvider.GetResourceStream(), a string key and an object array that holds the instance
/// first and then the method's arguments in order. Members that return a value call hww and cast
/// its result, and the others call bgg.
/// </summary>
internal sealed class RemoteProxy
{
    private bool enabled;
    private static readonly object syncRoot;

    public static readonly RemoteProxy Instance;

    private RemoteProxy()
    {
    }

    static RemoteProxy()
    {
        // Runs once for the type, before the first static member access or instance creation, and
        // passes null instead of an argument array.
        ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "V51#dTd-=5", null);
    }

    public bool ShouldProcess()
    {
        object[] args = { this };
        return (bool)ResourceProvider.GetCache().hww(ResourceProvider.GetResourceStream(), "", args);
    }

    public void Notify(string name, ProductInfo product)
    {
        object[] args = { this, name, product };
        ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "", args);
    }

    public void Notify(ReadOnlyMemoryStream stream, ProductInfo product)
    {
        object[] args = { this, stream, product };
        ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "", args);
    }

    public void Dispatch(ProductInfo product)
    {
        object[] args = { this, product };
        ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "", args);
    }

    private ReadOnlyMemoryStream LoadStream(string key)
    {
        object[] args = { this, key };
        return (ReadOnlyMemoryStream)ResourceProvider.GetCache().hww(ResourceProvider.GetResourceStream(), "", args);
    }
}
