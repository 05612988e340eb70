/*
 * Writes primitive values to a wrapped stream as BitConverter bytes in the machine's byte order,
 * matching what the DataInStream readers decode. Each typed writer converts its value to a
 * temporary array and passes it to WriteData. Output goes straight to the underlying stream with
 * no buffering in this class.
 */
using System;
using System.IO;

namespace Aspose.Cells.Xls
{
    class DataOutStream
    {
        /// <summary>
        /// Protected so derived writers can reach the stream; BaseStream exposes the same object.
        /// </summary>
        protected Stream dataStream;

        internal DataOutStream(Stream dataStream)
        {
            this.dataStream = dataStream;
        }

        internal Stream BaseStream
        {
            get { return dataStream; }
        }

        internal void WriteData(byte[] buffer, int length)
        {
            dataStream.Write(buffer, 0, length);
        }

        internal void WriteData(byte[] buffer, int startIndex, int length)
        {
            dataStream.Write(buffer, startIndex, length);
        }

        internal void WriteData(byte[] buffer)
        {
            dataStream.Write(buffer, 0, buffer.Length);
        }

        internal void WriteByte(byte byteData)
        {
            dataStream.WriteByte(byteData);
        }

        internal void WriteChar(char charData)
        {
            // A char becomes 2 bytes, its UTF-16 code unit.
            byte[] buffer = BitConverter.GetBytes(charData);
            WriteData(buffer);
        }

        internal void WriteUInt(uint intData)
        {
            byte[] buffer = BitConverter.GetBytes(intData);
            WriteData(buffer);
        }

        internal void WriteInt(int intData)
        {
            byte[] buffer = BitConverter.GetBytes(intData);
            WriteData(buffer);
        }

        internal void WriteUShort(ushort shortData)
        {
            byte[] buffer = BitConverter.GetBytes(shortData);
            WriteData(buffer);
        }

        internal void WriteShort(short shortData)
        {
            byte[] buffer = BitConverter.GetBytes(shortData);
            WriteData(buffer);
        }

        /// <summary>
        /// The int is cast to short first, so only its low 16 bits are written; for example, 70000
        /// is written as 4464.
        /// </summary>
        internal void WriteShort(int shortData)
        {
            byte[] buffer = BitConverter.GetBytes((short)shortData);
            WriteData(buffer);
        }

        internal void WriteDouble(double doubleData)
        {
            byte[] buffer = BitConverter.GetBytes(doubleData);
            WriteData(buffer);
        }

        internal long GetCurStreamPos()
        {
            return dataStream.Position;
        }

        /// <summary>
        /// Moves to an absolute offset, and later writes overwrite bytes from there.
        /// </summary>
        internal void Seek(long position)
        {
            dataStream.Seek(position, SeekOrigin.Begin);
        }

        internal void Flush()
        {
        }
    }
}
