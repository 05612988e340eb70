/// <summary>
/// Keeps one shared DefaultIdtSource, created once for the type and returned by GetInstance.
/// </summary>
internal sealed class DefaultIdtSource : SingletonBase<BoundsRect>
{
    private static readonly DefaultIdtSource instance = new DefaultIdtSource();

    internal static DefaultIdtSource GetInstance()
    {
        return instance;
    }
}
