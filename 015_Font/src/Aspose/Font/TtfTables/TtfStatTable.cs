using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Font.Ttf;

namespace Aspose.Font.TtfTables
{
    /// <summary>
    /// "STAT" — Style Attributes. Describes design-axis names and axis-value tables.
    /// </summary>
    public partial class TtfStatTable : TtfTableBase
    {
        /// <summary>
        /// Value of flags of axis value table
        /// </summary>
        [Flags]
        public enum AxisValueTableFlags : ushort
        {
            /// <summary>
            /// Flags axisvalue OlderSiblingFontAttribute
            /// </summary>
            OlderSiblingFontAttribute = 0x0001,
            /// <summary>
            /// Flags axisvalue ElidableAxisValueName
            /// </summary>
            ElidableAxisValueName = 0x0002,
            /// <summary>
            /// Flags axisvalue Reserved
            /// </summary>
            Reserved = 0xFFFC
        }

        #region OT STAT v1.3
        private ushort m_majorVersion;
        private ushort m_minorVersion;
        private ushort m_elidedFallbackNameId;
        private List<AxisRecord> m_axisRecords = new List<AxisRecord>();
        private List<AxisValueTableBase> m_axisValueTables = new List<AxisValueTableBase>();
        private ushort m_designAxisSize = 8;
        #endregion

        internal TtfStatTable(TableRecord3 record, uint length, uint offset, uint checkSum)
            : base(record, length, offset, checkSum) { }

        internal TtfStatTable(TtfTableRepository repository, Ttf.TtfFont font)
            : base(repository, font) { }

        /// <summary>STAT tag</summary>
        public static string Tag => StringDecoder.GetString(1905197044);

        /// <summary>
        /// The <c>elidedFallbackNameID</c> field — identifies the name record to use
        /// when a particular value is omitted (elidedFallbackNameID = elided fallback).
        /// </summary>
        public ushort ElidedFallbackNameId { get { ReadTable(); return m_elidedFallbackNameId; } }

        /// <summary>
        /// Resolved string of the elided-fallback name. <c>null</c> if no <c>NameTable</c> bound.
        /// </summary>
        public string ElidedFallbackName
        {
            get
            {
                ReadTable();
                return GetOwner().GetTtfFont().TtfTables.NameTable == null ? null
                    : GetOwner().GetTtfFont().TtfTables.NameTable.GetNameById((TtfNameTable.NameId)m_elidedFallbackNameId);
            }
        }

        /// <summary>
        /// Number of design axes in this STAT table. Maps to <c>designAxisCount</c> (OT STAT v1.3).
        /// </summary>
        public ushort DesignAxisCount { get { ReadTable(); return (ushort)m_axisRecords.Count; } }

        /// <summary>
        /// Total number of axis value tables. Maps to <c>axisValueCount</c> (OT STAT v1.3).
        /// </summary>
        public ushort AxisValueCount { get { ReadTable(); return (ushort)m_axisValueTables.Count; } }

        /// <summary>
        /// Per-axis-tag records. Maps to <c>AxisRecord</c> array (OT STAT v1.3).
        /// </summary>
        public AxisRecord[] AxisRecords { get { ReadTable(); return m_axisRecords.ToArray(); } }

        /// <summary>
        /// Axis-value tables. Maps to <c>AxisValueTable</c> array (OT STAT v1.3).
        /// </summary>
        public AxisValueTableBase[] AxisValueTables { get { ReadTable(); return m_axisValueTables.ToArray(); } }

        internal override void Read(BinaryFontReader reader)
        {
            base.Read(reader);
        }

