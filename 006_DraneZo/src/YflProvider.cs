/// <summary>
/// Singleton ValueWrapperFactory for StyleKey5, created once when the type initializes.
/// </summary>
internal sealed class YflProvider : ValueWrapperFactory<StyleKey5>
{
    private static readonly YflProvider instance = new YflProvider();

    internal static YflProvider GetInstance()
    {
        return instance;
    }
}
