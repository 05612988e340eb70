using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using Aspose.Cells;

///<summary>
/// Represents the reader class that is used to import a *.dBase file.
///</summary>
internal sealed class EncodingProvider
{
    ///<summary>
    /// The file type byte of the header.
    ///</summary>
    private byte fileType;

    ///<summary>
    /// Stores the record buffer in memory.
    ///</summary>
    private byte[] buffer;

    ///<summary>
    /// The encoding of the text stored in the file.
    ///</summary>
    private Encoding encoding;

    ///<summary>
    /// Stores the target cells.
    ///</summary>
    private Cells cells;

    ///<summary>
    /// dBase stream
    ///</summary>
    private Stream stream;

    ///<summary>
    /// Stores the header length of a dBase file.
    ///</summary>
    private int headerLength;

    /// <summary>
    /// Stores the each record size in a dBase file.
    /// </summary>
    private int recordLength;

    ///<summary>
    /// Stores the number of records.
    ///</summary>
    private long recordCount;

    /// <summary>
    /// Stores the column header cache.
    /// </summary>
    private List<FieldSpec> columns;

    internal EncodingProvider()
    {
    }

    ///<summary>
    /// Imports a *.dBase file.<br/>
    /// 导入一个*.dBase文件.
    ///</summary>
    ///<param name="stream">Stream 待导入的*.dBase文件流</param>
    ///<param name="cells">Cells 工作表单元格集合</param>
    ///<param name="startRow">int 导入数据的行开始位置</param>
    ///<param name="startColumn">int 导入数据的列开始位置</param>
    internal void Load(Stream stream, Cells cells, int startRow, int startColumn)
    {
        this.cells = cells;
        this.stream = stream;

        this.ReadHeader();
        ReadColumnHeaders(startRow, startColumn);
        this.ReadRecords(startRow + 1, startColumn);
    }

