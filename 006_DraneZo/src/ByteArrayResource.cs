/// <summary>
/// Serves an in-memory byte array as a resource. Each OpenStream call wraps the same array in a new
/// MemoryStream, and clones share that array rather than copying it.
/// </summary>
internal sealed class ByteArrayResource : ResourceBase
{
    private byte[] data;

    public ByteArrayResource(byte[] data)
    {
        this.data = data;
    }

    public override System.IO.Stream OpenStream()
    {
        return new System.IO.MemoryStream(data);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override long __n980eb153ceee6c18b60761bd()
    {
        return data.Length;
    }

    public override object Clone()
    {
        return new ByteArrayResource(data);
    }
}
