/*
 * Builds a reference to a pivot cache's source range and writes it as a small binary record. The
 * constructor runs Load, which fills the fields in one of two ways. It uses the source's plain
 * fields when GetFormulaBytes returns null, and otherwise the leading formula token and the
 * formatted formula text. ComputeSize and Write then read those fields. UsesCellArea chooses
 * between an area record, with type byte 0x51 and numeric row and column bounds, and a name
 * record, with type byte 0x52 and the address as a string. Both record writers reserve a four-byte
 * header and fill in its length field last.
 */
using System;
using Aspose.Cells;

internal sealed class CellAreaReference
{
    internal CellAreaReference(PivotCacheSheetSource s, ExportContext7 c)
    {
        this.Source = s;
        // Load runs at once, so every field is set before ComputeSize or Write is called; Source
        // must be assigned first because Load reads it.
        this.Load(c);
    }

    /// <summary>
    /// Counts the bytes Write will emit from the same fields: 4 header bytes, then 6 for area
    /// bounds or 3 plus the address length for a name, with the address length added again when
    /// acgz rejects the address, then 2 more plus the sheet-name part. With UsesCellArea and no
    /// sheet name this gives 4 + 6 + 2 = 12.
    /// </summary>
    internal int ComputeSize()
    {
        int n = 4;
        if (this.UsesCellArea)
        {
            n += 6;
        }
        else
        {
            n += 3 + this.Address.Length;
            if (!StringCodec.acgz(this.Address))
            {
                n += this.Address.Length;
            }
        }
        n += 2;
        if (this.SheetName != null)
        {
            n += 1 + this.SheetName.Length + 1;
            if (!StringCodec.acgz(this.SheetName))
            {
                n += this.SheetName.Length + 1;
            }
        }
        return n;
    }

    internal int Write(byte[] data, int fv)
    {
        // Returns the number of bytes written so the caller can advance its own offset; num keeps
        // the start while fv moves on.
        int num = fv;
        if (!this.UsesCellArea)
        {
            fv += this.WriteNameRecord(data, fv);
        }
        else
        {
            fv += this.WriteAreaRecord(data, fv);
        }
        return fv - num;
    }

    internal int WriteAreaRecord(byte[] data, int index)
    {
        int num = index;
        // Header: type byte 0x51, a zero byte, then two bytes left open for the length, which are
        // filled in at the end.
        data[index] = 0x51;
        data[index + 1] = 0;
        index += 4;
        // Rows are written as 16-bit values and columns as single bytes.
        Array.Copy(BitConverter.GetBytes((ushort)this.Area.StartRow), 0, data, index, 2);
        Array.Copy(BitConverter.GetBytes((ushort)this.Area.EndRow), 0, data, index + 2, 2);
        data[index + 4] = (byte)this.Area.StartColumn;
        data[index + 5] = (byte)this.Area.EndColumn;
        index += 6;
        if (this.SheetName != null)
        {
            int num2 = index;
            StringCodec.acgy(data, ref index, this.SheetName);
            // The third byte that acgy wrote at the start of the sheet name decides whether one or
            // two further bytes are skipped after it.
            if (data[num2 + 2] == 0)
            {
                index++;
            }
            else
            {
                index += 2;
            }
        }
        else
        {
            // Two bytes are reserved even without a sheet name, matching the fixed 2 that
            // ComputeSize adds.
            index += 2;
        }
        // The stored length leaves out the 4-byte header: an area record with no sheet name is 12
        // bytes long and stores 8.
        Array.Copy(BitConverter.GetBytes((short)(index - num - 4)), 0, data, num + 2, 2);
        return index - num;
    }

    /// <summary>
    /// Same layout as WriteAreaRecord, but with type byte 0x52 and the address written as a string
    /// instead of numeric bounds; a null Address writes nothing in its place.
    /// </summary>
    internal int WriteNameRecord(byte[] data, int index)
    {
        int num = index;
        data[index] = 0x52;
        data[index + 1] = 0;
        index += 4;
        if (this.Address != null)
        {
            StringCodec.acgy(data, ref index, this.Address);
        }
        if (this.SheetName != null)
        {
            int num2 = index;
            StringCodec.acgy(data, ref index, this.SheetName);
            if (data[num2 + 2] == 0)
            {
                index++;
            }
            else
            {
                index += 2;
            }
        }
        else
        {
            index += 2;
        }
        Array.Copy(BitConverter.GetBytes((short)(index - num - 4)), 0, data, num + 2, 2);
        return index - num;
    }

