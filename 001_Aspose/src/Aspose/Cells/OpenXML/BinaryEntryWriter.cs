/*
 * Writes a zip entry whose content is a slice of a byte array copied as-is. The slice comes from a
 * whole stream, a whole array, or an explicit offset and length. The static Write can be used
 * without an instance.
 */
namespace  Aspose.Cells.OpenXML {
    using System.IO;
    using Aspose.Cells;
    using Aspose.Cells.Zip;
    using Aspose.Cells.Internal.Porting;

    /// <summary>
    /// Binary Entry.
    /// </summary>
    internal class BinaryEntryWriter : AbstractEntryWriter {
        private Stream stream;
        byte[] Data;
        int Offset, Length;
        /// <summary>
        /// The whole stream is copied into a new array. Offset keeps its default of 0, and Length
        /// covers the full copy.
        /// </summary>
        internal BinaryEntryWriter(Stream stream) {
            this.Data = PalStreamUtil.CopyStreamToByteArray(stream, false);
            Length = Data.Length;
        }

        /// <summary>
        /// A null array gives Length 0, so the entry is written with no bytes.
        /// </summary>
        internal BinaryEntryWriter(byte[] data) {
            this.Data = data;
            Offset = 0;
            this.Length = data == null ? 0 : data.Length;
        }

        /// <summary>
        /// The offset and length are stored unchecked, so they must lie within data.
        /// </summary>
        internal BinaryEntryWriter(byte[] data, int offset, int length) {
            this.Data = data;
            Offset = offset;
            this.Length = length;
        }

        internal override void Write(ZipOutputStream s) {
            Write(s, EntryName, Data, Offset, Length);
        }

        /// <summary>
        /// Opens the entry, stamps it with the current local time, writes the byte slice and
        /// flushes.
        /// </summary>
        internal static void Write(ZipOutputStream s, string entryName, byte[] data, int offset, int length) {
            ZipEntry zipEntry = s.PutNextEntry(entryName);
            zipEntry.DateTime = System.DateTime.Now;
            s.Write(data, offset, length);
            s.Flush();
        }
    }
}
