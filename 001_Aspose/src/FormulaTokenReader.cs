/*
 * Walks a parsed formula stored in one byte array with two cursors. TokenOffset steps through
 * tokens up to TokenEnd, and DataOffset steps through a separate region of variable-length extra
 * data such as strings, sheet indexes and array sizes. VisitTokens reads each token's code byte
 * and calls a visitor handler, which must move the cursors past that token's bytes. The class is
 * itself such a visitor: it skips most tokens by their fixed sizes and leaves references, arrays
 * and a few others to subclasses. The Append and Read helpers turn name and 3-D reference data
 * into text through FormatOptions, and since both cursors are shared, one wrong size misaligns
 * every later read.
 */
using System;
using System.ComponentModel;
using System.Text;
using Aspose.Cells;

internal abstract class FormulaTokenReader : ExpressionSource2
{
    /// <summary>
    /// Position of the current token's code byte in FormulaBytes; every handler moves it past the
    /// token it consumes.
    /// </summary>
    protected int TokenOffset;

    /// <summary>
    /// Exclusive end of the token region; HasMoreTokens and VisitTokens stop once TokenOffset
    /// reaches it.
    /// </summary>
    protected int TokenEnd;

    /// <summary>
    /// Cursor into the extra-data region of the same buffer, advanced independently of TokenOffset
    /// by the Skip, Read and Append helpers.
    /// </summary>
    protected int DataOffset;

    /// <summary>
    /// Both cursors index this one array, and GetBuffer returns the same instance, not a copy.
    /// </summary>
    protected byte[] FormulaBytes;

    /// <summary>
    /// When set, OnName and OnNameX also consume the name's extra data at DataOffset, not only the
    /// token bytes.
    /// </summary>
    protected bool ResolveNames;

    public abstract FormulaTokenReader Copy();

    public abstract void WriteBytes(byte[] buffer, int offset, int count);

    public abstract bool IsDone();

    public abstract int ReadInt16();

    public abstract int ReadInt32();

    public abstract int ReadRowCount();

    public abstract int ReadColumnIndex();

    public abstract int ReadSheetIndex();

    public abstract int ReadCount();

    public abstract void WriteInt32(int value);

    public abstract int ReadFlags();

    public abstract void SetFlags(int flags);

    public abstract byte ReadByte();

    public abstract byte PeekByte();

    public abstract byte ReadOperandType();

    public abstract CellRange ReadRange();

    public abstract CellRange ReadReference();

    public abstract CellRange CreateRange(int row, int column);

    public abstract CellRange CreateRangeFrom(EvalContext2 context);

    public abstract CellRange ReadArea3D();

    public abstract CellRange SetRange(int row, int column);

    public abstract CellRange SetRangeFrom(EvalContext2 context);

    public abstract void WriteRange(CellRange range);

    public abstract void AdvanceBy(int rowOffset, int columnOffset);

    public abstract void WriteRangeAt(CellRange range, int row, int column);

    public abstract void SetRangeValue(CellRange range);

    public abstract void WriteArea(int firstRow, int firstColumn, int lastRow, int lastColumn);

    public abstract void SetRangeAt(CellRange range, int row, int column);

    public abstract void AddOffset(int rowOffset, int columnOffset);

    public abstract void SubtractOffset(int rowOffset, int columnOffset);

    public abstract void SetArea(int firstRow, int firstColumn, int lastRow, int lastColumn);

    public abstract void Advance(int count);

    public abstract void AddOffsetOne(int value);

    public abstract void SubtractOffsetOne(int value);

    public abstract void SkipRecord(int value);

    public abstract void SkipRecordPair(int first, int second);

    public abstract void SetRangeIndex(int first, int second);

    public abstract string FormatBool(bool value);

    public abstract void SetBool(bool value);

    public abstract void Rewind();

    public abstract void SkipNext();

    public abstract long ReadInt64();

    public abstract FormulaValue2 ReadValue();

    public abstract int ReadTokenCount();

    /// <summary>
    /// Handlers for token kinds whose layout is left to subclasses; VisitTokens treats a true
    /// return as a request to stop.
    /// </summary>
    public abstract bool OnExp();

    public abstract bool OnTbl();

    public abstract bool OnArray();

    public abstract bool OnRef();

    public abstract bool OnArea();

    public abstract bool OnRefN();

    public abstract bool OnAreaN();

