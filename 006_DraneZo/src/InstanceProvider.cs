/// <summary>
/// Shared single ColorState instance of ValueWrapperFactory, created at type initialization.
/// </summary>
internal sealed class InstanceProvider : ValueWrapperFactory<ColorState>
{
    private static readonly InstanceProvider s_this = new InstanceProvider();

    internal static InstanceProvider GetInstance()
    {
        return s_this;
    }
}
