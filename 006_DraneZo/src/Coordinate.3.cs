/// <summary>
/// Mutable value type pairing integer X and Y with a one-byte tag.
/// </summary>
internal struct Coordinate
{
    public int X;
    public int Y;
    public byte Tag;
}