        internal override void ReadBody(BinaryFontReader reader)
        {
            base.ReadBody(reader);

            // A table created in memory has no bytes in the font file, so it keeps its defaults:
            // empty lists and a design-axis record size of 8.
            if (!IsNew())
            {
                // Every offset read below is relative to the start of this table, so the reader
                // must begin exactly at Offset.
                reader.SeekTo(Offset);

                m_majorVersion = reader.ReadUInt16();
                m_minorVersion = reader.ReadUInt16();
                // The stored record size is kept and used as the stride in ParseAxes. This lets
                // records larger than the 8 bytes read here be stepped over correctly.
                m_designAxisSize = reader.ReadUInt16();
                ushort designAxisCount = reader.ReadUInt16();
                uint designAxisOffset = reader.ReadUInt32();
                ushort axisValueCount = reader.ReadUInt16();
                uint offsetToAxisValueOffsets = reader.ReadUInt32();

                // Version 1.0 headers end after offsetToAxisValueOffsets, so elidedFallbackNameID
                // is read only for other versions. For 1.0 the field stays 0.
                if (m_majorVersion != 1 || m_minorVersion != 0)
                {
                    m_elidedFallbackNameId = reader.ReadUInt16();
                }

                // Axis value tables refer to design axes by index. Values without any axes are
                // rejected before any record is parsed.
                if (axisValueCount > 0 && designAxisCount <= 0)
                {
                    throw ExceptionFactory.CreateFontException(MessageFormatter.Format(ErrorDescriptors.ErrorDescriptor01.GetKey(), ErrorDescriptors.ErrorDescriptor01.GetText(), new object[] { designAxisCount, axisValueCount }));
                }

                // Axes are parsed before values. Both methods seek on their own, so this order
                // only fixes the order the lists are filled in.
                ParseAxes(designAxisOffset, designAxisCount, m_designAxisSize, reader);
                ParseAxisValue(offsetToAxisValueOffsets, axisValueCount, reader);
            }
        }

        internal override void Serialize(out byte[] data, out uint offset, out uint checkSum)
        {
            // An unchanged table read from the font is emitted by the base class as it was. Only
            // new or edited tables are rebuilt from the fields.
            if (IsNew() || IsModified())
            {
                using (MemoryStream stream = new MemoryStream())
                using (BigEndianWriter writer = new BigEndianWriter(stream, true))
                {
                    // Both blobs are built first because the header must record where the axis
                    // array ends. The value tables also need their offsets before anything is
                    // written.
                    byte[] axisRecords = GetAxisRecordsArray();
                    ushort[] selectedValueOffsets;
                    byte[] axisValueTables = GetAxisValueTables(out selectedValueOffsets);


                    writer.WriteUInt16(m_majorVersion);
                    writer.WriteUInt16(m_minorVersion);
                    // GetAxisRecordsArray always emits 8-byte records, so the header states that size.
                    m_designAxisSize = 8;
                    writer.WriteUInt16(m_designAxisSize);
                    writer.WriteUInt16((ushort)m_axisRecords.Count);

                    // 20 is the size of the header with elidedFallbackNameID: 2+2+2+2+4+2+4+2
                    // bytes. The axis records follow it directly.
                    uint designAxisOffset = 20; /* header size */

                    // The offsets array comes right after the axis records. For example, 3 axes of
                    // 8 bytes put it at 20 + 24 = 44.
                    uint offsetToAxisValueOffsets = (uint)(designAxisOffset + axisRecords.Length);

                    writer.WriteUInt32Copy(designAxisOffset);
                    writer.WriteUInt16((ushort)m_axisValueTables.Count);
                    writer.WriteUInt32Copy(offsetToAxisValueOffsets);
                    // This field is always written, so the output always has the 20-byte header
                    // layout assumed by designAxisOffset.
                    writer.WriteUInt16(m_elidedFallbackNameId);

                    // write axis
                    writer.WriteBytes(axisRecords);


                    // write axes values
                    foreach (ushort offsetItem in selectedValueOffsets)
                    {
                        // Each offset is 16-bit and counts from the start of this offsets array,
                        // not from the table start. That is why the first one equals the array's
                        // own length.
                        writer.WriteUInt16(offsetItem);
                    }

                    // The value tables must directly follow the offsets array, because
                    // GetAxisValueTables computed the offsets on that assumption.
                    writer.WriteBytes(axisValueTables);

                    WriteData(writer, stream, out data, out offset, out checkSum);
                    return;
                }
            }

            base.Serialize(out data, out offset, out checkSum);
        }