    /// <summary>
    /// Reads the record buffer in the current position.
    /// </summary>
    /// <param name="startRow">The start row.</param>
    /// <param name="startColumn">The start column.</param>
    public void ReadRecords(int startRow, int startColumn)
    {
        int column, offset;
        Row row;
        FieldSpec field;
        int read;

        int fieldIndex;
        int rowIndex = startRow - 1;
        column = startColumn;

        buffer = new byte[recordLength];

        while (stream.Position < stream.Length)
        {
            read = stream.Read(buffer, 0, recordLength);
            if (read <= 0)
                return;
            while (read < recordLength)
            {
                int fc = stream.Read(buffer, read, recordLength - read);
                if (fc == 0) return;
                read += fc;
            }

            byte id = buffer[0];
            if (id == 0x1A)
            {
                break;
            }
            else if (id == 0x2A)//When the asterisk code(42 in Decimal) appeared in the first column, 
                //it specifies that the record has been deleted.
            {
                continue;
            }
            rowIndex++;

            row = cells.Rows[rowIndex];
            column = startColumn;
            offset = 1;

            for (fieldIndex = 0; fieldIndex < columns.Count; column++, offset += field.rowIndex, fieldIndex++)
            {
                field = columns[fieldIndex];
                if (!HasBytes(buffer, offset, field.rowIndex))
                {
                    break;
                }
                switch (field.cellKind)
                {
                    case (CellKind)('L'):
                        //L - Logical - 1 byte - initialized to 0x20 (space) otherwise T or F
                        this.ReadLogical(buffer, offset, row, column);
                        break;

                    case (CellKind)('C'):
                    case (CellKind)('G'):
                        //C - Character - All OEM code page characters - padded with blanks to the width of the field.
                        //G - General - OLE Object - 10 digit offset of MEMO block in memo file,
                        //  stored as string, padded with blanks. 
                        this.ReadText(field, buffer, offset, row, column, false, false);
                        break;

                    case (CellKind)('W'):

                        // Unicode text, padded with nulls, all of the fields payload is available
                        this.ReadText(field, buffer, offset, row, column, true, false);
                        break;

                    case (CellKind)('N'):
                        this.ReadText(field, buffer, offset, row, column, false, true);
                        break;

                    case (CellKind)('I'):
                        // 4 bytes integer.
                        if (HasBytes(buffer, offset, 4))
                        {
                            row[column].PutValue(BitConverter.ToInt32(buffer, offset));
                        }
                        break;

                    case (CellKind)('F'):
                        // N - Numeric - Number stored as a string, right justified, and padded with blanks to the width of the field.
                        // F - Float - Number stored as a string, right justified, and padded with blanks to the width of the field.
                        this.ReadText(field, buffer, offset, row, column, false, true);
                        break;

                    // Y - Currency
                    case (CellKind)('Y'):
                        if (HasBytes(buffer, offset, 8))
                        {
                            row[column].PutValue(BitConverter.ToInt64(buffer, offset) / 10000.0);
                        }
                        break;

                    case (CellKind)('D'):
                        //D - 8 bytes - date stored as a string in the format YYYYMMDD.
                        this.ReadDate(field, buffer, offset, row, column);
                        break;

                    case (CellKind)('T'):
                        if (!HasBytes(buffer, offset, 8))
                        {
                            break;
                        }
                        int val1 = BitConverter.ToInt32(buffer, offset);
                        int val2 = BitConverter.ToInt32(buffer, offset + 4);
                        Cell cell = null;

                        //Avoid converting to an invaild ticks error.
                        if (val1 == 0 || val1 < 1721426)
                        {
                            if (val2 != 0)
                            {
                                cell = row[column];
                                cell.PutValue(val2 / 1000.0 / 60 / 60 / 24);
                            }
                        }
                        else
                        {
                            DateTime dt = new DateTime();
                            dt = dt.AddDays(val1 - 1721426);

                            DateTime dt2 = dt.AddMilliseconds(val2);

                            cell = row[column];
                            cell.PutValue(dt2);
                        }

                        if (cell != null)
                        {
                            Style s = cell.GetStyle(false);
                            s.Number = 19;
                            cell.SetStyle(s);
                        }
                        break;

                    case (CellKind)('B'):
                        // B - Binary - 8 byte double value
                        if (HasBytes(buffer, offset, 8))
                        {
                            row[column].PutValue(BitConverter.ToDouble(buffer, offset));
                        }
                        break;
                }
            }
        }
    }

    private static bool HasBytes(byte[] data, int offset, int count)
    {
        return offset >= 0 && count >= 0 && offset + count <= data.Length;
    }

    private void ReadFully(byte[] data, int count)
    {
        int total = 0;
        while (total < count)
        {
            int n = stream.Read(data, total, count - total);
            if (n <= 0)
                break;
            total += n;
        }
    }

    /// <summary>
    /// 当列类型为L时，转化值
    /// </summary>
    private void ReadLogical(byte[] data, int offset, Row row, int column)
    {
        if (!HasBytes(data, offset, 1))
            return;
        byte o = data[offset];
        switch (o)
        {
            case (byte)('Y'):
            case (byte)('y'):
            case (byte)('T'):
            case (byte)('t'):
                row[column].PutValue(true);
                return;
        }

        switch (o)
        {
            case (byte)('N'):
            case (byte)('n'):
            case (byte)('F'):
            case (byte)('f'):
                row[column].PutValue(false);
                return;
        }
    }

