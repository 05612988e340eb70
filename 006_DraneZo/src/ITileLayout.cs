/// <summary>
/// Tile layout that sets its bounds from four integers and a tile from three.
/// </summary>
internal interface ITileLayout : nrd
{
    void SetBounds(int p0, int p1, int p2, int p3);
    void SetTile(int p0, int p1, int p2);
}
