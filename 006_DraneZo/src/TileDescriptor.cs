/// <summary>
/// Stores a tile's width and height, which default to 300, and a byte buffer that stays null until
/// set. The marker kind goes to the ChunkWriter base.
/// </summary>
internal sealed class TileDescriptor
        : ChunkWriter
{
    private short width = 300;
    private short height = 300;
    byte[] data;
    public TileDescriptor(MarkerKind type) : base(type)
    {
    }

    public short GetTileWidth() { return width; }

    public void SetTileWidth(short value) { width = value; }

    public short GetTileHeight() { return height; }

    public void SetTileHeight(short value) { height = value; }

    public byte[] GetBuffer() { return data; }

    public void SetBuffer(byte[] value) { data = value; }
}
