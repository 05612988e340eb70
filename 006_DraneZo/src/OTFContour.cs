/*
 * Wraps a stream in a BinaryWriter and writes each integer as the byte array BitConverterHelper
 * returns for it, so that helper sets the byte order. Single bytes and byte ranges pass straight
 * through, and Flush pushes buffered output to the base stream.
 */
using System.IO;


internal sealed class OTFContour
{
    private readonly BinaryWriter writer;


    public OTFContour(Stream stream)
    {
        writer = new BinaryWriter(stream);
    }


    public Stream GetBaseStream()
    {
        return writer.BaseStream;
    }


    public void WriteInt32(int value)
    {
        writer.Write(BitConverterHelper.GetInt32Bytes(value));
    }


    [System.CLSCompliant(false)]
    public void WriteUInt32(uint value)
    {
        writer.Write(BitConverterHelper.GetUInt32Bytes(value));
    }


    [System.CLSCompliant(false)]
    public void WriteUInt16(ushort value)
    {
        writer.Write(BitConverterHelper.GetUInt16Bytes(value));
    }


    public void WriteInt16(int value)
    {
        // The cast keeps only the low 16 bits, so 40000 is written as -25536.
        writer.Write(BitConverterHelper.GetInt16Bytes((short)value));
    }


    public void WriteByte(byte value)
    {
        writer.Write(value);
    }


    public void WriteBytes(byte[] value, int offset, int count)
    {
        writer.Write(value, offset, count);
    }


    public void Flush()
    {
        writer.Flush();
    }
}
