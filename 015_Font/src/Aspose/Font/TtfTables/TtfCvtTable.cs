/*
 * Reads the TrueType control value table as raw bytes and as an array of signed 16-bit values that
 * instructions look up by index. Load fills both from the font data, the accessors clamp
 * out-of-range indexes, and Save writes the raw bytes when the table is modified.
 */
namespace Aspose.Font.TtfTables {
    using Aspose.Font.Sources;
    using System.IO;


    /// <summary>
    /// CVT table of TrueType font (Control Values)
    /// </summary>
    public class TtfCvtTable : TtfTableBase {
        /// <summary>
        /// The bytes read from the font, which a modified table writes out in Save.
        /// </summary>
        internal byte[] rawBytes;
        private short[] controlValues;


        /// <summary>
        /// Tag of Cvt control values table
        /// </summary>
        public static string Tag {
            get {
                return "cvt ";
            }
        }


        /// <summary>
        /// Control Values that are referenced by TrueType instructions
        /// </summary>
        public short[] ControlValues {
            get {
                this.EnsureDataLoaded();
                return this.controlValues;
            }
        }


        internal override void Prepare(BinaryFontReader fileReader) {
            base.Prepare(fileReader);
        }


        /// <summary>
        /// The bytes are parsed through a separate reader over a byte-array source, so positions
        /// count from zero, not from the table offset.
        /// </summary>
        internal override void Load(BinaryFontReader fileReader) {
            base.Load(fileReader);
            fileReader.SeekTo(this.Offset);
            this.rawBytes = fileReader.ReadBytes((int)this.Length);
            BinaryFontReader reader = new BinaryFontReader(new ByteContentStreamSource(this.rawBytes));
            try {
                // One value is kept for every two bytes; an odd trailing byte is ignored. For
                // example, 7 bytes give 3 values, and the loop stops at position 6 because 6 is
                // not less than 6.
                this.controlValues = new short[this.rawBytes.Length / 2];
                int index = 0;
                while (reader.GetPosition() < this.rawBytes.Length - 1) {
                    this.controlValues[index++] = reader.ReadShort();
                }
            }
            finally {
                reader.Dispose();
            }
        }


        /// <summary>
        /// An index past the end returns 0 instead of throwing.
        /// </summary>
        internal short GetControlValue(int index) {
            if (index >= this.ControlValues.Length) {
                return 0;
            }
            return this.ControlValues[index];
        }


        /// <summary>
        /// An index past the end is ignored, and no value is written.
        /// </summary>
        internal void SetControlValue(int index, short value) {
            if (index >= this.ControlValues.Length) {
                return;
            }
            this.ControlValues[index] = value;
        }


        internal override void Save(out byte[] data, out uint length, out uint checksum) {
            if (this.IsModified()) {
                using (MemoryStream stream = new MemoryStream())
                using (BigEndianWriter writer = new BigEndianWriter(stream, true)) {
                    if (this.rawBytes != null) {
                        writer.WriteBytes(this.rawBytes);
                    }
                    this.ReturnAndUpdate(writer, stream, out data, out length, out checksum);
                }
            }
            else {
                base.Save(out data, out length, out checksum);
            }
        }
    }
}
