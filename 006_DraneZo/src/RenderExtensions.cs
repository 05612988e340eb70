/// <summary>
/// An extension method that exposes an ElementSpec's ghsr field as a cnt.
/// </summary>
internal static class RenderExtensions
{
    public static cnt GetOwner(this ElementSpec a)
    {
        return a.ghsr;
    }
}