        internal override void CopyFrom(TtfTableBase header)
        {
            // A null source leaves this table unchanged and does not mark it modified.
            if (header == null)
                return;

            TtfStatTable table = header as TtfStatTable;

            if (table == null)
            {
                throw ExceptionFactory.CreateException(typeof(FontDataException), MessageFormatter.Format(ErrorDescriptors.ErrorDescriptor05.GetKey(), ErrorDescriptors.ErrorDescriptor05.GetText(), new object[] { Tag }));
            }

            // The public property is used so the source is read from the font before copying. The
            // private fields below are taken after that read.
            m_elidedFallbackNameId = table.ElidedFallbackNameId;
            m_majorVersion = table.m_majorVersion;
            m_minorVersion = table.m_minorVersion;

            m_axisRecords.Clear();

            // New AxisRecord instances are created so the two tables do not share record objects.
            foreach (AxisRecord axisRecord in table.m_axisRecords)
            {
                m_axisRecords.Add(new AxisRecord(axisRecord.Tag, axisRecord.AxisNameId, axisRecord.AxisOrdering));
            }

            m_axisValueTables.Clear();

            // Going through the property reads the source table if needed. Each value table is
            // then cloned, so edits to one font do not show in the other.
            foreach (AxisValueTableBase axisValueTable in table.AxisValueTables)
            {
                m_axisValueTables.Add(axisValueTable.Clone());
            }

            // Marking the table modified forces Serialize to rebuild it instead of reusing the
            // source bytes.
            SetModified(true);
        }

        /// <summary>
        /// Value of axis record in STAT table
        /// </summary>
        public class AxisRecord
        {
            private string m_tag;
            private ushort m_axisNameId;
            private ushort m_axisOrdering;

            /// <summary>
            /// Constructs axis record object by given parameters
            /// </summary>
            /// <param name="tag">4-byte string that identifies the axis</param>
            /// <param name="axisNameId">the name identifier for the axis.</param>
            /// <param name="axisOrdering">Ordering of the axis, for font-user interfaces -  to group like axes</param>
            public AxisRecord(string tag, ushort axisNameId, ushort axisOrdering)
            {
                m_tag = tag;
                m_axisNameId = axisNameId;
                m_axisOrdering = axisOrdering;
            }

            /// <summary>
            /// A tag identifying the axis of design variation.
            /// </summary>
            public string Tag { get { return m_tag; } }


            /// <summary>
            /// The <c>axisNameID</c> value.
            /// </summary>
            public ushort AxisNameId { get { return m_axisNameId; } }

            /// <summary>
            /// Ordering of the axis, for interface layout purposes (e.g. grouping axes
            /// like "wdth" + "wght" together).
            /// </summary>
            public ushort AxisOrdering { get { return m_axisOrdering; } }
        }

        /// <summary>
        /// Value of the axis-value record for format 4
        /// </summary>
        public class AxisValue
        {
            private ushort m_axisIndex;
            private float m_value;

            /// <summary>
            /// Constructs AxisValue by given parameters
            /// </summary>
            /// <param name="axisIndex">Zero-based index of the axis this value applies to (an axis index into the <c>STAT</c> DesignAxisRecord).</param>
            /// <param name="value">The axis-value coordinate in user space</param>
            public AxisValue(ushort axisIndex, float value)
            {
                m_axisIndex = axisIndex;
                m_value = value;
            }

            /// <summary>
            /// Zero-based index of the axis this value applies to (an axis index
            /// into the parent DesignAxisRecord array).
            /// </summary>
            public ushort AxisIndex { get { return m_axisIndex; } }

            /// <summary>
            /// The fixed value of the axis.
            /// </summary>
            public float Value { get { return m_value; } }
        }

        /// <summary>
        /// Base class of axis value tables
        /// </summary>
        public abstract class AxisValueTableBase
        {
            #region Properties

