/*
 * Models the optional header that carries extra references, reference lists, formulas and a
 * relationship id alongside an XLSB record, and converts it to and from bytes. Constructors build
 * it from a sparkline group, a sparkline, a conditional format collection, a single condition or a
 * conditional formatting value, reordering each formula into the record layout. Options turns the
 * parts that are present into bit flags, and RecordSize gives the byte count Write needs. Read
 * parses the layout, checking each count against the buffer before allocating. GetSqrefAreas and
 * GetRgRefAreas flatten the parsed areas for callers.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.OpenXLSB.DataInfo
{
    /// <summary>
    /// Specifies a non-BIFF12 structure. This structure is ignored.
    /// </summary>
    internal class XlsbFRTHeader
    {
        /// <summary>
        /// optional. An array of cellRef records.
        /// </summary>
        internal XlsbFRTRef[] rgRefs;

        /// <summary>
        /// optional. An array of FRTSqref records.
        /// </summary>
        internal XlsbFRTSqref[] rgSqrefs;

        /// <summary>
        /// optional. An array of SharedFormula1 records.
        /// </summary>
        internal byte[][] Formulas;

        /// <summary>
        /// Present only when non-null; it sets flag 0x08 and is written as a nullable wide string.
        /// </summary>
        internal string RId;

        internal XlsbFRTHeader()
        {
        }

        /// <summary>
        /// Only the horizontal axis date formula is carried, converted by ToFRTFormula; without one
        /// the header has no parts and Options is 0.
        /// </summary>
        internal XlsbFRTHeader(SparklineGroup group)
        {
            if (group.m_HorizontalAxisDateValue != null)
            {
                this.Formulas = new byte[1][];
                Formulas[0] = ToFRTFormula(group.m_HorizontalAxisDateValue);
            }
        }

        /// <summary>
        /// Always produces one sqref with option 2 covering the single cell at the sparkline's row
        /// and column. It adds the sparkline's formula when there is one, so Options is 0x02 or
        /// 0x06.
        /// </summary>
        internal XlsbFRTHeader(Sparkline line)
        {
            this.rgSqrefs = new XlsbFRTSqref[1];
            XlsbFRTSqref sqref = new XlsbFRTSqref();
            this.rgSqrefs[0] = sqref;
            sqref.FRTSqrefOption = 2;
            sqref.CellAreas = new CellArea[1];
            // CellArea is a struct here, so its four fields are assigned before the value is
            // copied into the array.
            CellArea CA;
            CA.EndRow = CA.StartRow = line.Row;
            CA.EndColumn = CA.StartColumn = line.Column;
            sqref.CellAreas[0] = CA;
            if (line.Formula != null)
            {
                this.Formulas = new byte[1][];
                Formulas[0] = ToFRTFormula(line.Formula);
            }
        }

        /// <summary>
        /// Copies every area of the collection into one sqref with option 2; an empty collection
        /// gives an empty area array, not null.
        /// </summary>
        internal XlsbFRTHeader(FormatConditionCollection fcs)
        {
            this.rgSqrefs = new XlsbFRTSqref[1];
            XlsbFRTSqref sqref = new XlsbFRTSqref();
            this.rgSqrefs[0] = sqref;
            sqref.FRTSqrefOption = 2;

            sqref.CellAreas = new CellArea[fcs.mAreas.Count];
            for (int i = 0; i < fcs.mAreas.Count; i++)
                sqref.CellAreas[i] = (CellArea)fcs.mAreas[i];
        }

        /// <summary>
        /// Converts the in-memory layout (content length, content, extra length, extra bytes) into
        /// the record layout (content length, extra length, content, extra bytes), keeping the
        /// total size. For example, content length 3 and extra length 2 turn [3][abc][2][de] into
        /// [3][2][abc][de], 13 bytes either way.
        /// </summary>
        internal static byte[] ToFRTFormula(byte[] formula)
        {
            byte[] buffer = new byte[formula.Length];
            int conLength = BitConverter.ToInt32(formula, 0);
            int ex = BitConverter.ToInt32(formula, conLength + 4);

            int offset = 0;
            Array.Copy(formula, 0, buffer, offset, 4);
            offset += 4;
            Array.Copy(formula, conLength + 4, buffer, offset, 4);
            offset += 4;
            Array.Copy(formula, 4, buffer, offset, conLength);
            offset += conLength;
            // With no extra bytes, the two length fields and the content already fill the buffer.
            if (ex != 0)
            {
                Array.Copy(formula, conLength + 8, buffer, offset, ex);
                offset += ex;
            }
            return buffer;
        }

        /// <summary>
        /// Carries up to two formulas, first then second, skipping null ones; with neither,
        /// Formulas stays null. Each formula is reordered exactly as ToFRTFormula does, and a
        /// zero-length Array.Copy of extra bytes does nothing.
        /// </summary>
        internal XlsbFRTHeader(FormatCondition fc)
        {
            int count = 0;
            if (fc.BinaryFormula1 != null) count++;
            if (fc.BinaryFormula2 != null) count++;
            if (count != 0)
            {
                this.Formulas = new byte[count][];
                count = 0;

                if (fc.BinaryFormula1 != null) this.Formulas[count++] = fc.BinaryFormula1;
                if (fc.BinaryFormula2 != null) this.Formulas[count++] = fc.BinaryFormula2;

                for (int i = 0; i < this.Formulas.Length; i++)
                {
                    byte[] cell = this.Formulas[i];
                    byte[] buffer = new byte[cell.Length];
                    int conLength = BitConverter.ToInt32(cell, 0);
                    int ex = BitConverter.ToInt32(cell, conLength + 4);

                    Array.Copy(cell, 0, buffer, 0, 4);
                    Array.Copy(cell, conLength + 4, buffer, 4, 4);
                    Array.Copy(cell, 4, buffer, 8, conLength);
                    Array.Copy(cell, conLength + 8, buffer, conLength + 8, ex);
                    this.Formulas[i] = buffer;
                }
            }
        }

        /// <summary>
        /// Only a formula value with binary data is carried, reordered the same way; otherwise the
        /// header has no parts.
        /// </summary>
        internal XlsbFRTHeader(ConditionalFormattingValue fc)
        {
            if (fc.IsFormula && fc.BinaryFormula != null)
            {
                this.Formulas = new byte[1][];
                byte[] cell = fc.BinaryFormula;
                byte[] buffer = new byte[cell.Length];
                int conLength = BitConverter.ToInt32(cell, 0);
                int ex = BitConverter.ToInt32(cell, conLength + 4);

                Array.Copy(cell, 0, buffer, 0, 4);
                Array.Copy(cell, conLength + 4, buffer, 4, 4);
                Array.Copy(cell, 4, buffer, 8, conLength);
                Array.Copy(cell, conLength + 8, buffer, conLength + 8, ex);
                this.Formulas[0] = buffer;
            }
        }

        /// <summary>
        /// Returns null when there are no sqrefs; otherwise it returns all areas of all sqrefs in
        /// order. Sqrefs whose area array is null are skipped, as Read leaves them when their count
        /// is zero or less.
        /// </summary>
        internal CellsSs.AreaCollectionMergeAndConcat GetSqrefAreas()
        {
            if (this.rgSqrefs == null) return null;

            CellsSs.AreaCollectionMergeAndConcat col = new CellsSs.AreaCollectionMergeAndConcat(4);

            for (int i = 0; i < this.rgSqrefs.Length; i++)
            {
                XlsbFRTSqref sqref = this.rgSqrefs[i];
                if (sqref.CellAreas != null)
                {
                    for (int j = 0; j < sqref.CellAreas.Length; j++)
                        col.Add(sqref.CellAreas[j]);
                }
            }
            return col;
        }

        /// <summary>
        /// Returns null without rgRefs; otherwise it returns one CellArea per entry in order,
        /// dropping the option values.
        /// </summary>
        internal System.Collections.ArrayList GetRgRefAreas()
        {
            if (this.rgRefs == null) return null;
            System.Collections.ArrayList sqref = new System.Collections.ArrayList();
            for (int i = 0; i < this.rgRefs.Length; i++)
            {
                sqref.Add(this.rgRefs[i].CellArea);
            }
            return sqref;
        }


        /// <summary>
        /// Write and Read use these bits to decide which parts follow. For example, a sparkline
        /// with a formula has sqrefs and formulas, giving 0x02 | 0x04 = 0x06.
        /// </summary>
        internal byte Options
        {
            get
            {
                byte config = 0;
                if (this.rgRefs != null)
                {
                    config |= 0x01;
                }
                if (this.rgSqrefs != null)
                {
                    config |= 0x02;
                }
                if (this.Formulas != null)
                {
                    config |= 0x04;
                }
                if (this.RId != null)
                {
                    config |= 0x08;
                }
                return config;
            }
        }



        /// <summary>
        /// Parses from offset0 and returns the position just after the header. The first byte holds
        /// the Options bits and the next three bytes are skipped. Each present part then follows in
        /// flag order: references, sqrefs, formulas, relationship id. A count that is negative or
        /// would run past the buffer throws ArgumentOutOfRangeException before any array is
        /// allocated.
        /// </summary>
        internal int Read(byte[] buffer, int offset0)
        {
            int rdPos = offset0;

            byte config = buffer[rdPos];
            rdPos += 4;

            if ((config & 0x01) != 0)
            {
                int number = BitConverter.ToInt32(buffer, rdPos);
                rdPos += 4;
                // Each reference takes 20 bytes: a four-byte option and a 16-byte area.
                CheckLength(buffer, rdPos, number, 4 + 16);
                this.rgRefs = new XlsbFRTRef[number];
                for (int i = 0; i < number; i++)
                {
                    XlsbFRTRef rg = new XlsbFRTRef();
                    rg.Option = BitConverter.ToInt32(buffer, rdPos);
                    rdPos += 4;
                    rg.CellArea = XlsbHelper.ReadRef(buffer, rdPos);
                    rdPos += 16;
                    this.rgRefs[i] = rg;
                }
            }
            if ((config & 0x02) != 0)
            {
                int num = BitConverter.ToInt32(buffer, rdPos);
                // Checks the minimum of eight bytes per sqref, for its option and area count; the
                // areas themselves are checked per sqref below.
                CheckLength(buffer, rdPos + 4, num, 4 + 4);
                this.rgSqrefs = new XlsbFRTSqref[num];
                rdPos += 4;

                for (int i = 0; i < num; i++)
                {
                    XlsbFRTSqref sqref = new XlsbFRTSqref();
                    this.rgSqrefs[i] = sqref;
                    sqref.FRTSqrefOption = BitConverter.ToInt32(buffer, rdPos);
                    rdPos += 4;
                    int cellNum = BitConverter.ToInt32(buffer, rdPos);
                    rdPos += 4;
                    // A zero or negative area count leaves CellAreas null.
                    if (cellNum <= 0) continue;
                    CheckLength(buffer, rdPos, cellNum, 16);
                    sqref.CellAreas = new CellArea[cellNum];
                    for (int j = 0; j < cellNum; j++)
                    {
                        CellArea cs;
                        // Each area is stored as start row, end row, start column, end column,
                        // four bytes each.
                        cs.StartRow = BitConverter.ToInt32(buffer, rdPos);
                        cs.EndRow = BitConverter.ToInt32(buffer, rdPos + 4);
                        cs.StartColumn = BitConverter.ToInt32(buffer, rdPos + 8);
                        cs.EndColumn = BitConverter.ToInt32(buffer, rdPos + 12);
                        sqref.CellAreas[j] = cs;
                        rdPos += 16;
                    }
                }
            }
            if ((config & 0x04) != 0)
            {
                int num = BitConverter.ToInt32(buffer, rdPos);
                // Twelve bytes is the least a formula can take: four skipped bytes plus the two
                // length fields.
                CheckLength(buffer, rdPos + 4, num, 4 + 8);
                this.Formulas = new byte[num][];
                rdPos += 4;

                for (int i = 0; i < num; i++)
                {
                    // Skips the four-byte prefix whose first byte Write sets to 2.
                    rdPos += 4;

                    int conLength = BitConverter.ToInt32(buffer, rdPos);
                    int ex = BitConverter.ToInt32(buffer, rdPos + 4);
                    rdPos += 8;
                    CheckLength(buffer, rdPos, conLength, 1);
                    CheckLength(buffer, rdPos + conLength, ex, 1);

                    // Rebuilds the layout ToFRTFormula takes as input: content length, content,
                    // then extra length and extra bytes. For example, content length 3 with extra
                    // length 2 gives a 13-byte array. With ex 0, the last four bytes stay zero,
                    // which still reads as an extra length of 0.
                    byte[] Data = new byte[conLength + ex + 8];
                    this.Formulas[i] = Data;

                    int wrPos = 0;
                    Array.Copy(BitConverter.GetBytes(conLength), 0, Data, wrPos, 4);
                    wrPos += 4;
                    Array.Copy(buffer, rdPos, Data, wrPos, conLength);
                    rdPos += conLength;
                    wrPos += conLength;
                    if (ex != 0)
                    {
                        Array.Copy(BitConverter.GetBytes(ex), 0, Data, wrPos, 4);
                        wrPos += 4;
                        Array.Copy(buffer, rdPos, Data, wrPos, ex);
                        rdPos += ex;
                        wrPos += ex;
                    }
                }
            }
            if ((config & 0x08) != 0)
            {
                this.RId = XlsbHelper.ReadString(buffer, rdPos);
                // Advances by twice the character count plus two, the same size RecordSize counts
                // for RId.
                rdPos += (RId.Length*2 +2);
            }

            return rdPos;
        }

        /// <summary>
        /// The multiplication is done in long, so a huge count such as 0x40000000 items of 20 bytes
        /// is rejected instead of overflowing int and passing the check.
        /// </summary>
        private static void CheckLength(byte[] buffer, int pos, int count, int itemSize)
        {
            if (count < 0 || pos < 0 || pos > buffer.Length || (long)count * itemSize > (long)buffer.Length - pos)
            {
                throw new ArgumentOutOfRangeException("count");
            }
        }

        /// <summary>
        /// Must match what Write produces, so callers can size the buffer first. For example, one
        /// sparkline with a 13-byte formula array gives 4 + (4 + 24) + (4 + 17) = 53.
        /// </summary>
        internal int RecordSize
        {
            get
            {
                int length = 4;
                if (this.rgRefs != null)
                {
                    length += 4 + this.rgRefs.Length * (4 + 16);
                }
                if (this.rgSqrefs != null)
                {
                    length += 4;
                    for (int i = 0; i < this.rgSqrefs.Length; i++)
                    {
                        // Each sqref costs its option, its area count and 16 bytes per area;
                        // CellAreas must be non-null here.
                        length += 4 + 4 + this.rgSqrefs[i].CellAreas.Length * 16;
                    }
                }

                if (this.Formulas != null)
                {
                    length += 4;
                    for (int i = 0; i < this.Formulas.Length; i++)
                    {
                        // Each formula costs four extra bytes for the prefix Write puts before it.
                        length += (this.Formulas[i].Length + 4);
                    }
                }
                if (this.RId != null)
                {
                    length += this.RId.Length * 2 + 2;
                }

                return length;
            }
        }

        /// <summary>
        /// Writes the layout Read parses, starting at offset0, and returns the end position; the
        /// buffer needs RecordSize bytes from offset0. Only the first byte of the leading four-byte
        /// field is written, so the other three keep whatever the buffer already held.
        /// </summary>
        internal int Write(byte[] buffer, int offset0)
        {
            int wrPos = offset0;
            buffer[wrPos] = this.Options;
            wrPos += 4;

            if (this.rgRefs != null)
            {
                Array.Copy(BitConverter.GetBytes(this.rgRefs.Length), 0, buffer, wrPos, 4);
                wrPos += 4;
                for (int i = 0; i < this.rgRefs.Length; i++)
                {
                    XlsbFRTRef rg = this.rgRefs[i];

                    Array.Copy(BitConverter.GetBytes(rg.Option), 0, buffer, wrPos, 4);
                    wrPos += 4;
                    XlsbHelper.WriteRef(rg.CellArea, buffer, wrPos);
                    wrPos += 16;
                }
            }

            if (this.rgSqrefs != null)
            {
                Array.Copy(BitConverter.GetBytes(this.rgSqrefs.Length), 0, buffer, wrPos, 4);
                wrPos += 4;
                for (int i = 0; i < this.rgSqrefs.Length; i++)
                {
                    XlsbFRTSqref sf = this.rgSqrefs[i];
                    Array.Copy(BitConverter.GetBytes(sf.FRTSqrefOption), 0, buffer, wrPos, 4);
                    wrPos += 4;
                    Array.Copy(BitConverter.GetBytes(sf.CellAreas.Length), 0, buffer, wrPos, 4);
                    wrPos += 4;
                    for (int j = 0; j < sf.CellAreas.Length; j++)
                    {
                        XlsbHelper.WriteRef(sf.CellAreas[j], buffer, wrPos);
                        wrPos += 16;
                    }
                }
            }

            if (this.Formulas != null)
            {
                Array.Copy(BitConverter.GetBytes(this.Formulas.Length), 0, buffer, wrPos, 4);
                wrPos += 4;
                for (int i = 0; i < this.Formulas.Length; i++)
                {
                    // Each formula gets a four-byte prefix whose first byte is 2, and its bytes
                    // follow exactly as stored in Formulas.
                    buffer[wrPos] = 2;
                    wrPos += 4;
                    byte[] Data = this.Formulas[i];
                    Array.Copy(Data, 0, buffer, wrPos, Data.Length);
                    wrPos += Data.Length;
                }

            }
            if (this.RId != null)
            {
                wrPos = XlsbHelper.WriteXLNullableWideString(buffer, wrPos, this.RId);
            }


            return wrPos;
        }


    }
    /// <summary>
    /// Specifies a non-BIFF12 structure. The structure is ignored.
    /// </summary>
    internal class XlsbFRTRef
    {
        internal int Option;
        internal CellArea CellArea;
    }

    internal class XlsbFRTSqref
    {
        internal int FRTSqrefOption;
        internal CellArea[] CellAreas;
    }



}
