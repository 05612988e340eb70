/// <summary>
/// Single shared instance of the ShapeBounds wrapper factory, created eagerly when the type
/// initializes.
/// </summary>
internal sealed class SharedInstanceHolder : ValueWrapperFactory<ShapeBounds>
{
    private static readonly SharedInstanceHolder instance = new SharedInstanceHolder();

    internal static SharedInstanceHolder GetInstance()
    {
        return instance;
    }
}
