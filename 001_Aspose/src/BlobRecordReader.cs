/*
 * Extracts the payload of one kind of record and skips every other record. A record counts as the
 * wanted kind when header bytes 4 to 7 match a fixed signature. Its payload is everything after an
 * 11-byte prefix inside the record length, read into a buffer that grows as needed. GetPayload
 * returns that payload, or null after a record that is too short or cut off.
 */
using System;

internal sealed class BlobRecordReader : BlobReaderBase
{
    private byte[] payload;

    public BlobRecordReader()
    {
    }

    public byte[] GetPayload()
    {
        return payload;
    }

    protected override bool ReadPayload()
    {
        if (Header[4] == 109 && Header[5] == 115 && Header[6] == 79 && Header[7] == 71)
        {
            int length = ReadRecordLength();
            // A length under 11 cannot hold the prefix, so no payload is kept.
            if (length < 11)
            {
                payload = null;
                return false;
            }
            int size = length - 11;
            Skip(11L);
            // The buffer starts at no more than 64 KiB and grows toward size as data arrives, so a
            // large declared length is not allocated up front. For example, size 200000 grows
            // 65536, 131072, 200000.
            byte[] data = new byte[Math.Min(size, 65536)];
            int offset = 0;
            while (offset < size)
            {
                if (offset == data.Length)
                {
                    Array.Resize(ref data, (int)Math.Min((long)data.Length * 2, size));
                }
                int read = BaseStream.Read(data, offset, data.Length - offset);
                // If the stream ends before size bytes arrive, the partial data is dropped and
                // payload stays null.
                if (read <= 0)
                {
                    payload = null;
                    return false;
                }
                offset += read;
            }
            payload = data;
            return false;
        }
        SkipRecord();
        return true;
    }
}
