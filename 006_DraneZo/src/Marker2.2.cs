/// <summary>
/// Value type holding a row, a column and a byte level from 0 to 255, copied on every assignment.
/// </summary>
internal struct Marker2
{
    public int Row;
    public int Column;
    public byte Level;
}
