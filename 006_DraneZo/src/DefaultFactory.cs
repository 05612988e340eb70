/// <summary>
/// Keeps one DefaultFactory built when the type loads; GetInstance always returns that same object.
/// </summary>
internal sealed class DefaultFactory : ChildNode4
{
    private static readonly DefaultFactory instance = new DefaultFactory();

    internal static DefaultFactory GetInstance()
    {
        return instance;
    }
}
