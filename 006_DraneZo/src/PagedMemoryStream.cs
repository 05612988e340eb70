/*
 * Keeps stream contents in 64 KiB pages held in a list, with one page loaded in currentPage at a
 * time. GetCurrentPage maps Position to a page. On a page change it stores the outgoing page back,
 * through CompressionStream3.ProtectBytes when protectPages is set, then loads the incoming one
 * through UnprotectBytes, as is, or as a new zeroed array. Every read and write goes through
 * Position and GetCurrentPage.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

internal sealed class PagedMemoryStream : System.IO.Stream
{
    private readonly bool protectPages;
    private long length;
    private readonly List<byte[]> pages;
    private int pageSize = 65536;
    /// <summary>
    /// -1 matches no page, so the first GetCurrentPage call loads one.
    /// </summary>
    private int currentPageIndex = -1;
    private byte[] currentPage;
    private byte[] singleByte;
    private long streamPosition;

    public PagedMemoryStream(byte[] data, bool protect)
    {
        List<byte[]> list = new List<byte[]>(100);
        pages = list;
        protectPages = protect;
        bool flag = data != null;
        if (flag)
        {
            Write(data, 0, data.Length);
        }
        // Write leaves Position at the end of data, so it is rewound for reading.
        Position = 0L;
        singleByte = new byte[1];
    }

    private byte[] GetCurrentPage()
    {
        // Example: Position 70000 gives page 1 at offset 4464. One null slot is appended per call,
        // so the page index may exceed the last slot by at most one.
        int num = (int)(Position / (long)pageSize);
        bool flag = pages.Count <= num;
        if (flag)
        {
            pages.Add(null);
        }
        bool flag2 = currentPageIndex != num;
        if (flag2)
        {
            bool flag3 = protectPages;
            if (flag3)
            {
                bool flag4 = currentPage != null;
                if (flag4)
                {
                    // While a page is loaded, its protected list entry is stale; currentPage holds
                    // the only current copy.
                    pages[currentPageIndex] = CompressionStream3.ProtectBytes(currentPage);
                }
                bool flag5 = pages[num] == null;
                if (flag5)
                {
                    currentPage = new byte[pageSize];
                }
                else
                {
                    currentPage = CompressionStream3.UnprotectBytes(pages[num]);
                }
            }
            else
            {
                bool flag6 = currentPage != null;
                if (flag6)
                {
                    pages[currentPageIndex] = currentPage;
                }
                bool flag7 = pages[num] == null;
                if (flag7)
                {
                    currentPage = new byte[pageSize];
                }
                else
                {
                    currentPage = pages[num];
                }
            }
            currentPageIndex = num;
        }
        return currentPage;
    }

    private int GetPageOffset()
    {
        return (int)(Position % (long)pageSize);
    }

    public override bool CanRead
    {
        get
        {
            return true;
        }
    }

    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return true;
        }
    }

    public override long Length
    {
        get
        {
            return length;
        }
    }

    public sealed override long Position
    {
        get
        {
            return streamPosition;
        }
        set
        {
            streamPosition = value;
        }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        // offset is taken as the stream position to read from, and bytes land in buffer from index
        // 0. count is clamped to the bytes left before length.
        Position = (long)offset;
        count = Math.Min(count, (int)(length - Position));
        int num = 0;
        do
        {
            // Each pass stops at the page end, so a read across a boundary takes several passes.
            int num2 = Math.Min(count, pageSize - GetPageOffset());
            Buffer.BlockCopy(GetCurrentPage(), GetPageOffset(), buffer, num, num2);
            count -= num2;
            num += num2;
            Position += (long)num2;
        }
        while (count > 0);
        return num;
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        // Only the length field changes; pages are left as they are.
        length = value;
    }

    public sealed override void Write(byte[] buffer, int offset, int count)
    {
        do
        {
            // Example: Position 65530 and count 10 write 6 bytes into page 0, then 4 into page 1.
            int num = Math.Min(count, pageSize - GetPageOffset());
            length = Math.Max(length, Position + (long)num);
            Buffer.BlockCopy(buffer, offset, GetCurrentPage(), GetPageOffset(), num);
            count -= num;
            offset += num;
            Position += (long)num;
        }
        while (count > 0);
    }

    public override int ReadByte()
    {
        bool flag = Position >= Length;
        int result;
        if (flag)
        {
            result = -1;
        }
        else
        {
            long position = Position;
            result = this[(int)position];
            Position = position + 1L;
        }
        return result;
    }

    public override void WriteByte(byte value)
    {
        length = Math.Max(length, Position + 1L);
        GetCurrentPage()[GetPageOffset()] = value;
        long position = Position;
        Position = position + 1L;
    }

    public override void Flush()
    {
    }

    [IndexerName("ByteAt")]
    public byte this[int index]
    {
        get
        {
            // Goes through Read, which sets Position to index + 1 as a side effect.
            this.Read(singleByte, index, 1);
            return singleByte[0];
        }
    }

    public byte[] ToArray()
    {
        // Position is saved and restored around a full read from position 0.
        long position = Position;
        Position = 0L;
        byte[] array = new byte[Length];
        Read(array, 0, (int)Length);
        Position = position;
        return array;
    }
}
