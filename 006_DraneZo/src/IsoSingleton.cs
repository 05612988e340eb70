/// <summary>
/// Shared ValueWrapperFactory for RenderKey2, created once in a static field and returned by
/// GetShared.
/// </summary>
internal sealed class IsoSingleton : ValueWrapperFactory<RenderKey2>
{
    private static readonly IsoSingleton instance = new IsoSingleton();

    /// <summary>
    /// 获取实例。
    /// </summary>
    internal static IsoSingleton GetShared()
    {
        return instance;
    }
}
