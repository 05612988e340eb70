/*
 * A start and length pair that round-trips through binary streams as two 32-bit integers, with
 * Start first.
 */
namespace Aspose.Cells
{
    internal sealed class SectionEntry
    {
        internal int Start;
        internal int Length;
        internal SectionEntry(int start, int length)
        {
            Start = start;
            Length = length;
        }
        /// <summary>
        /// Reads in the same order that Serialize writes; a stream shorter than eight bytes makes
        /// ReadInt32 throw EndOfStreamException.
        /// </summary>
        internal SectionEntry(System.IO.BinaryReader reader)
        {
            Start = reader.ReadInt32();
            Length = reader.ReadInt32();
        }
        internal void Serialize(System.IO.BinaryWriter writer)
        {
            writer.Write(Start);
            writer.Write(Length);
        }
    }
}