            /// <summary>
            /// Format (class 1..4)
            /// </summary>
            public ushort Format { get { return format; } }

            /// <summary>
            /// Flags.
            /// </summary>
            public ushort Flags { get { return flags; } }

            /// <summary>
            /// The name identifier for the axis value.
            /// </summary>
            public ushort ValueNameId { get { return valueNameId; } }

            /// <summary>
            /// Resolved string of the value name. <c>null</c> if no <c>NameTable</c> bound.
            /// </summary>
            public string ValueName
            {
                get
                {
                    // A value table without a bound font, or a font without a name table, yields
                    // null rather than throwing.
                    if (font == null || font.TtfTables.NameTable == null)
                        return null;
                    return font.TtfTables.NameTable.GetNameById((TtfNameTable.NameId)valueNameId);
                }
            }

            /// <summary>
            /// These fields are internal so the format subclasses' Read methods can fill them in
            /// place.
            /// </summary>
            internal ushort format;
            internal ushort flags;
            internal ushort valueNameId;

            internal Ttf.TtfFont font;
            internal abstract string GetLookupKey();
            internal abstract void Read(BinaryFontReader reader);

            internal abstract long Write(BigEndianWriter writer);
            #endregion

            #region Constructors

            internal AxisValueTableBase(ushort format, ushort flags, ushort valueNameId)
            {
                this.format = format;
                this.flags = flags;
                this.valueNameId = valueNameId;
            }

            /// <summary>
            /// Used when parsing. Flags and valueNameId are left at zero here and set later by
            /// Read.
            /// </summary>
            internal AxisValueTableBase(ushort format, Ttf.TtfFont font)
            {
                this.format = format;
                this.font = font;
            }

            #endregion

            #region Internal logic methods

            /// <summary>
            /// The font reference is shared, not copied, so a clone resolves names against the same
            /// font.
            /// </summary>
            internal virtual void CopyFrom(AxisValueTableBase table)
            {
                format = table.Format;
                flags = table.Flags;
                valueNameId = table.ValueNameId;
                font = table.font;
            }

            internal abstract AxisValueTableBase CreateEmpty();

            /// <summary>
            /// Writes the 8-byte common header of formats 1 to 3 and returns its length. Format 4
            /// has a count in place of the axis index, so it writes its own header.
            /// </summary>
            internal long WriteHeader(ushort axisIndex, BigEndianWriter writer)
            {
                long offset = writer.GetPosition();

                writer.WriteUInt16(format);
                writer.WriteUInt16(axisIndex);
                writer.WriteUInt16(flags);
                writer.WriteUInt16(valueNameId);

                return writer.GetPosition() - offset;
            }

            internal void SetFont(Ttf.TtfFont font)
            {
                this.font = font;
            }

            /// <summary>
            /// Throws a FontDataException naming cls when the table is not of type T, instead of
            /// returning null.
            /// </summary>
            internal T CastTo<T>(AxisValueTableBase table, string cls) where T : AxisValueTableBase
            {
                T format = table as T;

                if (format == null)
                {
                    throw ExceptionFactory.CreateException(typeof(FontDataException), MessageFormatter.Format(ErrorDescriptors.ErrorDescriptor05.GetKey(), ErrorDescriptors.ErrorDescriptor05.GetText(), new object[] { cls }));
                }

                return format;
            }

            /// <summary>
            /// Built on CreateEmpty plus CopyFrom, so every subclass must override both for the
            /// clone to keep its own fields.
            /// </summary>
            internal AxisValueTableBase Clone()
            {
                AxisValueTableBase table = this.CreateEmpty();

                table.CopyFrom(this);

                return table;
            }

            #endregion
        }

        /// <summary>
        /// Format 1
        /// </summary>
        public partial class AxisValueTableFormat1 : AxisValueTableBase
        {
            private ushort axisIndex;
            private float value;

            /// <summary>
            /// Constructs format 1 axis value table by given parameters
            /// </summary>
            public AxisValueTableFormat1(ushort flags, ushort valueNameId, ushort axisIndex, float value)
                : base(1, flags, valueNameId)
            {
                this.axisIndex = axisIndex;
                this.value = value;
            }