    /// <summary>
    /// YYYYMMDD格式的日期，当列类型为D时，转化值
    /// </summary>
    [BoolFlag(true)]
    private void ReadDate(FieldSpec field, byte[] data, int offset, Row row, int column)
    {
        if (!HasBytes(data, offset, 8))
            return;
        string str = Encoding.ASCII.GetString(data, offset, 8);
        if (string.IsNullOrEmpty(str.Trim()))
            return;

        DateTime dt;
        if (!DateTime.TryParseExact(str, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            return;

        Cell date = row[column];
        date.PutValue(dt);
        Style st = date.GetStyle(false);
        st.Number = 14;
        date.SetStyle(st);
    }

    /// <summary>
    /// Processes the values of text and number columns.
    /// </summary>
    private void ReadText(FieldSpec field, byte[] data, int offset, Row row, int column, bool isUnicode, bool isNumber)
    {
        // Determine the position of the end character of the string.
        int str_len = field.rowIndex;
        for (int k = 1; k < field.rowIndex; k++)
        {
            if (data[offset + k] == '\0')
            {
                if (isUnicode)
                {
                    if (offset + k + 1 >= data.Length || data[offset + k + 1] != '\0')
                        continue;

                    str_len = k - 1;
                    break;
                }
                else
                {
                    str_len = k;
                    break;
                }
            }

            if (isUnicode)
            {
                k++;//Skip the other '\0' in (Unicode) text
            }
        }

        // Get the text value.
        string str = null;
        if (isUnicode)  //获取一个Unicode编码的string
        {
            str = Encoding.Unicode.GetString(data, offset, str_len);
        }
        else
        {
            str = encoding.GetString(data, offset, str_len);
        }

        row[column].PutValue(str.Trim(), isNumber);
    }

    /// <summary>
    /// Reads the file header.
    /// </summary>
    private void ReadHeader()
    {
        buffer = new byte[32];
        ReadFully(buffer, 32);

        fileType = buffer[0];

        byte year = buffer[1];
        byte month = buffer[2];
        byte day = buffer[3];

        if (month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(year + 1900, month))
        {
            DateTime dt = new DateTime(year + 1900, month, day);
            cells.cbnq().cjet().BuiltInDocumentProperties.LastSavedTime = dt;
        }

        recordCount = BitConverter.ToUInt32(buffer, 4);
        headerLength = BitConverter.ToUInt16(buffer, 8);
        recordLength = BitConverter.ToUInt16(buffer, 10);

        encoding = CodePageToEncoding(buffer[29]);
    }

    /// <summary>
    /// Reads the column header.
    /// 读取属性行
    /// </summary>
    /// <param name="startRow">int 起始行位置</param>
    /// <param name="startColumn">int 起始列位置</param>
    private void ReadColumnHeaders(int startRow, int startColumn)
    {
        FieldSpec field;
        int descriptorLength = Math.Max(headerLength - 32, 0);
        buffer = new byte[descriptorLength];
        ReadFully(buffer, descriptorLength);

        columns = new List<FieldSpec>();

        for (int i = 0; i < buffer.Length && buffer[i] != 0x0D; i += 32)
        {
            if (i + 32 > buffer.Length)
                break;
            field = new FieldSpec();
            columns.Add(field);

            string str = encoding.GetString(buffer, i, 11);
            int index = str.IndexOf('\0');
            if (index >= 0)
                str = str.Substring(0, index);
            field.name = str;
            field.cellKind = (CellKind)(buffer[i + 11]);

            if (field.cellKind == (CellKind)'W') //Unicode
            {
                field.rowIndex = BitConverter.ToInt16(buffer, i + 16);
                field.columnIndex = 0;
            }
            else
            {
                if (field.cellKind == (CellKind)'C') // C - Character 
                {
                    field.rowIndex = BitConverter.ToInt16(buffer, i + 16);
                    field.columnIndex = 0;
                }
                else
                {
                    int l = buffer[i + 16];
                    int m = buffer[i + 17];
                    field.rowIndex = l;
                    field.columnIndex = m;
                }
            }
        }

        Row r = cells.Rows[startRow];
        for (int i = 0; i < columns.Count; i++)
        {
            r[i + startColumn].PutValue(columns[i].name);
        }
    }

    /// <summary>
    /// Returns an object of encoding.<br/>
    /// 返回一个编码对象.
    /// </summary>
    /// <param name="charsetByte">The language driver byte of the header.</param>
    public static Encoding CodePageToEncoding(int charsetByte)
    {
        switch (charsetByte)
        {
            case 0:
                return Encoding.ASCII;
            case 1:
                return Encoding.GetEncoding(437);
            case 2:
                return Encoding.GetEncoding(850);
            case 3:
                return Encoding.GetEncoding(1252);
            case 4:
                return Encoding.GetEncoding(10000);
            case 8:
                return Encoding.GetEncoding(865);
            case 9:
                return Encoding.GetEncoding(437);
            case 10:
                return Encoding.GetEncoding(850);
            case 11:
                return Encoding.GetEncoding(437);
            case 13:
                return Encoding.GetEncoding(437);
            case 14:
                return Encoding.GetEncoding(850);
            case 15:
                return Encoding.GetEncoding(437);
            case 16:
                return Encoding.GetEncoding(850);
            case 17:
                return Encoding.GetEncoding(437);
            case 18:
                return Encoding.GetEncoding(850);
            case 19:
                return Encoding.GetEncoding(932);
            case 20:
                return Encoding.GetEncoding(850);
            case 21:
                return Encoding.GetEncoding(437);
            case 22:
                return Encoding.GetEncoding(850);
            case 23:
                return Encoding.GetEncoding(865);
            case 24:
                return Encoding.GetEncoding(437);
            case 25:
                return Encoding.GetEncoding(437);
            case 26:
                return Encoding.GetEncoding(850);
            case 27:
                return Encoding.GetEncoding(437);
            case 28:
                return Encoding.GetEncoding(863);
            case 29:
                return Encoding.GetEncoding(850);
            case 31:
                return Encoding.GetEncoding(852);
            case 34:
                return Encoding.GetEncoding(852);
            case 35:
                return Encoding.GetEncoding(852);
            case 36:
                return Encoding.GetEncoding(860);
            case 37:
                return Encoding.GetEncoding(850);
            case 38:
                return Encoding.GetEncoding(866);
            case 55:
                return Encoding.GetEncoding(850);
            case 64:
                return Encoding.GetEncoding(852);
            case 77:
                return Encoding.GetEncoding(936);
            case 78:
                return Encoding.GetEncoding(949);
            case 79:
                return Encoding.GetEncoding(950);
            case 80:
                return Encoding.GetEncoding(874);
            case 87:
                return Encoding.GetEncoding(1252);
            case 88:
                return Encoding.GetEncoding(1252);
            case 89:
                return Encoding.GetEncoding(1252);
            case 100:
                return Encoding.GetEncoding(852);
            case 101:
                return Encoding.GetEncoding(866);
            case 102:
                return Encoding.GetEncoding(865);
            case 103:
                return Encoding.GetEncoding(861);
            case 104:
                return Encoding.GetEncoding(895);
            case 105:
                return Encoding.GetEncoding(620);
            case 106:
                return Encoding.GetEncoding(737);
            case 107:
                return Encoding.GetEncoding(857);
            case 108:
                return Encoding.GetEncoding(863);
            case 120:
                return Encoding.GetEncoding(950);
            case 121:
                return Encoding.GetEncoding(949);
            case 122:
                return Encoding.GetEncoding(936);
            case 123:
                return Encoding.GetEncoding(932);
            case 124:
                return Encoding.GetEncoding(874);
            case 125:
                return Encoding.GetEncoding(1255);
            case 126:
                return Encoding.GetEncoding(1256);
            case 134:
                return Encoding.GetEncoding(737);
            case 135:
                return Encoding.GetEncoding(852);
            case 136:
                return Encoding.GetEncoding(857);
            case 150:
                return Encoding.GetEncoding(10007);
            case 151:
                return Encoding.GetEncoding(10029);
            case 152:
                return Encoding.GetEncoding(10006);
            case 200:
                return Encoding.GetEncoding(1250);
            case 201:
                return Encoding.GetEncoding(1251);
            case 202:
                return Encoding.GetEncoding(1254);
            case 203:
                return Encoding.GetEncoding(1253);
            case 204:
                return Encoding.GetEncoding(1257);
            case 240:
                return Encoding.UTF8;
            default:
                return Encoding.GetEncoding(1252);
        }
    }
}
