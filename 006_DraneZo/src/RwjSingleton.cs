/// <summary>
/// Shared ValueWrapperFactory for ColorOffsetStyle, created once in a static field and returned by
/// GetShared.
/// </summary>
internal sealed class RwjSingleton : ValueWrapperFactory<ColorOffsetStyle>
{
    private static readonly RwjSingleton instance = new RwjSingleton();

    /// <summary>
    /// 获取实例。
    /// </summary>
    internal static RwjSingleton GetShared()
    {
        return instance;
    }
}