            internal override string GetLookupKey() => StringDecoder.GetString(1905196932);
            internal override TtfStatTable.AxisValueTableBase CreateEmpty()
            {
                return new AxisValueTableFormat1();
            }

            /// <summary>
            /// The <c>AxisIndex</c> value.
            /// </summary>
            public ushort AxisIndex { get { return axisIndex; } }

            /// <summary>
            /// The 16-bit fixed value at which the axis is evaluated.
            /// </summary>
            public float Value { get { return value; } }

            /// <summary>
            /// The format word has already been consumed by ReadAxisValueTable. Reading starts at
            /// axisIndex.
            /// </summary>
            internal override void Read(BinaryFontReader reader)
            {
                axisIndex = reader.ReadUInt16();
                flags = reader.ReadUInt16();
                valueNameId = reader.ReadUInt16();
                // Fixed is a 16.16 value, so 1.5 is stored as 0x00018000.
                value = reader.ReadFixed();
            }

            internal override long Write(BigEndianWriter writer)
            {
                long result = WriteHeader(axisIndex, writer);
                long position = writer.GetPosition();
                writer.WriteFixedFloat(value);
                // Returns the total bytes written: 8 of header plus 4 of Fixed, 12 in all. The
                // caller uses this to place the next table.
                return result + (writer.GetPosition() - position);
            }
        }

        /// <summary>
        /// Format 2
        /// </summary>
        public partial class AxisValueTableFormat2 : AxisValueTableBase
        {
            private ushort axisIndex;
            private float nominalValue;
            private float rangeMinValue;
            private float rangeMaxValue;

            /// <summary>
            /// Constructs format 2 axis value table by given parameters
            /// </summary>
            public AxisValueTableFormat2(ushort flags, ushort valueNameId, ushort axisIndex, float nominalValue, float rangeMinValue, float rangeMaxValue)
                : base(2, flags, valueNameId)
            {
                this.axisIndex = axisIndex;
                this.nominalValue = nominalValue;
                this.rangeMinValue = rangeMinValue;
                this.rangeMaxValue = rangeMaxValue;
            }

            internal override string GetLookupKey() => StringDecoder.GetString(1905196960);
            internal override TtfStatTable.AxisValueTableBase CreateEmpty()
            {
                return new AxisValueTableFormat2();
            }

            /// <summary>
            /// The <c>AxisIndex</c> value.
            /// </summary>
            public ushort AxisIndex { get { return axisIndex; } }

            /// <summary>
            /// The 16-bit fixed value at which the axis is evaluated.
            /// </summary>
            public float NominalValue { get { return nominalValue; } }

            /// <summary>
            /// Minimum value of the 16-bit fixed value range over which the axis is evaluated.
            /// </summary>
            public float RangeMinValue { get { return rangeMinValue; } }

            /// <summary>
            /// Maximum value of the 16-bit fixed value range over which the axis is evaluated.
            /// </summary>
            public float RangeMaxValue { get { return rangeMaxValue; } }

            /// <summary>
            /// As in format 1, the format word was read by the caller. Format 2 adds three Fixed
            /// values, 20 bytes in all.
            /// </summary>
            internal override void Read(BinaryFontReader reader)
            {
                axisIndex = reader.ReadUInt16();
                flags = reader.ReadUInt16();
                valueNameId = reader.ReadUInt16();
                nominalValue = reader.ReadFixed();
                rangeMinValue = reader.ReadFixed();
                rangeMaxValue = reader.ReadFixed();
            }

            internal override long Write(BigEndianWriter writer)
            {
                long result = WriteHeader(axisIndex, writer);
                long position = writer.GetPosition();


                writer.WriteFixedFloat(nominalValue);
                writer.WriteFixedFloat(rangeMinValue);
                writer.WriteFixedFloat(rangeMaxValue);
                
                // Returns 8 + 12 = 20 bytes for this format.
                return result + (writer.GetPosition() - position);
            }
        }

