/// <summary>
/// Single shared RectangleQuad wrapper factory, created when the type initializes and returned by
/// GetInstance.
/// </summary>
internal sealed class InstanceProvider2 : ValueWrapperFactory<RectangleQuad>
{
    private static readonly InstanceProvider2 instance = new InstanceProvider2();

    internal static InstanceProvider2 GetInstance()
    {
        return instance;
    }
}
