/*
 * Abstract record holding three byte arrays and a PackedHeaderRecord, each with a getter and
 * setter that store the reference passed in. The accessor names differ from the field names; for
 * example, GetFirstBlock returns huffmanLength and GetOwner returns iccProfile. Subclasses supply
 * ReadHeader and ReadBody, and ReadBody receives a BinaryReader.
 */
using System.IO;

internal abstract class StreamRecord : RecordBase
{
    private byte[] huffmanLength;
    private byte[] huffmanCode;
    private byte[] huffmanValue;
    private PackedHeaderRecord iccProfile;
    internal byte[] GetFirstBlock()
    {
        return huffmanLength;
    }
    internal void SetFirstBlock(byte[] huffmanLength)
    {
        this.huffmanLength = huffmanLength;
    }
    internal byte[] GetSecondBlock()
    {
        return huffmanCode;
    }
    internal void SetSecondBlock(byte[] huffmanCode)
    {
        this.huffmanCode = huffmanCode;
    }
    internal byte[] GetThirdBlock()
    {
        return huffmanValue;
    }
    internal void SetThirdBlock(byte[] huffmanValue)
    {
        this.huffmanValue = huffmanValue;
    }
    internal PackedHeaderRecord GetOwner()
    {
        return iccProfile;
    }
    internal void SetOwner(PackedHeaderRecord iccProfile)
    {
        this.iccProfile = iccProfile;
    }
    protected abstract bool ReadHeader();
    protected abstract void ReadBody(BinaryReader reader);
}
