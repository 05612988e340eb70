/// <summary>
/// Grid cell that stores a row and column position and one byte value.
/// </summary>
internal struct Cell
{
    public int Row;
    public int Column;
    public byte Value;
}
