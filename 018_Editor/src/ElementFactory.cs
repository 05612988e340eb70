/// <summary>
/// Sealed BaseMarker subclass that exposes only an internal empty constructor.
/// </summary>
internal sealed class ElementFactory : BaseMarker
{
    internal ElementFactory()
    {
    }
}