        /// <summary>
        /// Format 3
        /// </summary>
        public partial class AxisValueTableFormat3 : AxisValueTableBase
        {
            private ushort axisIndex;
            private float value;
            private float linkedValue;

            /// <summary>
            /// Constructs format 3 axis value table by given parameters
            /// </summary>
            public AxisValueTableFormat3(ushort flags, ushort valueNameId, ushort axisIndex, float value, float linkedValue)
                : base(3, flags, valueNameId)
            {
                this.axisIndex = axisIndex;
                this.value = value;
                this.linkedValue = linkedValue;
            }

            internal override string GetLookupKey() => StringDecoder.GetString(1905196988);
            internal override TtfStatTable.AxisValueTableBase CreateEmpty()
            {
                return new AxisValueTableFormat3();
            }

            /// <summary>
            /// The <c>AxisIndex</c> value.
            /// </summary>
            public ushort AxisIndex { get { return axisIndex; } }

            /// <summary>
            /// The 16-bit fixed value at which the axis is evaluated.
            /// </summary>
            public float Value { get { return value; } }

            /// <summary>
            /// The 16-bit fixed value of the linked axis for a style link (format 3 axis value).
            /// </summary>
            public float LinkedValue { get { return linkedValue; } }

            /// <summary>
            /// The format word was read by the caller. Format 3 stores a value and a linked value,
            /// 16 bytes in all.
            /// </summary>
            internal override void Read(BinaryFontReader reader)
            {
                axisIndex = reader.ReadUInt16();
                flags = reader.ReadUInt16();
                valueNameId = reader.ReadUInt16();
                value = reader.ReadFixed();
                linkedValue = reader.ReadFixed();
            }

            internal override long Write(BigEndianWriter writer)
            {
                long result = WriteHeader(axisIndex, writer);
                long position = writer.GetPosition();


                writer.WriteFixedFloat(value);
                writer.WriteFixedFloat(linkedValue);

                // Returns 8 + 8 = 16 bytes for this format.
                return result + (writer.GetPosition() - position);
            }
        }

        /// <summary>
        /// Format 4
        /// </summary>
        public partial class AxisValueTableFormat4 : AxisValueTableBase
        {
            private List<AxisValue> axisValues;

            /// <summary>
            /// Constructs format 4 axis value table by given parameters
            /// </summary>
            public AxisValueTableFormat4(ushort flags, ushort valueNameId, AxisValue[] axisValues)
                : base(4, flags, valueNameId)
            {
                // The caller's array is copied into a new list, so later changes to that array do
                // not affect this table.
                this.axisValues = new List<AxisValue>(axisValues);
            }

            internal AxisValueTableFormat4(ushort format, Ttf.TtfFont font) : base(format, font)
            {
                // Starts empty so that Read can append the records it parses.
                axisValues = new List<AxisValue>();
            }

            internal override string GetLookupKey() => StringDecoder.GetString(1905197016);
            internal override TtfStatTable.AxisValueTableBase CreateEmpty()
            {
                return new AxisValueTableFormat4();
            }

            /// <summary>
            /// The <c>AxisValues</c> value.
            /// </summary>
            public AxisValue[] AxisValues { get { return axisValues.ToArray(); } }

            /// <summary>
            /// In format 4 the word after the format is the axis count, not an axis index. The
            /// layout therefore differs from formats 1 to 3.
            /// </summary>
            internal override void Read(BinaryFontReader reader)
            {
                ushort axisCount = reader.ReadUInt16();
                flags = reader.ReadUInt16();
                valueNameId = reader.ReadUInt16();

                // ValueTableRecord size: 2 (axisIndex) + 4 (value Fixed) = 6 bytes.
                if (reader.GetLength() - reader.GetPosition() < axisCount * 6)
                {
                    // Fails before allocating anything when the stated count would run past the
                    // end of the data. For example, 10 axes need 60 bytes.
                    throw ExceptionFactory.CreateFontException(ErrorDescriptors.ErrorDescriptor03);
                }

                for (int i = 0; i < axisCount; i++)
                {
                    ushort axisIndex = reader.ReadUInt16();
                    float value = reader.ReadFixed();
                    axisValues.Add(new AxisValue(axisIndex, value));
                }
            }

