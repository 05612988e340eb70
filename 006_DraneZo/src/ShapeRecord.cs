/// <summary>
/// Record holding an owner reference and unsigned left and top coordinates.
/// </summary>
internal sealed class ShapeRecord : IBase
{
    internal IOwnerRef Owner;
    internal uint Left;
    internal uint Top;
}