    private void Load(ExportContext7 wb)
    {
        WorksheetCollection worksheets = this.Source.PivotCache.cgic.cgjn;
        // flag has several effects: formula tokens are read from offset 2 instead of 4, and in the
        // non-formula path area bounds are clamped to 65535 rows and 255 columns. Sheet names are
        // encoded with EncodePath or given a prefix instead of being split into FileName and
        // SheetName.
        bool flag = !worksheets.cjet().cisy();
        this.Area = new CellArea();
        byte[] array = this.Source.GetFormulaBytes();
        // With no formula bytes the reference is built directly from the source's WorkbookPath,
        // SheetName, PathPrefix and Address.
        if (array == null)
        {
            if (flag)
            {
                if (string.IsNullOrEmpty(this.Source.WorkbookPath))
                {
                    this.SheetName = this.Source.SheetName;
                }
                else
                {
                    this.SheetName = this.Source.PathPrefix + StringTable.xjd(-301393983) + this.Source.WorkbookPath + StringTable.xjd(-301353972) + this.Source.SheetName;
                }
                if (this.SheetName != null)
                {
                    this.SheetName = ExternalLink.EncodePath(this.SheetName, PathFlags.None);
                }
            }
            else
            {
                // Without flag the workbook path becomes FileName, with PathPrefix put in front
                // when it is non-empty.
                this.FileName = this.Source.WorkbookPath;
                this.SheetName = this.Source.SheetName;
                if (!string.IsNullOrEmpty(this.Source.PathPrefix))
                {
                    this.FileName = this.Source.PathPrefix + this.FileName;
                }
            }
            this.Address = this.Source.Address;
            this.SheetReference = this.Source.ExternalKind;
            if (this.SheetReference == null)
            {
                this.SheetReference = StringTable.xjd(-301077776);
            }
            // An address without ':' is a single cell. cbpb parses it with limits of 1048575 rows
            // and 16383 columns, and a -1 part leaves that bound unchanged. A null result switches
            // to a name record.
            if (this.Address.IndexOf(':') == -1)
            {
                int[] array2 = CellsHelper.cbpb(this.Address.ToCharArray(), 0, this.Address.Length - 1, true, 1048575, 16383);
                if (array2 != null)
                {
                    if (array2[0] != -1)
                    {
                        this.Area.StartRow = array2[0];
                        this.Area.EndRow = this.Area.StartRow;
                    }
                    if (array2[1] != -1)
                    {
                        this.Area.StartColumn = array2[1];
                        this.Area.EndColumn = this.Area.StartColumn;
                    }
                }
                else
                {
                    this.UsesCellArea = false;
                }
            }
            else
            {
                this.Area = CellArea.cbll(this.Address);
                if (flag)
                {
                    if (this.Area.StartRow > 65535)
                    {
                        this.Area.StartRow = 65535;
                    }
                    if (this.Area.EndRow > 65535)
                    {
                        this.Area.EndRow = 65535;
                    }
                    if (this.Area.StartColumn > 255)
                    {
                        this.Area.StartColumn = 255;
                    }
                    if (this.Area.EndColumn > 255)
                    {
                        this.Area.EndColumn = 255;
                    }
                }
            }
        }
        else
        {
            int num = 4;
            if (flag)
            {
                num = 2;
            }
            // A token 25 followed by 1, 64 or 65 is skipped by four bytes, so num then points at
            // the token that decides the record kind.
            if (array[num] == 25)
            {
                byte b = array[num + 1];
                if (b == 1 || b == 64 || b == 65)
                {
                    num += 4;
                }
            }
            byte b2 = array[num];
            int num2 = -1;
            // Tokens 24, 35, 67 and 99 switch to a name record. Tokens 57, 89 and 121 do the same
            // and also carry a 16-bit index at num+1 into cjev(). Any other token keeps
            // UsesCellArea true.
            switch (b2)
            {
                case 24:
                case 35:
                case 67:
                case 99:
                    this.UsesCellArea = false;
                    break;
                case 57:
                case 89:
                case 121:
                    this.UsesCellArea = false;
                    num2 = BitConverter.ToInt16(array, num + 1);
                    break;
            }
            ArrayCellInfo arrayInfo = null;
            bool flag2 = false;
            bool sameBook = false;
            if (num2 != -1)
            {
                arrayInfo = worksheets.cjev()[num2];
                // flag2 is set when both bfti and bftj equal 65534; only then is sameBook checked,
                // by comparing bfth with cjey().
                flag2 = (arrayInfo.bfti == arrayInfo.bftj && arrayInfo.bfti == 65534);
                if (flag2)
                {
                    sameBook = (arrayInfo.bfth == worksheets.cjey());
                }
            }
            string text = this.Source.FormatFormula(new FormatOptions(worksheets.cjet(), CellFlags2.Reference), false);
            if (text != null)
            {
                // The formatted text is split at its last '!' into a sheet part and an address;
                // with no '!' the whole text is the address.
                int num3 = text.LastIndexOf('!');
                if (num3 == -1)
                {
                    this.Address = text;
                    if (this.UsesCellArea)
                    {
                        this.Area = CellArea.cbll(this.Address);
                    }
                }
                else if (num3 == text.Length - 1)
                {
                    // A trailing '!' gives a fixed sheet name and address from StringTable;
                    // without flag the first worksheet's name is used for the sheet instead.
                    this.SheetName = StringTable.xjd(-301374369);
                    if (!flag)
                    {
                        this.SheetName = this.Source.PivotCache.cgic.cgjn[0].Name;
                    }
                    this.Address = StringTable.xjd(-301352294);
                }
                else
                {
                    this.SheetName = text.Substring(0, num3);
                    // A sheet part that starts with a quote loses its first and last characters.
                    if (!string.IsNullOrEmpty(this.SheetName) && this.SheetName[0] == '\'')
                    {
                        this.SheetName = this.SheetName.Substring(1, this.SheetName.Length - 2);
                    }
                    this.Address = text.Substring(num3 + 1).Replace(StringTable.xjd(-301351161), string.Empty);
                    num3 = this.SheetName.IndexOf(']');
                    int num4 = num3;
                    if (!flag)
                    {
                        if (num3 != -1)
                        {
                            // A bracketed part names the file. "[Book.xlsx]Sheet1" gives FileName
                            // "Book.xlsx" and SheetName "Sheet1". For "C:\d\[Book.xlsx]Sheet1" the
                            // text before '[' is joined to the bracket contents, giving
                            // "C:\d\Book.xlsx" before the Replace.
                            int num5 = this.SheetName.IndexOf('[');
                            if (num5 == 0)
                            {
                                this.FileName = this.SheetName.Substring(1, num3 - 1);
                            }
                            else
                            {
                                this.FileName = this.SheetName.Substring(0, num5) + this.SheetName.Substring(num5 + 1, num3 - num5 - 1);
                            }
                            this.FileName = this.FileName.Replace(StringTable.xjd(-301360243), StringTable.xjd(-301356183));
                            this.SheetName = this.SheetName.Substring(num3 + 1);
                        }
                        else if (flag2)
                        {
                            // With no brackets but flag2 set, the sheet part stands for a file:
                            // the workbook's own FileName when sameBook is true, otherwise the
                            // sheet text itself. SheetName is cleared in both cases.
                            if (sameBook)
                            {
                                this.FileName = worksheets.cjet().FileName;
                                this.SheetName = null;
                            }
                            else
                            {
                                this.FileName = this.SheetName;
                                this.SheetName = null;
                            }
                        }
                        // When stv accepts FileName, apee turns it into an index into cjez(). If
                        // capd returns a first entry that is not empty, that entry replaces
                        // FileName and the second entry replaces SheetReference.
                        if (DoubleFormatter.stv(this.FileName))
                        {
                            int num6 = NumberFormatter.apee(this.FileName);
                            string[] array2 = ExportContext7.capd(worksheets.cjez()[num6], wb);
                            if (array2 != null && !string.IsNullOrEmpty(array2[0]))
                            {
                                this.FileName = array2[0];
                                this.SheetReference = array2[1];
                            }
                        }
                    }
                    // A name with no file or sheet is looked up in cjcq. A non-zero SheetIndex is
                    // one-based, so SheetIndex 2 takes the name of worksheets[1].
                    if (!this.UsesCellArea && this.FileName == null && (this.SheetName == null || this.SheetName == string.Empty))
                    {
                        Name @object = worksheets.cjcq[this.Address];
                        if (@object != null && @object.SheetIndex != 0)
                        {
                            this.SheetName = worksheets[@object.SheetIndex - 1].Name;
                        }
                    }
                    if (flag)
                    {
                        // Under flag, a sheet part that contained ']' is encoded with EncodePath;
                        // otherwise a fixed StringTable prefix is put in front of it.
                        if (num4 != -1)
                        {
                            this.SheetName = ExternalLink.EncodePath(this.SheetName, PathFlags.None);
                        }
                        else
                        {
                            this.SheetName = StringTable.xjd(-301173420) + this.SheetName;
                        }
                    }
                    // Without flag, the fixed sheet name from the trailing-'!' case is replaced by
                    // the first worksheet's name.
                    if (!flag && this.SheetName == StringTable.xjd(-301374369))
                    {
                        this.SheetName = this.Source.PivotCache.cgic.cgjn[0].Name;
                    }
                    // Area is parsed from the final Address only for area records; name records
                    // keep the Area created at the start of Load.
                    if (this.UsesCellArea)
                    {
                        this.Area = CellArea.cbll(this.Address);
                    }
                }
            }
        }
    }

    internal string SheetName;
    internal string Display;
    /// <summary>
    /// Starts true and is cleared by Load when the address must be written as a name; it selects
    /// the record kind in both ComputeSize and Write.
    /// </summary>
    internal bool UsesCellArea = true;
    internal bool IsFlagged;
    internal string Address;
    internal CellArea Area;
    /// <summary>
    /// Assigned only on paths where Load's flag is false.
    /// </summary>
    internal string FileName;
    /// <summary>
    /// Comes from the source's ExternalKind, a StringTable default when that is null, or the second
    /// entry returned by capd.
    /// </summary>
    internal string SheetReference;
    internal PivotCacheSheetSource Source;
}