            internal override long Write(BigEndianWriter writer)
            {
                long startPos = writer.GetPosition();

                writer.WriteUInt16(format);
                // The count is taken from the list at write time, so added or removed values stay
                // consistent with the records that follow.
                writer.WriteUInt16((ushort)axisValues.Count);
                writer.WriteUInt16(flags);
                writer.WriteUInt16(valueNameId);

                foreach (AxisValue valueAxis in axisValues)
                {
                    writer.WriteUInt16(valueAxis.AxisIndex);
                    writer.WriteFixedFloat(valueAxis.Value);
                }

                // Returns the byte count: 8 plus 6 per axis, so 2 axes give 20 bytes.
                return writer.GetPosition() - startPos;
            }
        }

        #region Public methods
        /// <summary>
        /// Erases all axis records
        /// </summary>
        public void ClearAxisRecords()
        {
            m_axisRecords.Clear();
            SetModified(true);
        }

        /// <summary>
        /// Adds an <paramref name="axisRecord"/>.
        /// </summary>
        public void AddAxisRecord(AxisRecord axisRecord)
        {
            // The record is stored by reference. Later edits to the caller's object are not
            // possible, since AxisRecord is read-only.
            m_axisRecords.Add(axisRecord);
            SetModified(true);
        }

        /// <summary>
        /// Erases all axis value tables
        /// </summary>
        public void ClearAxisValueTables()
        {
            m_axisValueTables.Clear();
            SetModified(true);
        }

        /// <summary>
        /// Adds an <paramref name="axisValueTable"/>.
        /// </summary>
        public void AddAxisValueTable(AxisValueTableBase axisValueTable)
        {
            // The table is bound to this font so that ValueName can resolve its name. This
            // replaces any font it was bound to before.
            axisValueTable.SetFont(GetOwner().GetTtfFont());

            m_axisValueTables.Add(axisValueTable);
            SetModified(true);
        }
        #endregion


        #region Private methods
        private void ParseAxes(uint offsetToAxisRecords, ushort axisRecordCount, ushort axisRecordSize, BinaryFontReader reader)
        {
            // With no axes, the offset field is ignored and nothing is read.
            if (axisRecordCount == 0)
                return;

            long axisArrayOffset = Offset + offsetToAxisRecords;

            // Validate the axis-record array fits in the table.
            if (reader.GetLength() - axisArrayOffset < axisRecordSize * axisRecordCount)
                throw ExceptionFactory.CreateFontException(ErrorDescriptors.ErrorDescriptor02);

            for (int i = 0; i < axisRecordCount; i++)
            {
                // Seeking per record by the declared size skips any trailing bytes of a larger
                // record. Only the first 8 bytes are read.
                reader.SeekTo(axisArrayOffset + i * axisRecordSize);

                string axisTag = reader.ReadAscii(4);
                ushort axisNameId = reader.ReadUInt16();
                ushort axisOrdering = reader.ReadUInt16();

                this.m_axisRecords.Add(new AxisRecord(axisTag, axisNameId, axisOrdering));
            }
        }

