internal sealed class DataBlock2
{
    private byte[] data;

    internal DataBlock2(byte[] data)
    {
        this.data = data;
    }

    internal void WriteEmbeddedData(BinaryPropertyWriter writer)
    {
        // Up to 255 bytes uses the one-byte length form; longer data uses a 32-bit length. A null
        // array throws NullReferenceException.
        if (data.Length > 255)
        {
            writer.WriteDataType(DataTypeCode.EmbeddedData);
            writer.WriteInt32(data.Length);
        }
        else
        {
            writer.WriteDataType(DataTypeCode.EmbeddedDataByte);
            writer.WriteByte(data.Length);
        }
        writer.WriteBytes(data);
    }
}
