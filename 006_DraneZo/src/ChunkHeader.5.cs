/*
 * Fixed header record that can shift its size and offset fields by a byte delta. It writes itself
 * as a four-byte marker, six 32-bit fields and two trailing 0xFF bytes.
 */
using System.IO;

internal struct ChunkHeader
{
    internal int signature;

    internal int sizeA;

    internal int sizeB;

    internal int offsetA;

    internal int offsetB;

    internal int sizeC;

    internal short flags;

    public void Adjust(int delta)
    {
        // Nothing changes unless sizeA is positive. Then offsetB moves if it is set, otherwise
        // sizeB moves, never both. Example: sizeA 100, offsetB 0, sizeB 40 and delta 8 give 108
        // and 48.
        if (sizeA > 0)
        {
            sizeA += delta;
            if (offsetB > 0)
            {
                offsetB += delta;
            }
            else if (sizeB > 0)
            {
                sizeB += delta;
            }
        }
    }

    public void WriteTo(Stream stream)
    {
        // The writer is never disposed, so the stream stays open afterwards.
        BinaryWriter binaryWriter = new BinaryWriter(stream);
        binaryWriter.Write((byte)0xC5);
        binaryWriter.Write((byte)0xD0);
        binaryWriter.Write((byte)0xD3);
        binaryWriter.Write((byte)0xC6);
        binaryWriter.Write(signature);
        binaryWriter.Write(sizeA);
        binaryWriter.Write(sizeB);
        binaryWriter.Write(offsetA);
        binaryWriter.Write(offsetB);
        binaryWriter.Write(sizeC);
        binaryWriter.Write((byte)0xFF);
        binaryWriter.Write((byte)0xFF);
    }
}
