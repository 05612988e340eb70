/// <summary>
/// Singleton ValueWrapperFactory for Cursor3, created once and returned by Instance().
/// </summary>
internal sealed class RasterProvider : ValueWrapperFactory<Cursor3>
{
    private static readonly RasterProvider instance = new RasterProvider();

    internal static RasterProvider Instance()
    {
        return instance;
    }
}
