/// <summary>
/// Four integer point pairs, each stored as separate X and Y fields.
/// </summary>
internal sealed class QuadCoordinates {
    public int X1;
    public int Y1;
    public int X2;
    public int Y2;
    public int X3;
    public int Y3;
    public int X4;
    public int Y4;
}
