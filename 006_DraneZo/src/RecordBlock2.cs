using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class RecordBlock2 : BinaryRecord10
{
    private BinaryRecord5 body = new BinaryRecord5();

    public RecordBlock2()
    {
    }

    public BinaryRecord5 GetBody() => this.body;

    /// <summary>
    /// The record is an int32 size, a uint16 marker that must be 68, 62 skipped bytes and then the
    /// body. The size value is read but not checked.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        int num = reader.ReadInt32();
        if(reader.ReadUInt16() != 68)
            throw new Exception(StringDecoder2.GetString(1579469675));
        reader.ReadBytes(62);
        this.body.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        long position1 = writer.BaseStream.Position;
        // A zero placeholder reserves the size slot. It is patched once the body length is known.
        writer.Write(0);
        writer.Write((ushort)68);
        byte[] buffer = new byte[62];
        for(int index = 0; index < 62; ++index)
            buffer[index] = (byte)0;
        writer.Write(buffer);
        this.body.__nc8fb41e595cffe61f801d7f9(writer);
        long position2 = writer.BaseStream.Position;
        writer.BaseStream.Position = position1;
        // The stored size counts everything from the size field itself to the end of the body. The
        // stream must be seekable for this back-patch to work.
        writer.Write((int)(position2 - position1));
        writer.BaseStream.Position = position2;
    }
}
