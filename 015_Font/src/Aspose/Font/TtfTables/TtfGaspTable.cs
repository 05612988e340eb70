namespace Aspose.Font.TtfTables {
    using Aspose.Font.Ttf;
    using System;
    using System.Collections.Generic;
    using System.IO;


    /// <summary>
    /// GASP table of OpenType font
    /// This table defines the device-specific behavior points at which GASP anti-aliasing becomes effective 
    /// </summary>
    public class TtfGaspTable : TtfTableBase {
        private ushort version;
        private List<GaspRange> gaspRanges = new List<GaspRange>();


        internal TtfGaspTable(TtfTableRepository repository, TtfFont font)
            : base(repository, font) { }


        internal TtfGaspTable(TableRecord3 record, uint tag, uint length, uint offset)
            : base(record, tag, length, offset) { }


        /// <summary>
        /// Describes ranges that define the device-specific behavior points at which GASP anti-aliasing becomes effective 
        /// </summary>
        public struct GaspRange {
            /// <summary>
            /// A struct: GaspRanges returns copies of each range, so changing one through the list
            /// needs the item to be replaced.
            /// </summary>
            private ushort rangeMaxPPEM;
            private RangeGaspBehaviorFlags rangeGaspBehavior;


            /// <summary>
            /// Upper limit of this range (in ppem). The lower limit is defined by the previous range's RangeMaxPPEM, or zero if this is the first range 
            /// </summary>
            public ushort RangeMaxPPEM {
                get {
                    return this.rangeMaxPPEM;
                }
            }

            internal void SetMaxPpem(ushort value) {
                this.rangeMaxPPEM = value;
            }

            /// <summary>
            /// Behavior of this gasp range 
            /// </summary>
            public RangeGaspBehaviorFlags RangeGaspBehaviorFlags {
                get {
                    return this.rangeGaspBehavior;
                }
            }

            internal void SetBehaviorFlags(RangeGaspBehaviorFlags value) {
                this.rangeGaspBehavior = value;
            }
        }


        /// <summary>Represents range behaviour flags of Gasp Table</summary>
        [Flags]
        public enum RangeGaspBehaviorFlags : ushort {
            /// <summary>None</summary>
            neither = 0,

            /// <summary>Use grid-fitting</summary>
            GASP_GRIDFIT = 0x0001,

            /// <summary>Use grayscale rendering</summary>
            GASP_DOGRAY = 0x0002,

            /// <summary>Use gridfitting with ClearType symmetric smoothing</summary>
            GASP_SYMMETRIC_GRIDFIT = 0x0004,

            /// <summary>Use smoothing along multiple axes with ClearType®</summary>
            GASP_SYMMETRIC_SMOOTHING = 0x0008,

            /// <summary>Reserved</summary>
            Reserved = 0xFFF0
        };


        /// <summary>
        /// Tag of Gasp table
        /// </summary>
        public static string Tag 
        {
            get 
            {
                return "gasp";
            }
        }


        /// <summary>
        /// Version number (set to 1)
        /// </summary>
        public ushort Version
        {
            get
            {
                this.EnsureDataLoaded();
                return this.version;
            }
        }


        /// <summary>
        /// Number of records 
        /// </summary>
        public ushort NumRanges
        {
            get
            {
                this.EnsureDataLoaded();
                return (ushort)this.gaspRanges.Count;
            }
        }


        /// <summary>
        /// Subtables information
        /// </summary>
        public List<GaspRange> GaspRanges
        {
            get
            {
                this.EnsureDataLoaded();
                return this.gaspRanges;
            }
        }

        internal override void Prepare(BinaryFontReader fileReader) {
            base.Prepare(fileReader);
        }


        internal override void Load(BinaryFontReader fileReader) {
            base.Load(fileReader);
            // Ranges already edited in memory are not overwritten by the file data.
            if (this.IsModified()) {
                return;
            }
            fileReader.SeekTo(this.Offset);


            this.version = fileReader.ReadUInt16();
            ushort numberOfRanges = fileReader.ReadUInt16();


            // Keeps file order. The lower bound of each range is the previous range's
            // RangeMaxPPEM, so the order matters.
            this.gaspRanges = new List<GaspRange>();
            for (int i = 0; i < numberOfRanges; i++) {
                GaspRange range = new GaspRange();
                range.SetMaxPpem(fileReader.ReadUInt16());
                range.SetBehaviorFlags((RangeGaspBehaviorFlags)fileReader.ReadUInt16());
                this.gaspRanges.Add(range);
            }
        }

        internal override void Save(out byte[] data, out uint length, out uint checksum) {
            if (this.IsModified()) {
                using (MemoryStream stream = new MemoryStream())
                using (BigEndianWriter writer = new BigEndianWriter(stream, true)) {
                    writer.WriteUInt16(this.version);
                    writer.WriteUInt16((ushort)this.gaspRanges.Count);


                    for (int i = 0; i < this.gaspRanges.Count; i++) {
                        writer.WriteUInt16(this.gaspRanges[i].RangeMaxPPEM);
                        // Reserved bits are written back exactly as they were read.
                        writer.WriteUInt16(Convert.ToUInt16(this.gaspRanges[i].RangeGaspBehaviorFlags));
                    }


                    this.ReturnAndUpdate(writer, stream, out data, out length, out checksum);
                }
            }
            else {
                base.Save(out data, out length, out checksum);
            }
        }

        /// <summary>
        /// A null source leaves this table unchanged; a table of any other type throws.
        /// </summary>
        internal override void CopyFrom(TtfTableBase table) {
            if (table == null) {
                return;
            }

            TtfGaspTable tbl = table as TtfGaspTable;

            if (tbl == null)
            {
                throw ExceptionFactory.CreateException(typeof(FontDataException), MessageFormatter.Create(ErrorDescriptors.ErrorDescriptor05.GetCode(), ErrorDescriptors.ErrorDescriptor05.GetText(), new object[] { Tag }));
            }

            this.version = tbl.Version;
            // Replaces the existing ranges with copies of the source ranges.
            List<GaspRange> ranges = new List<GaspRange>();
            for (int i = 0; i < tbl.NumRanges; i++)
            {
                GaspRange range = new GaspRange();
                range.SetMaxPpem(tbl.GaspRanges[i].RangeMaxPPEM);
                range.SetBehaviorFlags(tbl.GaspRanges[i].RangeGaspBehaviorFlags);
                ranges.Add(range);
            }
            this.gaspRanges = ranges;
        }
    }
}
