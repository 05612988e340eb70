/// <summary>
/// Holds one shared instance, built when the type initializes and handed out by GetInstance.
/// </summary>
internal sealed class DefaultProvider : ContextHolder4
{
    private static readonly DefaultProvider instance = new DefaultProvider();

    internal static DefaultProvider GetInstance()
    {
        DefaultProvider result = instance;
        return result;
    }
}
