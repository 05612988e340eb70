/*
 * Builds the byte body of record 0x89E in one of three shapes: a caller-supplied chain copied in
 * after a 16-byte header, or a fixed-size body holding one typed value read from an Axis. Each
 * builder allocates a fresh zeroed buffer, repeats the identifier in little-endian order in its
 * first two bytes, and writes an int at offset 12. The two static helpers write the typed value at
 * a given offset and return how many bytes they used.
 */
using System;
using Aspose.Cells.Charts;
namespace Aspose.Cells.Record
{
    internal class CrtMlFrtRecord: BIFFRecord
    {
        internal CrtMlFrtRecord()
        {
            Identifier = 0x89E;
        }
            /// <summary>
            /// Sets chain
            /// </summary>
            /// <param name="chain">chain</param>
        internal void SetChain(byte[] chain)
        {
            // Example: a 10-byte chain gives Length 26 and puts 6 at offset 12. In all three
            // builders the int at offset 12 equals Length minus 20, so keep that relation if a
            // size changes.
            Length = (short)(16 + chain.Length);
            data = new byte[Length];
            data[0] = 0x9E;
            data[1] = 0x08;
            Array.Copy(BitConverter.GetBytes((Int32)chain.Length - 4), 0, data, 12, 4);
            Array.Copy(chain, 0, data, 16, chain.Length);
        }
        /// <summary>
        /// Sets no multi lvl lbl
        /// </summary>
        /// <param name="axis">axis</param>
        internal void SetNoMultiLvlLbl(Axis axis)
        {
            Length = 30;
            data = new byte[Length];
            data[0] = 0x9E;
            data[1] = 0x08;
            int pos = 12;
            data[pos] = 0x0A;

            pos += 6;
            data[pos] = 0x04;
            pos += 2;
            // The bool token fills offsets 20 to 25, and the last four bytes of the 30-byte buffer
            // stay zero. The stored value is the negation of HasMultiLevelLabels.
            SetXmlTkBool(!axis.HasMultiLevelLabels, 0x52, data, pos);
        }
        /// <summary>
        /// Sets Tick Mark Spacing
        /// </summary>
        /// <param name="axis">axis</param>
        internal void SetXmlTkTickLabelSkipFrt(Axis axis)
        {
            Length = 32;
            data = new byte[Length];
            data[0] = 0x9E;
            data[1] = 0x08;
            int pos = 12;
            data[pos] = 0x0C;

            pos += 6;
            data[pos] = 0x04;
            pos += 2;
            // The 8-byte token fills offsets 20 to 27 of the 32-byte buffer.
            SetXmlTkDWord(axis.TickMarkSpacing, 0x51, data, pos);

        }
        /// <summary>
        /// Sets dword XmlTk
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="id">id</param>
        /// <param name="buffer">buffer</param>
        /// <param name="offset">offset</param>
        /// <returns>result</returns>
        internal static int SetXmlTkDWord(int value, byte id, byte[] buffer, int offset)
        {
            buffer[offset] = 0x04;
            buffer[offset + 2] = id;
            Array.Copy(BitConverter.GetBytes(value), 0, buffer, offset + 4, 4);
            return 8;
        }
        /// <summary>
        /// Sets bool xmlTk
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="id">id</param>
        /// <param name="buffer">buffer</param>
        /// <param name="offset">offset</param>
        /// <returns>result</returns>
        internal static int SetXmlTkBool(bool value, byte id, byte[] buffer, int offset)
        {
            buffer[offset] = 0x02;
            buffer[offset + 2] = id;
            // Only true is written. False relies on offset + 4 already being zero, which holds for
            // the freshly allocated buffers above.
            if (value) buffer[offset + 4] = (byte)1;
            return 6;
        }
    }
}