    public abstract bool On3dRef();

    public abstract bool OnArea3d();

    public abstract bool OnRefErr();

    public abstract bool OnAreaErr();

    public abstract bool OnRefErr3d();

    public abstract bool OnAreaErr3d();

    protected FormulaTokenReader()
    {
    }

    public bool GetResolveNames()
    {
        return this.ResolveNames;
    }

    public void SetResolveNames(bool value)
    {
        this.ResolveNames = value;
    }

    /// <summary>
    /// Skips a 5-byte name token together with its extra data: 3 fixed bytes followed by one
    /// length-prefixed string in the SkipStringToken layout.
    /// </summary>
    public void SkipExpRef()
    {
        this.TokenOffset += 5;
        this.DataOffset += 3;
        this.SkipStringToken();
    }

    /// <summary>
    /// Reads the same layout as SkipExpRef but renders it. The 2-byte sheet index appends nothing
    /// when it is 65535 or names no worksheet. A non-zero marker byte is one above the code passed
    /// to Name.cfzd. The trailing string is appended in every case.
    /// </summary>
    public void AppendSheetRef(StringBuilder builder, FormatOptions options)
    {
        this.TokenOffset += 5;
        int num = BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset);
        this.DataOffset += 2;
        if (num != 65535)
        {
            Worksheet worksheet = options.byeg.cjef(num);
            if (worksheet != null)
            {
                builder.Append(options.pfq(worksheet.Index));
            }
        }
        if (this.FormulaBytes[this.DataOffset] != 0)
        {
            builder.Append(Name.cfzd((byte)(this.FormulaBytes[this.DataOffset] - 1)));
        }
        this.DataOffset++;
        builder.Append(this.ReadString());
    }

    /// <summary>
    /// Returns only the name part. The 2-byte sheet index is skipped without being read. A non-zero
    /// marker returns the Name.cfzd text right away, consuming the marker but not the string after
    /// it.
    /// </summary>
    public string ReadNameText()
    {
        this.TokenOffset += 5;
        this.DataOffset += 2;
        if (this.FormulaBytes[this.DataOffset] != 0)
        {
            return Name.cfzd((byte)(this.FormulaBytes[this.DataOffset++] - 1));
        }
        this.DataOffset++;
        return this.ReadString();
    }

    /// <summary>
    /// Skips a 7-byte external-name token and its data. If the first data byte is 1 (local form),
    /// the data is 6 fixed bytes plus one string; otherwise it is three strings with one byte
    /// between each pair.
    /// </summary>
    public void SkipTableRef()
    {
        this.TokenOffset += 7;
        if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset += 6;
            this.SkipStringToken();
            return;
        }
        this.SkipStringToken();
        this.DataOffset++;
        this.SkipStringToken();
        this.DataOffset++;
        this.SkipStringToken();
    }

    public void AppendTableRef(StringBuilder builder, FormatOptions options)
    {
        // Local form: 3 data bytes and 2 token bytes are consumed here, and AppendSheetRef adds
        // its own 5 token bytes and 2 + 1 data bytes plus a string. That gives 7 token bytes and 6
        // + string data bytes, matching SkipTableRef.
        if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset += 3;
            this.TokenOffset += 2;
            this.AppendSheetRef(builder, options);
            return;
        }
        // External form: a path string decoded by ExternalLink.DecodePath, one byte, then a second
        // string; options.pfn writes these two first, and the marker-plus-string tail follows as
        // in AppendSheetRef.
        this.TokenOffset += 7;
        string text = ExternalLink.DecodePath(this.ReadString());
        this.DataOffset++;
        options.pfn(text, this.ReadString(), builder);
        if (this.FormulaBytes[this.DataOffset] != 0)
        {
            builder.Append(Name.cfzd((byte)(this.FormulaBytes[this.DataOffset] - 1)));
        }
        this.DataOffset++;
        builder.Append(this.ReadString());
    }

    /// <summary>
    /// Uses the same two layouts as AppendTableRef but returns only the final name text. In the
    /// external form the path and second string are skipped undecoded, and a non-zero marker is
    /// handled as in ReadNameText.
    /// </summary>
    public string ReadTableRefText()
    {
        if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset += 3;
            this.TokenOffset += 2;
            return this.ReadNameText();
        }
        this.TokenOffset += 7;
        this.SkipStringToken();
        this.DataOffset++;
        this.SkipStringToken();
        if (this.FormulaBytes[this.DataOffset] != 0)
        {
            return Name.cfzd((byte)(this.FormulaBytes[this.DataOffset++] - 1));
        }
        this.DataOffset++;
        return this.ReadString();
    }

    /// <summary>
    /// Skips 3-D area extra data. The workbook part is either the byte 1 plus one more byte, or a
    /// path string. Two sheet operands in the SkipRangeOperand format follow.
    /// </summary>
    public void SkipArea3dRef()
    {
        if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset += 2;
        }
        else
        {
            this.SkipStringToken();
        }
        this.SkipRangeOperand();
        this.SkipRangeOperand();
    }

    /// <summary>
    /// Sheet operand tags: 0 is followed by a 2-byte sheet index (3 bytes in all), 1 is followed by
    /// a string, and any other tag is a lone byte.
    /// </summary>
    public void SkipRangeOperand()
    {
        if (this.FormulaBytes[this.DataOffset] == 0)
        {
            this.DataOffset += 3;
            return;
        }
        if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset++;
            this.SkipStringToken();
            return;
        }
        this.DataOffset++;
    }

    /// <summary>
    /// Renders the layout that SkipArea3dRef skips. The workbook path is empty for the local form.
    /// The first and last sheet operands are joined into text2 with a separator string from
    /// StringTable, and options.pfn then writes the path and sheet text together.
    /// </summary>
    public void AppendArea3dRef(StringBuilder builder, FormatOptions options)
    {
        string text = string.Empty;
        if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset += 2;
        }
        else
        {
            text = ExternalLink.DecodePath(this.ReadString());
        }
        string text2 = string.Empty;
        if (this.FormulaBytes[this.DataOffset] == 0)
        {
            this.DataOffset++;
            // If the index finds no worksheet, text2 stays empty, but the 2 index bytes are still
            // consumed so DataOffset stays aligned.
            Worksheet worksheet = options.byeg.cjef((int)BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset));
            if (worksheet != null)
            {
                text2 = worksheet.Name;
            }
            this.DataOffset += 2;
        }
        else if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset++;
            text2 = this.ReadString();
        }
        else
        {
            // Any other first tag appends options.pfn((byte)23) at once, but the second operand is
            // still processed.
            this.DataOffset++;
            builder.Append(options.pfn((byte)23));
        }
        if (this.FormulaBytes[this.DataOffset] == 0)
        {
            this.DataOffset++;
            Worksheet worksheet2 = options.byeg.cjef((int)BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset));
            if (worksheet2 != null)
            {
                text2 = text2 + StringTable.xjd(-301351153) + worksheet2.Name;
            }
            this.DataOffset += 2;
        }
        else if (this.FormulaBytes[this.DataOffset] == 1)
        {
            this.DataOffset++;
            // When the first operand produced no text, the second name is used alone, so no
            // leading separator appears.
            if (string.IsNullOrEmpty(text2))
            {
                text2 = this.ReadString();
            }
            else
            {
                text2 = text2 + StringTable.xjd(-301351153) + this.ReadString();
            }
        }
        else if (this.FormulaBytes[this.DataOffset] == 3)
        {
            // Tag 3 on the second operand appends the same value as an unknown first tag and
            // returns before options.pfn(text, text2, builder), so no path or sheet text is
            // written.
            this.DataOffset++;
            builder.Append(options.pfn((byte)23));
            return;
        }
        else
        {
            this.DataOffset++;
        }
        options.pfn(text, text2, builder);
    }

    /// <summary>
    /// A string is a 2-byte character count, a flag byte, then the characters: one byte each when
    /// the flag is 0, two bytes each otherwise. Example: count 3 with flag 1 advances 2 + 1 + 6 = 9
    /// bytes.
    /// </summary>
    public void SkipStringToken()
    {
        int num = BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset);
        this.DataOffset += 2;
        if (this.FormulaBytes[this.DataOffset] != 0)
        {
            num <<= 1;
        }
        this.DataOffset += num + 1;
    }

    /// <summary>
    /// Uses the SkipStringToken layout and leaves DataOffset just after the characters. Flag 0
    /// decodes one byte per character with StringCodec.acgy; otherwise the bytes are decoded as
    /// UTF-16 little-endian through Encoding.Unicode.
    /// </summary>
    public string ReadString()
    {
        try
        {
            int num = BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset);
            this.DataOffset += 2;
            string result;
            if (this.FormulaBytes[this.DataOffset] == 0)
            {
                result = StringCodec.acgy(this.FormulaBytes, this.DataOffset + 1, num);
            }
            else
            {
                num <<= 1;
                result = Encoding.Unicode.GetString(this.FormulaBytes, this.DataOffset + 1, num);
            }
            this.DataOffset += num + 1;
            return result;
        }
        catch
        {
            throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301433751));
        }
    }

    /// <summary>
    /// Reads the 2 bytes after the code byte; neither cursor moves.
    /// </summary>
    public int PeekUInt16()
    {
        return BitConverter.ToUInt16(this.FormulaBytes, this.TokenOffset + 1);
    }

    /// <summary>
    /// Reads the 2 bytes starting two past the code byte and keeps the low 15 bits; for example,
    /// 0x8005 gives 5.
    /// </summary>
    public int PeekRowIndex()
    {
        return BitConverter.ToUInt16(this.FormulaBytes, this.TokenOffset + 2) & 32767;
    }

    public int GetTokenPos()
    {
        return this.TokenOffset;
    }

    public void SetTokenPos(int position)
    {
        this.TokenOffset = position;
    }

    public int GetDataPos()
    {
        return this.DataOffset;
    }

    public void SetDataPos(int position)
    {
        this.DataOffset = position;
    }

    public void AdvanceToken()
    {
        this.TokenOffset++;
    }

    public void AdvanceTokenBy(int count)
    {
        this.TokenOffset += count;
    }

    public void AdvanceDataBy(int count)
    {
        this.DataOffset += count;
    }

    public int GetTokenEnd()
    {
        return this.TokenEnd;
    }

    public void SetTokenEnd(int end)
    {
        this.TokenEnd = end;
    }

    public bool HasMoreTokens()
    {
        return this.TokenOffset < this.TokenEnd;
    }

    public byte[] GetBuffer()
    {
        return this.FormulaBytes;
    }

    public byte PeekToken()
    {
        return this.FormulaBytes[this.TokenOffset];
    }

    /// <summary>
    /// Skips a 14-byte extended token. Data is consumed only when bits 4–5 of the byte at token
    /// offset 5 equal binary 10 (value &amp; 48 == 32). The first data block is 5 bytes plus twice
    /// the 2-byte count at DataOffset + 3, so a count of 4 skips 13 bytes.
    /// </summary>
    public void SkipExtendedAttr()
    {
        if ((this.FormulaBytes[this.TokenOffset + 5] & 48) == 32)
        {
            bool flag = this.FormulaBytes[this.DataOffset] != 0;
            this.DataOffset += 5 + ((int)BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset + 3) << 1);
            // A non-zero first byte, captured before the move, adds 2 bytes and a block of 6 plus
            // twice the count at offset 4. If that block starts with 2, one more block is skipped,
            // sized like the first.
            if (flag)
            {
                this.DataOffset += 2;
                bool flag2 = this.FormulaBytes[this.DataOffset] == 2;
                this.DataOffset += 6 + ((int)BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset + 4) << 1);
                if (flag2)
                {
                    this.DataOffset += 5 + ((int)BitConverter.ToUInt16(this.FormulaBytes, this.DataOffset + 3) << 1);
                }
            }
        }
        // The token is always 14 bytes, whether or not any data was consumed.
        this.TokenOffset += 14;
    }

    public void SkipSixBytes()
    {
        this.TokenOffset += 6;
    }

    /// <summary>
    /// The token is 6 bytes plus two per entry, with the entry count stored at offset 2; a count of
    /// 3 gives 12 bytes.
    /// </summary>
    public void SkipShortRef()
    {
        this.TokenOffset += ((int)BitConverter.ToUInt16(this.FormulaBytes, this.TokenOffset + 2) << 1) + 6;
    }

    public void SkipFourBytes()
    {
        this.TokenOffset += 4;
    }

    /// <summary>
    /// Operand codes come in threes spaced 32 apart (for example 36, 68 and 100), differing only in
    /// bits 5–6, which ReadOperandClass extracts with mask 96. The loop never moves TokenOffset
    /// itself, so a handler that returns false without advancing would read the same token again
    /// forever.
    /// </summary>
    public bool VisitTokens(ExpressionSource2 visitor)
    {
        while (this.TokenOffset < this.TokenEnd)
        {
            // A handler returning true ends the walk with false. Reaching TokenEnd also gives
            // false. Only the default branch, when ReportUnsupported returns true, yields true.
            switch (this.FormulaBytes[this.TokenOffset])
            {
                case 1:
                    if (visitor.OnExp())
                    {
                        return false;
                    }
                    break;
                case 2:
                    if (visitor.OnTbl())
                    {
                        return false;
                    }
                    break;
                case 3:
                    if (visitor.OnAdd())
                    {
                        return false;
                    }
                    break;
                case 4:
                    if (visitor.OnSub())
                    {
                        return false;
                    }
                    break;
                case 5:
                    if (visitor.OnMul())
                    {
                        return false;
                    }
                    break;
                case 6:
                    if (visitor.OnDiv())
                    {
                        return false;
                    }
                    break;
                case 7:
                    if (visitor.OnPower())
                    {
                        return false;
                    }
                    break;
                case 8:
                    if (visitor.OnConcat())
                    {
                        return false;
                    }
                    break;
                case 9:
                    if (visitor.OnLessThan())
                    {
                        return false;
                    }
                    break;
                case 10:
                    if (visitor.OnLessEqual())
                    {
                        return false;
                    }
                    break;
                case 11:
                    if (visitor.OnEqual())
                    {
                        return false;
                    }
                    break;
                case 12:
                    if (visitor.OnGreaterEqual())
                    {
                        return false;
                    }
                    break;
                case 13:
                    if (visitor.OnGreaterThan())
                    {
                        return false;
                    }
                    break;
                case 14:
                    if (visitor.OnNotEqual())
                    {
                        return false;
                    }
                    break;
                case 15:
                    if (visitor.OnIntersect())
                    {
                        return false;
                    }
                    break;
                case 16:
                    if (visitor.OnUnion())
                    {
                        return false;
                    }
                    break;
                case 17:
                    if (visitor.OnRange())
                    {
                        return false;
                    }
                    break;
                case 18:
                    if (visitor.OnUnaryPlus())
                    {
                        return false;
                    }
                    break;
                case 19:
                    if (visitor.OnUnaryMinus())
                    {
                        return false;
                    }
                    break;
                case 20:
                    if (visitor.OnPercent())
                    {
                        return false;
                    }
                    break;
                case 21:
                    if (visitor.OnParen())
                    {
                        return false;
                    }
                    break;
                case 22:
                    if (visitor.OnMissingArg())
                    {
                        return false;
                    }
                    break;
                case 23:
                    if (visitor.OnStr())
                    {
                        return false;
                    }
                    break;
                case 24:
                    if (visitor.OnExtended())
                    {
                        return false;
                    }
                    break;
                case 25:
                    if (visitor.OnAttr())
                    {
                        return false;
                    }
                    break;
                case 28:
                    if (visitor.OnErr())
                    {
                        return false;
                    }
                    break;
                case 29:
                    if (visitor.OnBool())
                    {
                        return false;
                    }
                    break;
                case 30:
                    if (visitor.OnInt())
                    {
                        return false;
                    }
                    break;
                case 31:
                    if (visitor.OnNum())
                    {
                        return false;
                    }
                    break;
                case 32:
                case 64:
                case 96:
                    if (visitor.OnArray())
                    {
                        return false;
                    }
                    break;
                case 33:
                case 65:
                case 97:
                    if (visitor.OnFunc())
                    {
                        return false;
                    }
                    break;
                case 34:
                case 66:
                case 98:
                    if (visitor.OnFuncVar())
                    {
                        return false;
                    }
                    break;
                case 36:
                case 68:
                case 100:
                    if (visitor.OnRef())
                    {
                        return false;
                    }
                    break;
                case 37:
                case 69:
                case 101:
                    if (visitor.OnArea())
                    {
                        return false;
                    }
                    break;
                case 38:
                case 70:
                case 102:
                    if (visitor.OnMemArea())
                    {
                        return false;
                    }
                    break;
                case 39:
                case 71:
                case 103:
                    if (visitor.OnMemErr())
                    {
                        return false;
                    }
                    break;
                case 40:
                case 72:
                case 104:
                    if (visitor.OnMemNoMem())
                    {
                        return false;
                    }
                    break;
                case 41:
                case 73:
                case 105:
                    if (visitor.OnMemFunc())
                    {
                        return false;
                    }
                    break;
                case 42:
                case 74:
                case 106:
                    if (visitor.OnRefErr())
                    {
                        return false;
                    }
                    break;
                case 43:
                case 75:
                case 107:
                    if (visitor.OnAreaErr())
                    {
                        return false;
                    }
                    break;
                case 44:
                case 76:
                case 108:
                    if (visitor.OnRefN())
                    {
                        return false;
                    }
                    break;
                case 45:
                case 77:
                case 109:
                    if (visitor.OnAreaN())
                    {
                        return false;
                    }
                    break;
                case 46:
                case 78:
                case 110:
                    if (visitor.OnMemAreaN())
                    {
                        return false;
                    }
                    break;
                case 47:
                case 79:
                case 111:
                    if (visitor.OnMemNoMemN())
                    {
                        return false;
                    }
                    break;
                case 35:
                case 67:
                case 99:
                    if (visitor.OnName())
                    {
                        return false;
                    }
                    break;
                case 57:
                case 89:
                case 121:
                    if (visitor.OnNameX())
                    {
                        return false;
                    }
                    break;
                case 58:
                case 90:
                case 122:
                    if (visitor.On3dRef())
                    {
                        return false;
                    }
                    break;
                case 59:
                case 91:
                case 123:
                    if (visitor.OnArea3d())
                    {
                        return false;
                    }
                    break;
                case 60:
                case 92:
                case 124:
                    if (visitor.OnRefErr3d())
                    {
                        return false;
                    }
                    break;
                case 61:
                case 93:
                case 125:
                    if (visitor.OnAreaErr3d())
                    {
                        return false;
                    }
                    break;
                // Codes with no case of their own, such as 0, 26 and 27, land here.
                default:
                    if (visitor.ReportUnsupported())
                    {
                        return true;
                    }
                    break;
            }
        }
        return false;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [emf]
    public bool ValidateTokens()
    {
        return !this.VisitTokens(this);
    }

    /// <summary>
    /// A 3-byte token: the code byte followed by a 2-byte value; the whole token is consumed.
    /// </summary>
    public int ReadUInt16Token()
    {
        ushort result = BitConverter.ToUInt16(this.FormulaBytes, this.TokenOffset + 1);
        this.TokenOffset += 3;
        return (int)result;
    }

    /// <summary>
    /// A 9-byte token: the code byte followed by an 8-byte double read in machine byte order by
    /// BitConverter.
    /// </summary>
    public double ReadDouble()
    {
        double result = BitConverter.ToDouble(this.FormulaBytes, this.TokenOffset + 1);
        this.TokenOffset += 9;
        return result;
    }

    /// <summary>
    /// Keeps only bits 5–6 of the code byte, so the result is 0, 32, 64 or 96; code 68 gives 64.
    /// </summary>
    public ValueKind6 ReadOperandClass()
    {
        return (ValueKind6)(this.FormulaBytes[this.TokenOffset] & 96);
    }

    /// <summary>
    /// Unlike ReadUInt16Token, this reads at TokenOffset itself and skips no code byte.
    /// </summary>
    public int ReadUInt16()
    {
        ushort result = BitConverter.ToUInt16(this.FormulaBytes, this.TokenOffset);
        this.TokenOffset += 2;
        return (int)result;
    }

    /// <summary>
    /// Turns a stored 1-based 4-byte index into a 0-based one: a stored 1 returns 0.
    /// </summary>
    public int ReadIndex()
    {
        int result = BitConverter.ToInt32(this.FormulaBytes, this.TokenOffset) - 1;
        this.TokenOffset += 4;
        return result;
    }

    /// <summary>
    /// A 5-byte token whose 4-byte value after the code is a 1-based index into worksheets.cjcq. It
    /// passes -1 as the third argument, where ReadNameXToken passes its 2-byte value.
    /// </summary>
    public NameReferenceExpression ReadNameToken(Workbook workbook)
    {
        NameReferenceExpression result = new NameReferenceExpression(this.ReadOperandClass(), workbook.Worksheets.cjcq[BitConverter.ToInt32(this.FormulaBytes, this.TokenOffset + 1) - 1], -1);
        this.TokenOffset += 5;
        return result;
    }

    /// <summary>
    /// A 7-byte token. The 2-byte value at offset 1 is mapped by cjev().amyn to a position in
    /// cjez(). Only an in-range entry that is not internal counts as external; every other case,
    /// including an out-of-range position, uses the workbook's own names.
    /// </summary>
    public NameReferenceExpression ReadNameXToken(Workbook workbook)
    {
        int num = (int)BitConverter.ToUInt16(this.FormulaBytes, this.TokenOffset + 1);
        WorksheetCollection worksheets = workbook.Worksheets;
        int num2 = worksheets.cjev().amyn(num);
        ExternalLink externalLink = null;
        if (num2 < worksheets.cjez().Count)
        {
            externalLink = worksheets.cjez()[num2];
            if (externalLink.IsInternal())
            {
                externalLink = null;
            }
        }
        NameReferenceExpression result;
        if (externalLink == null)
        {
            // The 1-based 4-byte index at offset 3 selects from the workbook names here and from
            // the link's GetLinks entries below.
            Name name = worksheets.cjcq[BitConverter.ToInt32(this.FormulaBytes, this.TokenOffset + 3) - 1];
            result = new NameReferenceExpression(this.ReadOperandClass(), name, num);
        }
        else
        {
            CellFormulaRecord record = (CellFormulaRecord)externalLink.GetLinks()[BitConverter.ToInt32(this.FormulaBytes, this.TokenOffset + 3) - 1];
            result = new NameReferenceExpression(this.ReadOperandClass(), record, num);
        }
        this.TokenOffset += 7;
        return result;
    }

    /// <summary>
    /// Performs the same lookup as ReadNameXToken but returns the record data itself (cfyr or Data)
    /// without wrapping it. The cast throws InvalidCastException if the link entry is of another
    /// type.
    /// </summary>
    public NameRecord2 ReadCellRefTarget(Workbook workbook)
    {
        int num = (int)BitConverter.ToUInt16(this.FormulaBytes, this.TokenOffset + 1);
        WorksheetCollection worksheets = workbook.Worksheets;
        int num2 = worksheets.cjev().amyn(num);
        ExternalLink externalLink = null;
        if (num2 < worksheets.cjez().Count)
        {
            externalLink = worksheets.cjez()[num2];
            if (externalLink.IsInternal())
            {
                externalLink = null;
            }
        }
        NameRecord2 result;
        if (externalLink == null)
        {
            result = worksheets.cjcq[BitConverter.ToInt32(this.FormulaBytes, this.TokenOffset + 3) - 1].cfyr;
        }
        else
        {
            result = ((CellFormulaRecord)externalLink.GetLinks()[BitConverter.ToInt32(this.FormulaBytes, this.TokenOffset + 3) - 1]).Data;
        }
        this.TokenOffset += 7;
        return result;
    }

    /// <summary>
    /// Matches the codes that VisitTokens sends to OnRef, OnRefN, On3dRef and OnRefErr3d;
    /// OnRefErr's codes are not included.
    /// </summary>
    public bool IsRefToken()
    {
        switch (this.FormulaBytes[this.TokenOffset])
        {
            case 36:
            case 44:
            case 58:
            case 60:
            case 68:
            case 76:
            case 90:
            case 92:
            case 100:
            case 108:
            case 122:
            case 124:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Matches the codes that VisitTokens sends to OnArea, OnAreaN, OnArea3d and OnAreaErr3d;
    /// OnAreaErr's codes are not included.
    /// </summary>
    public bool IsAreaToken()
    {
        switch (this.FormulaBytes[this.TokenOffset])
        {
            case 37:
            case 45:
            case 59:
            case 61:
            case 69:
            case 77:
            case 91:
            case 93:
            case 101:
            case 109:
            case 123:
            case 125:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Matches the codes that VisitTokens sends to OnName and OnNameX.
    /// </summary>
    public bool IsNameToken()
    {
        switch (this.FormulaBytes[this.TokenOffset])
        {
            case 35:
            case 57:
            case 67:
            case 89:
            case 99:
            case 121:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The operator and punctuation tokens from OnAdd through OnMissingArg are a single code byte,
    /// so each handler steps one byte and returns true.
    /// </summary>
    public bool OnAdd()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnSub()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnMul()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnDiv()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnPower()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnConcat()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnLessThan()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnLessEqual()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnEqual()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnGreaterEqual()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnGreaterThan()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnNotEqual()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnIntersect()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnUnion()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnRange()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnUnaryPlus()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnUnaryMinus()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnPercent()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnParen()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnMissingArg()
    {
        this.TokenOffset++;
        return true;
    }

    public bool OnStr()
    {
        this.TokenOffset++;
        this.SetBool(false);
        return true;
    }

    /// <summary>
    /// A second byte of 25 selects the form with extra data, handled by SkipExtendedAttr; any other
    /// second byte means a plain 6-byte token.
    /// </summary>
    public bool OnExtended()
    {
        if (this.FormulaBytes[this.TokenOffset + 1] == 25)
        {
            this.SkipExtendedAttr();
        }
        else
        {
            this.TokenOffset += 6;
        }
        return true;
    }

    /// <summary>
    /// A second byte of 4 selects the form with an entry table, sized by SkipShortRef; every other
    /// form is 4 bytes.
    /// </summary>
    public bool OnAttr()
    {
        if (this.FormulaBytes[this.TokenOffset + 1] == 4)
        {
            this.SkipShortRef();
        }
        else
        {
            this.TokenOffset += 4;
        }
        return true;
    }

    /// <summary>
    /// Error and boolean tokens are the code byte plus one value byte.
    /// </summary>
    public bool OnErr()
    {
        this.TokenOffset += 2;
        return true;
    }

    public bool OnBool()
    {
        this.TokenOffset += 2;
        return true;
    }

    /// <summary>
    /// An integer token is the code plus a 2-byte value, as ReadUInt16Token reads; OnNum is the
    /// code plus an 8-byte double, as ReadDouble reads.
    /// </summary>
    public bool OnInt()
    {
        this.TokenOffset += 3;
        return true;
    }

    public bool OnNum()
    {
        this.TokenOffset += 9;
        return true;
    }

    /// <summary>
    /// A fixed function token is the code plus a 2-byte value; OnFuncVar's token is one byte
    /// longer.
    /// </summary>
    public bool OnFunc()
    {
        this.TokenOffset += 3;
        return true;
    }

    public bool OnFuncVar()
    {
        this.TokenOffset += 4;
        return true;
    }

    /// <summary>
    /// Name tokens are always 5 token bytes. Their extra data is skipped only when ResolveNames is
    /// set, so the flag must agree with whether that data is present, or DataOffset drifts.
    /// </summary>
    public bool OnName()
    {
        if (this.ResolveNames)
        {
            this.SkipExpRef();
        }
        else
        {
            this.TokenOffset += 5;
        }
        return true;
    }

    /// <summary>
    /// Always 7 token bytes; with ResolveNames set, SkipTableRef also consumes the external-name
    /// data.
    /// </summary>
    public bool OnNameX()
    {
        if (this.ResolveNames)
        {
            this.SkipTableRef();
        }
        else
        {
            this.TokenOffset += 7;
        }
        return true;
    }

    /// <summary>
    /// A 7-byte token whose extra data is a 4-byte count followed by 16 bytes per entry; a count of
    /// 2 skips 36 bytes. The data is skipped only when at least 20 bytes remain from DataOffset.
    /// </summary>
    public bool OnMemArea()
    {
        this.TokenOffset += 7;
        if (this.DataOffset + 20 <= this.FormulaBytes.Length)
        {
            int num = BitConverter.ToInt32(this.FormulaBytes, this.DataOffset);
            this.DataOffset += (num << 4) + 4;
        }
        return true;
    }

    /// <summary>
    /// The other mem tokens have no extra data: OnMemErr and OnMemNoMem are 7 bytes, and
    /// OnMemAreaN, OnMemFunc and OnMemNoMemN are 3.
    /// </summary>
    public bool OnMemAreaN()
    {
        this.TokenOffset += 3;
        return true;
    }

    public bool OnMemErr()
    {
        this.TokenOffset += 7;
        return true;
    }

    public bool OnMemNoMem()
    {
        this.TokenOffset += 7;
        return true;
    }

    public bool OnMemFunc()
    {
        this.TokenOffset += 3;
        return true;
    }

    public bool OnMemNoMemN()
    {
        this.TokenOffset += 3;
        return true;
    }

    /// <summary>
    /// Always returns true, so when this reader is its own visitor an unknown code makes
    /// VisitTokens return true and ValidateTokens return false.
    /// </summary>
    public bool ReportUnsupported()
    {
        return true;
    }
}
