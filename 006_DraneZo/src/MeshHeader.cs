/// <summary>
/// Plain data record whose constructor sets the seven uint fields to zero. The three arrays start
/// null until a caller assigns them.
/// </summary>
internal sealed class MeshHeader
{
    public uint version;
    public uint length;
    public uint offset;
    public uint stride;
    public uint reserved;
    public uint capacity;
    public uint checksum;
    public FaceEntry[] entries;
    public FaceEntry[] faces;
    public MaterialEntry[] materials;

    public MeshHeader()
    {
        version = length = offset = stride = 0u;
        reserved = capacity = 0u;
        checksum = 0u;
    }
}
