/*
 * Fills a RevisionLogCollection from a RecordStream. ReadRecords loops over record types until it
 * meets 403, or a 399 whose body starts with a zero Int16. Each other 399 starts a new
 * RevisionLog2 in chmy. Each 400 is decoded by ReadEntry and added to whichever log chmy holds at
 * that moment, so a 399 has to come before the 400s it owns.
 */
using Aspose.Cells.Revisions;
using System;

#nullable enable
internal sealed class RevisionLogReader2
{
    private RevisionLogCollection revisionLogs;
    private int recordType;
    private byte[] recordData;
    private int recordLength;
    private RecordStream recordStream;
    internal RevisionLogReader2(RevisionLogCollection revisionLogCollection)
    {
        revisionLogs = revisionLogCollection;
    }

    internal void ReadRecords(RecordStream stream)
    {
        recordStream = stream;
        while (true)
        {
            recordType = stream.agfr();
            switch (recordType)
            {
                case 399:
                    recordData = stream.agfz();
                    if (BitConverter.ToInt16(recordData, 0) == 0)
                    {
                        return;
                    }

                    revisionLogs.chmy = new RevisionLog2();
                    break;
                case 400:
                    ReadEntry();
                    break;
                // Record 401 and unknown records carry a length and their body is skipped by that many bytes.
                case 401:
                default:
                    recordLength = stream.agft();
                    stream.agfs(recordLength);
                    break;
                case 403:
                    return;
            }
        }
    }

    private void ReadEntry()
    {
        recordData = recordStream.agfz();
        RevisionEntry entry = new RevisionEntry();
        revisionLogs.chmy.baet(entry);
        // The layout from offset 0 is a 4-byte int for lkk, 16 bytes copied into lkj, an 8-byte
        // value read by ajs.tvn at offset 20, and a string from offset 28.
        var offset = 0;
        entry.lkk = BitConverter.ToInt32(recordData, offset);
        offset += 4;
        entry.lkj = new byte[16];
        Array.Copy(recordData, offset, entry.lkj, 0, 16);
        offset += 16;
        entry.lki = ajs.tvn(recordData, offset);
        offset += 8;
        entry.lkl = BinaryRecordCodec.ReadStringAt(recordData, offset);
    }
}
