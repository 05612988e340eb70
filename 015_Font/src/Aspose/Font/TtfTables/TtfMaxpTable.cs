namespace Aspose.Font.TtfTables
{
    using System.IO;
    using Aspose.Font.Ttf;
    using Aspose.Font.TtfCommon;

    /// <summary>
    /// MAXP_ table.
    /// </summary>
    public class TtfMaxpTable : TtfTableBase
    {
        /// <summary>
        /// <strong>0x00005000 for version 0.5</strong>
        /// </summary>
        private float version;

        /// <summary>
        /// The version16 dot16 field.
        /// </summary>
        private Version16Dot16 tableVersion = new Version16Dot16();

        /// <summary>
        /// Maximum values information.
        /// the total number of glyphs in the face
        /// This must be the same as the numGlyphs
        /// in the 'loca' table.
        /// </summary>
        private ushort numGlyphs;

        #region 1.0 only

        /// <summary>
        /// Maximum points in a non-composite glyph.
        /// </summary>
        private ushort maxPoints;

        /// <summary>
        /// Maximum contours in a non-composite glyph.
        /// </summary>
        private ushort maxContours;

        /// <summary>
        /// Maximum points in a composite glyph.
        /// </summary>
        private ushort maxComponentPoints;

        /// <summary>
        /// Maximum contours in a composite glyph.
        /// </summary>
        private ushort maxComponentContours;

        /// <summary>
        /// 1 if instructions do not use the twilight zone
        /// 2 if instructions use twilight zone
        /// </summary>
        private ushort maxZones;

        /// <summary>
        /// Maximum points used in Z0.
        /// </summary>
        private ushort maxTwilightPoints;

        /// <summary>
        /// Number of Storage Area locations.
        /// </summary>
        private ushort maxStorage;

        /// <summary>
        /// Number of FDEFs, equal to the highest function number + 1.
        /// </summary>
        private ushort maxFunctionDefs;

        /// <summary>
        /// Number of IDEFs.
        /// </summary>
        private ushort maxInstructionDefs;

        /// <summary>
        /// Maximum stack depth across Font Program ('fpgm' table),
        /// CVT Program ('prep' table) and all glyph instructions
        /// (in the 'glyf' table).
        /// </summary>
        private ushort maxStackElements;

        /// <summary>
        /// Maximum byte count for glyph instructions.
        /// </summary>
        private ushort maxSizeOfInstructions;

        /// <summary>
        /// Maximum number of components referenced at “top level”
        /// for any composite glyph.
        /// </summary>
        private ushort maxComponentElements;

        /// <summary>
        /// Maximum levels of recursion; 1 for simple components.
        /// </summary>
        private ushort maxComponentDepth;

        #endregion

        internal TtfMaxpTable(TtfTableRepository repository, TtfFont font)
            : base(repository, font)
        {
            // Defaults for a table built in code: version 1.0, so Serialize writes the full set of
            // limit fields; numGlyphs stays 0 until SetNumGlyphs is called.
            this.version = 1.0f;
            this.tableVersion = new Version16Dot16(1, 0);

            this.maxZones = 2;
            // These limits are preset fixed values, not derived from any glyph data; callers must
            // adjust them through the setters when the font needs more.
            this.maxContours = 1024;
            this.maxPoints = 4096;
            this.maxFunctionDefs = 255;
            this.maxInstructionDefs = 255;
            this.maxSizeOfInstructions = 8192;
            this.maxTwilightPoints = 0x10;
            this.maxStackElements = 4096;
            this.maxStorage = 255;
            this.maxComponentPoints = 255;
            this.maxComponentContours = 255;
            this.maxComponentElements = 255;
            this.maxComponentDepth = 30;
        }

        /// <summary>
        /// Tables loaded from font data leave every field at its default until Read fills them.
        /// </summary>
        internal TtfMaxpTable(TableRecord3 record, uint offset, uint length, uint checksum)
            : base(record, offset, length, checksum)
        {
        }

        /// <summary>
        /// Gets the tag value of the MAXP_ table.
        /// </summary>
        public static string Tag
        {
            get
            {
                return "maxp";
            }
        }

        /// <summary>
        /// Gets the version value of the MAXP_ table.
        /// </summary>
        public float Version
        {
            get
            {
                return this.version;
            }
        }

        /// <summary>
        /// Gets a value version of the MAXP_ table.
        /// </summary>
        public Version16Dot16 TableVersion
        {
            get
            {
                return this.tableVersion;
            }
        }

        /// <summary>
        /// Sets a value of the MAXP_ table version.
        /// </summary>
        internal void SetTableVersion(Version16Dot16 version)
        {
            this.tableVersion = version;
        }

        /// <summary>
        /// Gets the number of glyphs of the MAXP_ table.
        /// </summary>
        public ushort NumGlyphs
        {
            get
            {
                return this.numGlyphs;
            }
        }

        /// <summary>
        /// Sets the number of glyphs of the MAXP_ table.
        /// </summary>
        internal void SetNumGlyphs(ushort num)
        {
            this.numGlyphs = num;
        }

        /// <summary>
        /// Gets the maximum number of points of the MAXP_ table.
        /// </summary>
        public ushort MaxPoints
        {
            get
            {
                return this.maxPoints;
            }
        }

        /// <summary>
        /// Gets the maximum number of contours of the MAXP_ table.
        /// </summary>
        public ushort MaxContours
        {
            get
            {
                return this.maxContours;
            }
        }

        /// <summary>
        /// Gets the maximum number of the component points of the MAXP_ table.
        /// </summary>
        public ushort MaxComponentPoints
        {
            get
            {
                return this.maxComponentPoints;
            }
        }

        /// <summary>
        /// Gets the maximum number of the component contours of the MAXP_ table.
        /// </summary>
        public ushort MaxComponentContours
        {
            get
            {
                return this.maxComponentContours;
            }
        }

        /// <summary>
        /// Gets the usage of the twilight zone of the MAXP_ table.
        /// </summary>
        public ushort MaxZones
        {
            get
            {
                return this.maxZones;
            }
        }

        /// <summary>
        /// Gets maximum points used in Z0 of the MAXP_ table.
        /// </summary>
        public ushort MaxTwilightPoints
        {
            get
            {
                return this.maxTwilightPoints;
            }
        }

        /// <summary>
        /// Sets maximum points used in Z0 of the MAXP_ table.
        /// </summary>
        internal void SetMaxTwilightPoints(ushort val)
        {
            this.maxTwilightPoints = val;
        }

        /// <summary>
        /// Gets the number of Storage Area locations of the MAXP_ table.
        /// </summary>
        public ushort MaxStorage
        {
            get
            {
                return this.maxStorage;
            }
        }

        /// <summary>
        /// Sets the number of Storage Area locations of the MAXP_ table.
        /// </summary>
        internal void SetMaxStorage(ushort num)
        {
            this.maxStorage = num;
        }

        /// <summary>
        /// Gets the number of FDEFs of the MAXP_ table.
        /// </summary>
        public ushort MaxFunctionDefs
        {
            get
            {
                return this.maxFunctionDefs;
            }
        }

        /// <summary>
        /// Sets the number of FDEFs of the MAXP_ table.
        /// </summary>
        internal void SetMaxFunctionDefs(ushort num)
        {
            this.maxFunctionDefs = num;
        }

        /// <summary>
        /// Gets the number of IDEFs of the MAXP_ table.
        /// </summary>
        public ushort MaxInstructionDefs
        {
            get
            {
                return this.maxInstructionDefs;
            }
        }

        /// <summary>
        /// Sets the number of IDEFs of the MAXP_ table.
        /// </summary>
        internal void SetMaxInstructionDefs(ushort num)
        {
            this.maxInstructionDefs = num;
        }

        /// <summary>
        /// Gets the maximum stack depth across Font Program ('fpgm' table),
        /// CVT Program ('prep' table) and all glyph instructions
        /// (in the 'glyf' table) of the MAXP_ table.
        /// </summary>
        public ushort MaxStackElements
        {
            get
            {
                return this.maxStackElements;
            }
        }

        /// <summary>
        /// Sets the maximum stack depth across Font Program ('fpgm' table),
        /// CVT Program ('prep' table) and all glyph instructions
        /// (in the 'glyf' table) of the MAXP_ table.
        /// </summary>
        internal void SetMaxStackElements(ushort num)
        {
            this.maxStackElements = num;
        }

        /// <summary>
        /// Gets the maximum byte count for glyph instructions of the MAXP_ table.
        /// </summary>
        public ushort MaxSizeOfInstructions
        {
            get
            {
                return this.maxSizeOfInstructions;
            }
        }

        /// <summary>
        /// Sets the maximum byte count for glyph instructions of the MAXP_ table.
        /// </summary>
        internal void SetMaxSizeOfInstructions(ushort num)
        {
            this.maxSizeOfInstructions = num;
        }

        /// <summary>
        /// Gets the maximum number of components referenced
        /// at “top level” for any composite glyph of the MAXP_ table.
        /// </summary>
        public ushort MaxComponentElements
        {
            get
            {
                return this.maxComponentElements;
            }
        }

        /// <summary>
        /// Sets the maximum number of components referenced
        /// at “top level” for any composite glyph of the MAXP_ table.
        /// </summary>
        internal void SetMaxComponentElements(ushort num)
        {
            this.maxComponentElements = num;
        }

        /// <summary>
        /// Gets the maximum levels of recursion; 1 for simple
        /// components of the MAXP_ table.
        /// </summary>
        public ushort MaxComponentDepth
        {
            get
            {
                return this.maxComponentDepth;
            }
        }

        /// <summary>
        /// Fill the raw bytes field of this table.
        /// </summary>
        /// <param name="reader">
        /// The binary input.
        /// </param>
        internal override void Read(BinaryFontReader reader)
        {
            reader.SeekTo(this.Offset);

            // The version is four raw bytes, a 16.16 value; for example major 1, minor 0 gives 1.0
            // and major 0, minor 0x5000 gives 0.5.
            this.tableVersion.ParseRawBytes(reader.ReadBytes(4));
            this.version = this.tableVersion.ToFloat();

            this.numGlyphs = reader.ReadUInt16();

            // Version 0.5 holds only version and numGlyphs, six bytes in all; any other version is
            // read as the long form.
            if (this.tableVersion.MajorNumber != 0 || this.tableVersion.MinorNumber != 0x5000)
            {
                // The length check guards against a table that declares a long-form version but
                // only has the six header bytes; the limit fields then stay at their defaults.
                if (this.Length > 6)
                {
                    this.maxPoints = reader.ReadUInt16();
                    this.maxContours = reader.ReadUInt16();
                    this.maxComponentPoints = reader.ReadUInt16();
                    this.maxComponentContours = reader.ReadUInt16();
                    this.maxZones = reader.ReadUInt16();
                    this.maxTwilightPoints = reader.ReadUInt16();
                    this.maxStorage = reader.ReadUInt16();
                    this.maxFunctionDefs = reader.ReadUInt16();
                    this.maxInstructionDefs = reader.ReadUInt16();
                    this.maxStackElements = reader.ReadUInt16();
                    this.maxSizeOfInstructions = reader.ReadUInt16();
                    this.maxComponentElements = reader.ReadUInt16();
                    this.maxComponentDepth = reader.ReadUInt16();
                }
            }

            // The base read runs after parsing, so the fields are filled before the raw bytes are
            // captured.
            base.Read(reader);
        }

        /// <summary>
        /// Overrides parent methods. Recalculates raw bytes and table's length, offset and checksum.
        /// </summary>
        /// <param name="bytesWritten">
        /// The bytes Written.
        /// </param>
        /// <param name="tableOffset">
        /// The offset from offset subtable start to table first byte.
        /// </param>
        /// <param name="checkSum">
        /// The check sum.
        /// </param>
        internal override void Serialize(out byte[] bytesWritten, out uint tableOffset, out uint checkSum)
        {
            if (this.IsCreatedByUser())
            {
                using (MemoryStream ms = new MemoryStream())
                using (var dw = new BigEndianWriter(ms, true))
                {
                    // The raw version bytes are written unchanged, so the version stored in the
                    // output always matches tableVersion rather than the float version field.
                    dw.WriteBytes(this.tableVersion.RawBytes);
                    dw.WriteUInt16(this.numGlyphs);

                    // Uses the same version test as Read, so a 0.5 table is written as six bytes
                    // and any other version with all thirteen limit fields.
                    if (this.tableVersion.MajorNumber != 0 || this.tableVersion.MinorNumber != 0x5000)
                    {
                        dw.WriteUInt16(this.maxPoints);
                        dw.WriteUInt16(this.maxContours);
                        dw.WriteUInt16(this.maxComponentPoints);
                        dw.WriteUInt16(this.maxComponentContours);
                        dw.WriteUInt16(this.maxZones);
                        dw.WriteUInt16(this.maxTwilightPoints);
                        dw.WriteUInt16(this.maxStorage);
                        dw.WriteUInt16(this.maxFunctionDefs);
                        dw.WriteUInt16(this.maxInstructionDefs);
                        dw.WriteUInt16(this.maxStackElements);
                        dw.WriteUInt16(this.maxSizeOfInstructions);
                        dw.WriteUInt16(this.maxComponentElements);
                        dw.WriteUInt16(this.maxComponentDepth);
                    }

                    this.RecalcBytes(dw, ms, out bytesWritten, out tableOffset, out checkSum);
                }
            }
            else
            {
                base.Serialize(out bytesWritten, out tableOffset, out checkSum);
            }
        }

        /// <summary>
        /// Replaces current tables fields by other ones.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        internal override void CopyFrom(TtfTableBase table)
        {
            if (table == null)
            {
                return;
            }

            // Table with other table type isn't accepted
            TtfMaxpTable tmaxpTable = table as TtfMaxpTable;
            if (tmaxpTable == null)
            {
                throw ExceptionFactory.CreateException(
                    typeof(FontDataException),
                    MessageFormatter.Create(
                        ErrorDescriptors.ErrorDescriptor05.GetCode(),
                        ErrorDescriptors.ErrorDescriptor05.GetMessage(),
                        new object[] { Tag }));
            }

            // The version object is cloned so that later changes through SetTableVersion on either
            // table do not affect the other.
            this.tableVersion = (tmaxpTable.TableVersion.Clone()) as Version16Dot16;

            this.version = tmaxpTable.version;

            this.numGlyphs = tmaxpTable.numGlyphs;

            // The limit fields are copied even from a 0.5 table, where they keep whatever defaults
            // the source table had.
            this.maxPoints = tmaxpTable.maxPoints;
            this.maxContours = tmaxpTable.maxContours;
            this.maxComponentPoints = tmaxpTable.MaxComponentPoints;
            this.maxComponentContours = tmaxpTable.maxComponentContours;
            this.maxZones = tmaxpTable.maxZones;
            this.maxTwilightPoints = tmaxpTable.maxTwilightPoints;
            this.maxStorage = tmaxpTable.maxStorage;
            this.maxFunctionDefs = tmaxpTable.maxFunctionDefs;
            this.maxInstructionDefs = tmaxpTable.maxInstructionDefs;
            this.maxStackElements = tmaxpTable.maxStackElements;
            this.maxSizeOfInstructions = tmaxpTable.maxSizeOfInstructions;
            this.maxComponentElements = tmaxpTable.maxComponentElements;
            this.maxComponentDepth = tmaxpTable.maxComponentDepth;
        }
    }
}
