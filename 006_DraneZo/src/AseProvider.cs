/// <summary>
/// Singleton ValueWrapperFactory for ShapeDescriptor, created once when the type initializes.
/// </summary>
internal sealed class AseProvider : ValueWrapperFactory<ShapeDescriptor>
{
    private static readonly AseProvider instance = new AseProvider();

    internal static AseProvider GetInstance()
    {
        return instance;
    }
}
