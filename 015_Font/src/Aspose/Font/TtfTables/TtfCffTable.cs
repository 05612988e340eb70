/*
 * Exposes the CFF glyph outline data of an OpenType font as a stream source that starts at this
 * table's offset in the font data. Load also marks the font's sfnt data as CFF. Save rebuilds the
 * table only when it is modified, and then only from an in-memory byte source.
 */
namespace Aspose.Font.TtfTables
{
    using Aspose.Font.Sources;
    using System.IO;

    /// <summary>
    /// CFF table of OpenType font
    /// This table contains a CFF glyph outlines
    /// </summary>
    public class TtfCffTable : TtfTableBase
    {
        private StreamSource source;

        /// <summary>
        /// Tag of CFF table
        /// </summary>
        public static string Tag 
        { 
            get
            {
                return "CFF ";
            }
        }

        /// <summary>
        /// Stream with raw data of CFF table
        /// </summary>
        public StreamSource CffSource
        {
            get
            {
                this.EnsureDataLoaded();
                return this.source;
            }
        }

        /// <summary>
        /// Replaces the source; a modified table's Save writes it back only when it is a
        /// ByteContentStreamSource.
        /// </summary>
        internal void SetCffSource(StreamSource src)
        {
            this.source = src;
        }
        
        internal override void Prepare(BinaryFontReader fileReader)
        {
            base.Prepare(fileReader);
        }

        internal override void Load(BinaryFontReader fileReader)
        {
            base.Load(fileReader);

            // A modified table keeps the source it was given and does not read one from the file.
            if (this.IsModified())
            {
                return;
            }


            fileReader.SeekTo(this.Offset);
            // The source is a clone of the font's source with its Offset set to the table start,
            // so reads through it begin at the CFF data.
            this.source = (StreamSource)this.GetFont().GetSource().Clone();
            this.source.Offset = this.Offset;
            this.GetFont().GetSfntData().SetIsCff(true);
        }

        internal override void Save(out byte[] data, out uint length, out uint checksum)
        {
            if (this.IsModified())
            {
                using (MemoryStream stream = new MemoryStream())
                using (BigEndianWriter writer = new BigEndianWriter(stream, true))
                {
                    // Content is written only when the source holds its bytes in memory; other
                    // kinds of source add no bytes to the output.
                    if (this.source is ByteContentStreamSource)
                    {
                        writer.WriteBytes((this.source as ByteContentStreamSource).GetContent());
                    }


                    this.ReturnAndUpdate(writer, stream, out data, out length, out checksum);
                }
            }
            else
            {
                base.Save(out data, out length, out checksum);
            }
        }
    }
}
