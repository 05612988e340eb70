/*
 * Fills a header object from a byte array with dyw.apro and dyw.aprp calls. Four uint fields and
 * then three long fields are filled in order, and all the calls share one running index and a
 * length that starts at 40.
 */
using System;
using Aspose.Cells;

internal sealed class BinaryHeader2
{
    internal uint HeaderSize;
    internal uint MajorVersion;
    internal uint MinorVersion;
    internal long FileOffset;
    internal long DataLength;
    internal long DataOffset;
    internal uint Checksum;
    public BinaryHeader2(byte[] data)
    {
        int index = 0;
        int length = 40;
        try
        {
            dyw.apro(data, ref index, ref length, ref this.HeaderSize);
            dyw.apro(data, ref index, ref length, ref this.MajorVersion);
            // Checksum is the third value read, between the two version numbers. Any exception
            // while reading becomes a CellsException of type FileFormat.
            dyw.apro(data, ref index, ref length, ref this.Checksum);
            dyw.apro(data, ref index, ref length, ref this.MinorVersion);
            dyw.aprp(data, ref index, ref length, ref this.FileOffset);
            dyw.aprp(data, ref index, ref length, ref this.DataLength);
            dyw.aprp(data, ref index, ref length, ref this.DataOffset);
        }
        catch (Exception)
        {
            throw new CellsException(ExceptionType.FileFormat, StringTable.xjd(-301357686));
        }
    }
}
