/// <summary>
/// Mutable value type holding an integer X and Y position and a byte level from 0 to 255.
/// </summary>
internal struct Sample
{
    public int X;
    public int Y;
    public byte Level;
}
