/*
 * Reads revision log records into a RevisionLogCollection. ReadRecords loops over record types,
 * parsing collection settings for 398 and a new revision header for 411, skipping all others and
 * stopping at 403. Each parser takes the rest of the record with ReadRemaining and walks it with a
 * running byte offset, so the field order and sizes below must match the stored layout exactly.
 */
using Aspose.Cells.Revisions;
using System;

internal sealed class RevisionLogReader3
{
    private RevisionLogCollection logs;

    private int recordType;

    private byte[] data;

    private RecordStream stream;

    internal RevisionLogReader3(RevisionLogCollection rlc)
    {
        logs = rlc;
    }

    internal void ReadRecords(RecordStream record)
    {
        stream = record;
        while (true)
        {
            recordType = record.ReadByte();
            switch (recordType)
            {
                case 403:
                    return;
                case 398:
                    ReadCollectionInfo();
                    continue;
                case 411:
                    break;
                default:
                    continue;
            }

            ReadRevisionHeader();
        }
    }

    private void ReadCollectionInfo()
    {
        data = stream.ReadRemaining();
        int num = 0;
        // Bit 2 of byte 0 sets chml and byte 1 is not read. After that come two 16-byte arrays at
        // 2 and 18, int32 values at 34 and 38, a flag byte at 42 (bit 1 clear sets chmo, bit 2
        // sets chmq) and an int16 at 44.
        if ((data[num] & 2) != 0)
        {
            logs.chml = true;
        }

        num = 2;
        logs.chmw = new byte[16];
        Array.Copy(data, num, logs.chmw, 0, 16);
        num += 16;
        logs.chmx = new byte[16];
        Array.Copy(data, num, logs.chmx, 0, 16);
        num += 16;
        logs.chmt = BitConverter.ToInt32(data, num);
        num += 4;
        logs.chmu = BitConverter.ToInt32(data, num);
        num += 4;
        logs.chmo = (data[num] & 1) == 0;
        logs.chmq = (data[num] & 2) != 0;
        num += 2;
        logs.chmp = BitConverter.ToInt16(data, num);
    }

    internal static DateTime ReadDateTime(byte[] data, int offset)
    {
        // The year is an int16, followed by month, day, hour, minute and second at one byte each,
        // seven bytes in all; out-of-range values make the DateTime constructor throw
        // ArgumentOutOfRangeException.
        return new DateTime((int)BitConverter.ToInt16(data, offset), (int)data[offset + 2], (int)data[offset + 3], (int)data[offset + 4], (int)data[offset + 5], (int)data[offset + 6]);
    }

    private void ReadRevisionHeader()
    {
        RevisionLog revisionLog = new RevisionLog(logs);
        // The log is added to the collection before parsing, so a failure below leaves a partly
        // filled entry in it.
        logs.chnh(revisionLog);
        RevisionHeader revisionHeader = new RevisionHeader();
        revisionLog.chmi = revisionHeader;
        data = stream.ReadRemaining();
        // The first 14 bytes are skipped; later the date field advances 8 bytes even though
        // ReadDateTime uses only seven.
        int num = 14;
        revisionHeader.chlk = new byte[16];
        Array.Copy(data, num, revisionHeader.chlk, 0, 16);
        num += 16;
        revisionHeader.chlj = ReadDateTime(data, num);
        num += 8;
        revisionHeader.chln = BitConverter.ToInt16(data, num);
        num += 2;
        revisionHeader.chlm = BitConverter.ToInt32(data, num);
        num += 4;
        revisionHeader.chll = BitConverter.ToInt32(data, num);
        num += 4;
        revisionHeader.chlo = BinaryRecordCodec.ReadStringAt(data, num);
        // Each string advances 4 bytes plus two per character, or 4 when null, so "abc" moves the
        // offset by 10.
        num += 4 + ((revisionHeader.chlo == null) ? 0 : revisionHeader.chlo.Length * 2);
        revisionHeader.chls = BinaryRecordCodec.ReadStringAt(data, num);
        num += 4 + ((revisionHeader.chls == null) ? 0 : revisionHeader.chls.Length * 2);
        int num2 = BitConverter.ToInt32(data, num);
        num += 4;
        if (num2 > 0)
        {
            // A count too large for the remaining bytes is rejected before allocating: with 10
            // bytes left, 5 two-byte entries fit and 6 throws.
            if (num2 > (data.Length - num) / 2)
            {
                throw new ArgumentOutOfRangeException(nameof(data));
            }

            revisionHeader.chlp = new int[num2];
            for (int i = 0; i < num2; i++)
            {
                revisionHeader.chlp[i] = BitConverter.ToUInt16(data, num);
                num += 2;
            }
        }

        num2 = BitConverter.ToInt32(data, num);
        num += 4;
        // A count of zero or less leaves the array unset.
        if (num2 <= 0)
        {
            return;
        }

        if (num2 > (data.Length - num) / 4)
        {
            throw new ArgumentOutOfRangeException(nameof(data));
        }

        revisionHeader.chlq = new int[num2];
        for (int j = 0; j < num2; j++)
        {
            revisionHeader.chlq[j] = BitConverter.ToInt32(data, num);
            num += 4;
        }
    }
}
