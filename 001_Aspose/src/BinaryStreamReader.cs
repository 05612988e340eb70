/*
 * Reads raw bytes and fixed-size numbers from a wrapped Stream, converting them with BitConverter,
 * and keeps a sticky endOfStream flag shared by all the read methods. ReadBytes, ReadInt32,
 * ReadUInt32 and ReadUInt16 set the flag on a short read but still return what they got; the next
 * read of any kind then throws CellsException. ReadDouble and ReadByte throw at once on a short
 * read instead. Seeking moves the stream but never clears the flag.
 */
using System;
using System.IO;
using Aspose.Cells;

sealed class BinaryStreamReader
{
    /// <summary>数据流</summary>
    internal Stream stream;

    /// <summary>数据流是否结束</summary>
    internal bool endOfStream;

    /// <summary>构造函数</summary>
    /// <param name="stream">数据流</param>
    internal BinaryStreamReader(Stream stream)
    {
        this.stream = stream;
    }

    /// <summary>读字节</summary>
    /// <returns>实际读取字节数</returns>
    internal int ReadBytes(byte[] buffer)
    {
        if (this.endOfStream)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid Data !");
        }
        // Stream.Read may return fewer bytes than asked for; any shortfall is taken as the end of
        // the data.
        int num = this.stream.Read(buffer, 0, buffer.Length);
        if (num < buffer.Length)
        {
            this.endOfStream = true;
        }
        return num;
    }

    /// <summary>读整数</summary>
    internal int ReadInt32()
    {
        if (this.endOfStream)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid Data !");
        }
        byte[] array = new byte[4];
        if (this.stream.Read(array, 0, 4) < 4)
        {
            // On a short read the unread bytes of the new array stay zero, so the value is built
            // from a partly filled buffer.
            this.endOfStream = true;
        }
        return BitConverter.ToInt32(array, 0);
    }

    /// <summary>无符号整数</summary>
    internal uint ReadUInt32()
    {
        if (this.endOfStream)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid Data !");
        }
        byte[] array = new byte[4];
        if (this.stream.Read(array, 0, 4) < 4)
        {
            this.endOfStream = true;
        }
        return BitConverter.ToUInt32(array, 0);
    }

    /// <summary>双精度浮点数</summary>
    internal double ReadDouble()
    {
        if (this.endOfStream)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid Data !");
        }
        byte[] array = new byte[8];
        if (this.stream.Read(array, 0, 8) < 8)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid Data !");
        }
        return BitConverter.ToDouble(array, 0);
    }

    /// <summary>字节</summary>
    internal byte ReadByte()
    {
        if (this.endOfStream)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid Data !");
        }
        int num = this.stream.ReadByte();
        // Stream.ReadByte returns -1 at the end of the stream.
        if (num < 0)
        {
            throw new CellsException(ExceptionType.InvalidData, "Invalid Data !");
        }
        return (byte)num;
    }

    /// <summary>无符号短整形数</summary>
    internal ushort ReadUInt16(byte[] buffer)
    {
        if (this.endOfStream)
        {
            throw new CellsException(ExceptionType.IO, "Invalid Data !");
        }
        // Reads into the caller's buffer, which must hold at least two bytes; only its first two
        // are filled and converted.
        if (this.stream.Read(buffer, 0, 2) < 2)
        {
            this.endOfStream = true;
        }
        return BitConverter.ToUInt16(buffer, 0);
    }

    /// <summary>设置数据流指针</summary>
    internal void SeekAbsolute(int position)
    {
        this.stream.Seek(position, SeekOrigin.Begin);
    }

    /// <summary>设置数据流指针</summary>
    internal void SeekRelative(int ptrOffset)
    {
        this.stream.Seek(ptrOffset, SeekOrigin.Current);
    }

    /// <summary>获取文件指针偏移值</summary>
    internal long Position()
    {
        return this.stream.Position;
    }
}
