/// <summary>
/// Holds a single, eagerly created instance of a ShapeBounds singleton base, which GetInstance
/// returns.
/// </summary>
internal sealed class DefaultInstanceProvider : SingletonBase<ShapeBounds>
{
    private static readonly DefaultInstanceProvider instance = new DefaultInstanceProvider();

    internal static DefaultInstanceProvider GetInstance()
    {
        return instance;
    }
}
