/// <summary>
/// Parses the bytes with Asn1Node. The first child is a header holding a name and, only when the
/// header has more than one child, a byte range and size limit; otherwise these stay null and 0.
/// The second child is the contents. ComputeHash passes all of these with the caller's data to
/// AlgorithmDecryptor.
/// </summary>
internal sealed class ByteRangeInfo
{
    public ByteRangeInfo(byte[] data)
    {
        Asn1Node root = new Asn1Node(data);
        Asn1Node header = root[0];
        this.name = header[0].ebgj();
        bool flag = header.ebgd() > 1L;
        if (flag)
        {
            Asn1Node range = header[1];
            this.byteRange = range[0].ebfw();
            this.sizeLimit = (int)range[1].ebgk();
        }
        this.contents = root[1].ebfw();
    }
    public string GetName()
    {
        return this.name;
    }
    public byte[] GetContents()
    {
        return this.contents;
    }
    public byte[] GetByteRange()
    {
        return this.byteRange;
    }
    public int GetSizeLimit()
    {
        return this.sizeLimit;
    }
    public byte[] ComputeHash(byte[] data)
    {
        string name = this.GetName();
        AlgorithmDecryptor decryptor = new AlgorithmDecryptor(data, name, this.GetByteRange(), this.GetSizeLimit(), this.GetContents());
        byte[] result = decryptor.Decrypt();
        return result;
    }


    private string name;
    private byte[] contents;
    private byte[] byteRange;
    private int sizeLimit;
}
