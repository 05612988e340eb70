/*
 * Reads binary values from a wrapped stream for the Xls reader, converting bytes with BitConverter
 * in the machine's byte order. A short read sets IsEnd. Every read method checks IsEnd first and
 * throws a CellsException once it is set, so a truncated record yields one partial value and the
 * following read fails. Seek and SeekFromCurrent move the underlying stream directly and leave
 * IsEnd unchanged.
 */
using System;
using System.IO;

namespace Aspose.Cells.Xls
{
    class DataInStream
    {
        internal Stream dataStream;
        /// <summary>
        /// Set when a read returns fewer bytes than requested, and never reset once true.
        /// </summary>
        internal bool IsEnd = false;

        internal DataInStream(Stream dataStream)
        {
            this.dataStream = dataStream;
        }

        internal int ReadData(byte[] buffer)
        {
            if (IsEnd)
                throw new CellsException(ExceptionType.InvalidData, "File is corrupted.");

            int ret = dataStream.Read(buffer, 0, buffer.Length);
            // A read of 0 bytes at the end of the stream also sets the flag, so the next call
            // throws.
            if (ret < buffer.Length) IsEnd = true;
            return ret;
        }

        internal int ReadInt()
        {
            if (IsEnd)
            {
                throw new CellsException(ExceptionType.InvalidData, "File is corrupted.");
            }
            
            byte[] intBuffer = new byte[4];
            // If only 2 of the 4 bytes arrive, the rest of the new array stays zero and the value
            // is built from the partial data.
            int ret = dataStream.Read(intBuffer, 0, 4);
            if (ret < 4) IsEnd = true;

            return BitConverter.ToInt32(intBuffer, 0);
        }

        internal uint ReadUInt()
        {
            if (IsEnd)
            {
                throw new CellsException(ExceptionType.InvalidData, "File is corrupted.");
            }
            
            byte[] intBuffer = new byte[4];
            int ret = dataStream.Read(intBuffer, 0, 4);
            if (ret < 4) IsEnd = true;
            
            return BitConverter.ToUInt32(intBuffer, 0);
        }

        internal double ReadDouble()
        {
            if (IsEnd)
            {
                throw new CellsException(ExceptionType.InvalidData, "File is corrupted.");
            }

            byte[] doubleBuffer = new byte[8];
            int ret = dataStream.Read(doubleBuffer, 0, 8);
            // Unlike the integer readers, a short read here throws at once instead of setting
            // IsEnd.
            if (ret < 8)
            {
                throw new CellsException(ExceptionType.InvalidData, "File is corrupted.");
            }
            return BitConverter.ToDouble(doubleBuffer, 0);
        }

        internal byte ReadByte()
        {
            if (IsEnd)
            {
                throw new CellsException(ExceptionType.InvalidData, "File is corrupted.");
            }

            int b = dataStream.ReadByte();
            if (b < 0)
            {
                throw new CellsException(ExceptionType.InvalidData, "File is corrupted.");
            }
            return (byte)b;
        }

        /// <summary>
        /// Reads into the caller's buffer, which must hold at least 2 bytes. After a short read,
        /// the result can include bytes left in that buffer by earlier use.
        /// </summary>
        internal ushort ReadUShort(byte[] buffer)
        {
            if (IsEnd)
            {
                // This reader reports ExceptionType.IO where the other readers use InvalidData.
                throw new CellsException(ExceptionType.IO, "File is corrupted.");
            }

            int ret = dataStream.Read(buffer, 0, 2);
            if (ret < 2) IsEnd = true;

            return BitConverter.ToUInt16(buffer, 0);
        }

        internal void Seek(int position)
        {
            dataStream.Seek(position, SeekOrigin.Begin);
        }

        internal void SeekFromCurrent(int position)
        {
            dataStream.Seek(position, SeekOrigin.Current);
        }

        internal long Position
        {
            get { return dataStream.Position; }
        }
    }
}