        private void ParseAxisValue(uint offsetToAxisValueOffsets, ushort axisValueCount, BinaryFontReader reader)
        {
            // With no values, the offsets field is not checked at all.
            if (axisValueCount == 0)
                return;

            // An offset of 0 would point back at the header, so a nonzero count with a zero offset
            // is rejected.
            if (offsetToAxisValueOffsets == 0)
            {
                throw ExceptionFactory.CreateFontException(ErrorDescriptors.ErrorDescriptor04);
            }

            long axisValueOffsetsOffset = Offset + offsetToAxisValueOffsets;
            ushort[] arrayValueOffsets = new ushort[axisValueCount];

            // All offsets are read first. The seeks in the next loop would otherwise move the
            // reader off the offsets array.
            reader.SeekTo(axisValueOffsetsOffset);
            for (int i = 0; i < axisValueCount; i++)
            {
                arrayValueOffsets[i] = reader.ReadUInt16();
            }

            for (int i = 0; i < axisValueCount; i++)
            {
                // Each offset counts from the start of the offsets array, matching how Serialize
                // writes them.
                reader.SeekTo(axisValueOffsetsOffset + arrayValueOffsets[i]);
                AxisValueTableBase axisValueTable = ReadAxisValueTable(reader);
                // Tables of an unknown format are skipped.
                if (axisValueTable != null)
                    this.m_axisValueTables.Add(axisValueTable);
            }
        }

        private AxisValueTableBase ReadAxisValueTable(BinaryFontReader reader)
        {
            AxisValueTableBase axis = null;

            // The format word selects the subclass. The subclass Read continues from the next
            // field.
            ushort axisTableFormat = reader.ReadUInt16();

            switch (axisTableFormat)
            {
                case 1:
                    axis = new AxisValueTableFormat1(axisTableFormat, GetOwner().GetTtfFont());
                    break;
                case 2:
                    axis = new AxisValueTableFormat2(axisTableFormat, GetOwner().GetTtfFont());
                    break;
                case 3:
                    axis = new AxisValueTableFormat3(axisTableFormat, GetOwner().GetTtfFont());
                    break;
                case 4:
                    axis = new AxisValueTableFormat4(axisTableFormat, GetOwner().GetTtfFont());
                    break;
                default:
                    return null;
            }

            axis.Read(reader);

            return axis;
        }

        /// <returns>the coded array of axis value tables</returns>
        private byte[] GetAxisValueTables(out ushort[] aoffset)
        {
            // Offsets are filled in the same order the tables are written, so index i of aoffset
            // belongs to table i.
            aoffset = new ushort[m_axisValueTables.Count];

            int i;

            // The first table starts right after the offsets array, which takes 2 bytes per table.
            long headerAxisValueOffsetSize = aoffset.Length * /*sizeof UInt16*/2;

            using (MemoryStream result = new MemoryStream())
            using (BigEndianWriter writer = new BigEndianWriter(result, true))
            {
                long position = 0;

                for (i = 0; i < m_axisValueTables.Count; i++)
                {
                    // Each offset is the previous offset plus the previous table's size. With 3
                    // tables of 12, 20 and 12 bytes, the offsets are 6, 18 and 38.
                    if (i != 0)
                        aoffset[i] = (ushort)(aoffset[i - 1] + position);
                    else
                        aoffset[i] = (ushort)(headerAxisValueOffsetSize);

                    // The size is kept for the next iteration. Write returns the bytes emitted by
                    // that table.
                    position = (ushort)(m_axisValueTables[i].Write(writer));
                }

                return result.ToArray();
            }
        }

        /// <returns>the coded array of design axis records</returns>
        private byte[] GetAxisRecordsArray()
        {
            using (MemoryStream result = new MemoryStream())
            using (BigEndianWriter writer = new BigEndianWriter(result, true))
            {
                foreach (AxisRecord axisRecord in m_axisRecords)
                {
                    string tag = axisRecord.Tag;

                    // Axis tags are exactly 4 ASCII bytes. Longer tags are cut and shorter ones
                    // padded, so each record stays 8 bytes, as m_designAxisSize claims.
                    if (tag.Length > 4)
                    {
                        tag = tag.Substring(0, 4);
                    }
                    else
                    {
                        tag = TtfFontWriter2.PadTag(tag);
                    }

                    // axis tag tag = 4 chars
                    writer.WriteAscii(tag);

                    // name axis id tag = 2 bytes
                    writer.WriteUInt16(axisRecord.AxisNameId);
                    // axis order tag = 2 bytes
                    writer.WriteUInt16(axisRecord.AxisOrdering);
                }

                return result.ToArray();
            }
        }
        #endregion
    }
}
