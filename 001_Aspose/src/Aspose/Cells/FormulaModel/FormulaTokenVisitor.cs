/*
 * Walks the bytes of an encoded formula, a run of tokens that each begin with a one-byte type
 * code, using two cursors. _startPos moves through the token stream up to _endPos, and
 * _additionalDataPos moves through a trailing area that holds variable-length data such as strings
 * and range lists. Visit reads the code at _startPos and hands it to one Process* method of an
 * IFormulaTokenHandler. The Process* defaults below step over one token and return true, which
 * stops Visit, so ToNextToken advances one token per call. Readers such as ReadInt, ReadName and
 * the revision helpers move the cursors past whatever they read.
 */
using System;
using System.Text;
using System.ComponentModel;
using Aspose.Cells.Utility;
using Aspose.Cells.Serializer;
using Aspose.Cells.FormulaModel.Tokens.Operand;
using Aspose.Cells.FormulaModel.HandlingRelativeAddress;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// The class is its own IFormulaTokenHandler, so Visit(this) mixes the fixed-size defaults in
    /// the region below with the abstract Process* members whose token sizes depend on the subclass
    /// layout.
    /// </summary>
    internal abstract class FormulaTokenVisitor : IFormulaTokenHandler
    {
        /// <summary>
        /// Offset of the current token's type byte; every reader advances it past the bytes it
        /// consumes.
        /// </summary>
        protected int _startPos;
        /// <summary>
        /// Exclusive end of the token stream; HasToken compares _startPos against it.
        /// </summary>
        protected int _endPos;
        /// <summary>
        /// Second cursor, into the data that follows the tokens; strings and the revision and
        /// mem-area data are read from here and not from _startPos.
        /// </summary>
        protected int _additionalDataPos;
        protected byte[] _formula;

        /// <summary>
        /// When set, ProcessName and ProcessNameX also step over the name data stored in the
        /// additional area, not just the token bytes.
        /// </summary>
        protected bool _revision;//Revision
        public const int ColumnFieldSize = 2;

        public abstract FormulaTokenVisitor DeriveInstance();

        public abstract bool IsXlsFormula { get; }

        /// <summary>
        /// Subclasses define the byte layout of references, ranges, arrays and strings; the shared
        /// readers below depend only on the fixed token sizes and the additional-data cursor.
        /// </summary>
        public abstract void ResetFormula(byte[] formula, int startPos, int endPos);
        public abstract int AddressDataSize { get; }
        public abstract int RangeDataSize { get; }
        public abstract int ReadRow();
        public abstract void WriteRow(int rowIndex);
        public abstract int ReadColumn();
        public abstract void WriteColumn(int columnIndex);
        public abstract byte AddressRelativeFlag { get; }
        public abstract byte RangeStartRelativeFlag { get; }
        public abstract byte RangeEndRelativeFlag { get; }
        public abstract RangeReference ReadHeaderAddress();
        public abstract RangeReference ReadAddressA();
        public abstract RangeReference ReadAddressB(int rowBase, int colBase);
        public abstract RangeReference ReadAddressWithRef(FormulaBaseRelInfo relInfo);
        public abstract RangeReference ReadRangeA();
        public abstract RangeReference ReadRangeB(int rowBase, int colBase);
        public abstract RangeReference ReadRangeWithRef(FormulaBaseRelInfo relInfo);
        public abstract void WriteAddressA(RangeReference rr);
        public abstract void UpdateAddressA(int row, int col);
        public abstract void WriteAddressB(RangeReference rr, int rowBase, int colBase);
        public abstract void WriteRangeA(RangeReference rr);
        public abstract void UpdateRangeA(int startRow, int startCol, int endRow, int endCol);
        public abstract void WriteRangeB(RangeReference rr, int rowBase, int colBase);
        public abstract void ShiftAddressB(int rowOffset, int colOffset);
        public abstract void ShiftRangeB(int rowOffset, int colOffset);
        public abstract void ShiftRangeB(int startRowOffset, int startColOffset, int endRowOffset, int endColOffset);
        public abstract void ReverseForLargerRow(int largerRow);
        public abstract void ReverseForLargerColumn(int largerCol);
        public abstract void ReverseForSmallerRow(int smallerRow);
        public abstract void ReverseForSmallerColumn(int smallerCol);
        public abstract void ReverseForLargerCorner(int largerRow, int largerCol);
        public abstract void ReverseForSmallerCorner(int smallerRow, int smallerCol);
        public abstract string ReadString(bool additional);
        public abstract void SkipString(bool additional);
        public abstract void SkipArrayToken();
        public abstract void SkipArrayData();
        public abstract long ReadArrayDimension();
        public abstract IFormulaCalcNode ReadArrayItem();
        public abstract int GetArgsCountOfFuncVar();
        public abstract bool ProcessHeaderExp();//table
        public abstract bool ProcessHeaderTbl();//table
        public abstract bool ProcessArray();
        public abstract bool ProcessRef();
        public abstract bool ProcessArea();
        public abstract bool ProcessRefErr();
        public abstract bool ProcessAreaErr();

        public abstract bool ProcessRefN();
        public abstract bool ProcessAreaN();

        public abstract bool ProcessRef3D();
        public abstract bool ProcessArea3D();
        public abstract bool ProcessRefErr3D();
        public abstract bool ProcessAreaErr3D();

        /// <summary>
        /// Returns a one-element array only when the formula is exactly one number token. For
        /// example, bytes {30, 5, 0} read as int 5, the cursor moves 3 bytes, and if that reaches
        /// the end the result is {5.0}; anything else, including extra tokens, gives null.
        /// </summary>
        public static double[] GetNubericValue(Workbook workbook, byte[] formula, int startPos, int endPos)
        {
            if (formula == null) return null;
            // A fresh visitor from the workbook is used, so the caller's cursors are left
            // untouched.
            FormulaTokenVisitor visitor = workbook.CreateFormulaTokenVisitor();
            visitor.ResetFormula(formula, startPos, endPos);
            if (visitor.Current == 31)//double
            {
                double d = visitor.ReadDouble();
                // A trailing token means the formula is an expression rather than a bare constant,
                // so it falls through to null.
                if (!visitor.HasToken)
                {
                    return new double[] { d };
                }
            }
            else if (visitor.Current == 30)//int
            {
                double d = visitor.ReadInt();
                if (!visitor.HasToken)
                {
                    return new double[] { d };
                }
            }
            return null;
        }
        /// <summary>
        /// Switches how name tokens are skipped; set it before Visit when the formula carries
        /// revision data.
        /// </summary>
        public bool InRevision
        {
            get { return _revision; }
            set { _revision = value; }
        }
        /// <summary>
        /// Steps over a revision name: 5 token bytes, then 3 fixed bytes and a length-prefixed
        /// string in the additional area. This must match the layout ReadRevisionName reads, or
        /// later tokens are misread.
        /// </summary>
        public void SkipRevisionName()
        {
            _startPos += 5;
            //after that 
            //2 bytes for index
            //0x00 if not built-in name
            //1 byte for name index if built-in
            _additionalDataPos += 3;
            SkipXLUnicodeString();
        }
        /// <summary>
        /// Appends the sheet prefix, any built-in name text and the stored name text to sb, in that
        /// order, consuming the same bytes SkipRevisionName skips.
        /// </summary>
        public void ReadRevisionName(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _startPos += 5;
            // 0xFFFF marks a name with no sheet; any other value is looked up as a tab id, and no
            // prefix is written if no sheet has that id.
            ushort sheetIndex = BitConverter.ToUInt16(_formula, _additionalDataPos);
            _additionalDataPos += 2;
            if (sheetIndex != 0XFFFF)
            {
                var sheet=relInfo.Worksheets.GetSheetByTabId(sheetIndex);
                if (sheet != null)
                {
                    sb.Append(relInfo.GetSheetRefText(sheet.Index));
                }
            }
            // A zero byte means no built-in name. Otherwise the byte minus one is the built-in
            // index, so a stored 1 gives built-in index 0.
            if (_formula[_additionalDataPos] != 0)
            {
                sb.Append(Name.ToBuiltInText((byte)(_formula[_additionalDataPos] - 1)));
            }
            _additionalDataPos++;
            sb.Append(ReadXLUnicodeString());
        }
        /// <summary>
        /// Steps over an external revision name: 7 token bytes, then either type 1 followed by 5
        /// more fixed bytes and one string, or three strings separated by single bytes.
        /// </summary>
        public void SkipRevisionNameX()
        {
            _startPos += 7;
            if (_formula[_additionalDataPos] == 1)
            {
                //EXTERNSHEET:
                _additionalDataPos += 6;
                SkipXLUnicodeString();
            }
            else
            {
                SkipXLUnicodeString();
                _additionalDataPos++;
                SkipXLUnicodeString();
                _additionalDataPos++;
                SkipXLUnicodeString();
            }
        }
        /// <summary>
        /// Type 1 covers the internal case: after the 3 bytes of type and index, and 2 token bytes,
        /// ReadRevisionName adds its own 5 token bytes for a total of 7. It then reads the sheet
        /// index, built-in flag and name exactly as for a local name.
        /// </summary>
        public void ReadRevisionNameX(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            if (_formula[_additionalDataPos] == 1)
            {
                _additionalDataPos += 1 + 2;//type+2bytes utexternsheet's index
                _startPos += 2;//type + supbookindex
                ReadRevisionName(sb, relInfo);
            }
            else
            {
                // External case: a file name string, one byte, a sheet name string, a built-in
                // flag byte and the name string, read in that order.
                _startPos += 7;
                // The stored file name goes through SupbookData.UnEncodeURL before AppendExternRef
                // formats it together with the sheet name.
                string filename = SupbookData.UnEncodeURL(ReadXLUnicodeString());
                _additionalDataPos++;
                relInfo.AppendExternRef(filename, ReadXLUnicodeString(), sb);
                if (_formula[_additionalDataPos] != 0)
                {
                    sb.Append(Name.ToBuiltInText((byte)(_formula[_additionalDataPos] - 1)));
                }
                _additionalDataPos++;
                sb.Append(ReadXLUnicodeString());
            }
        }
        /// <summary>
        /// Steps over a revision external reference: either 2 bytes when the first byte is 1 or a
        /// file-name string, followed by two sheet entries. Each entry is read by SkipRevItab.
        /// </summary>
        public void SkipRevisionExtern()
        {
            //Skip Sheet Name
            if (_formula[_additionalDataPos] == 1)
            {
                _additionalDataPos += 2;
            }
            else
            {
                SkipXLUnicodeString();
            }
            //skip Tab
            SkipRevItab();
            SkipRevItab();
        }

        /// <summary>
        /// A sheet entry starts with a type byte. Type 0 is followed by a 2-byte tab index (3 bytes
        /// in all), type 1 by a string, and any other type is just the single byte.
        /// </summary>
        public void SkipRevItab()
        {
            if(_formula[_additionalDataPos] == 0)
            {
                //Skip  WorkSheet Index
                _additionalDataPos += 1 + 2; //bytes itab+index
            }
            else if (_formula[_additionalDataPos] == 1)
            {
                _additionalDataPos++;
                //Skip Name
                SkipXLUnicodeString();
            }
            else
            {
                _additionalDataPos++;
            }
            
        }
        /// <summary>
        /// Builds "first" or "first:second" from the two sheet entries and passes it with the file
        /// name to relInfo.AppendExternRef. The filename stays empty when the first byte is 1.
        /// </summary>
        public void ReadRevisionExtern(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            string filename = "";
            if (_formula[_additionalDataPos] == 1)
            {
                _additionalDataPos += 2;
            }
            else
            {
                filename = SupbookData.UnEncodeURL(ReadXLUnicodeString());
            }
           
            string sheet0 = "";
            // First entry. A tab id with no matching sheet leaves sheet0 empty, and the bytes are
            // consumed either way.
            if (_formula[_additionalDataPos] == 0)
            {
                //sheet name with workbook index
                _additionalDataPos++;
                ushort index = BitConverter.ToUInt16(_formula, _additionalDataPos);
                Worksheet ws = relInfo.Worksheets.GetSheetByTabId(index);
                if (ws != null)
                {
                    sheet0 = ws.Name;
                }
                _additionalDataPos += 2;
            }
            else if (_formula[_additionalDataPos] == 1)
            {
                _additionalDataPos++;
                sheet0 = ReadXLUnicodeString();
            }
            else
            {
                _additionalDataPos++;
                // For an unrecognised first entry the error text for 23 is appended, but reading
                // continues with the second entry.
                sb.Append(relInfo.ErrorToString((byte)23));
            }
            // Second entry. A found sheet by tab id is appended after a colon; a string is used
            // alone when sheet0 is still empty, otherwise after a colon.
            if (_formula[_additionalDataPos] == 0)
            {
                //process sheet name in 3d ref
                _additionalDataPos++;
                //then add the second sheet name
                ushort sheetIndex = BitConverter.ToUInt16(_formula, _additionalDataPos);
                Worksheet ws = relInfo.Worksheets.GetSheetByTabId(sheetIndex);
                if (ws != null)
                {
                    sheet0 = sheet0 + ":" + ws.Name;
                }
                _additionalDataPos += 2;
            }
            else if (_formula[_additionalDataPos] == 1)
            {
                _additionalDataPos++;
                if (String.IsNullOrEmpty(sheet0))
                {
                    sheet0 = ReadXLUnicodeString();
                }
                else
                {
                    sheet0 = sheet0 + ":" + ReadXLUnicodeString();
                }
            }
            else
            {
                // Type 3 writes the error text and returns without appending the external
                // reference. Any other unrecognised type only consumes its byte.
                if (_formula[_additionalDataPos] == 3)
                {
                    _additionalDataPos++;
                    sb.Append(relInfo.ErrorToString((byte)23));
                    return;
                }
                _additionalDataPos++;
            }
            relInfo.AppendExternRef(filename, sheet0, sb);
        }
        /// <summary>
        /// Layout: 2-byte character count, 1 flag byte, then the characters. A nonzero flag means 2
        /// bytes per character, so a count of 3 with flag 1 advances 2 + 1 + 6 = 9 bytes.
        /// </summary>
        public void SkipXLUnicodeString()
        {
            int length = BitConverter.ToUInt16(_formula, _additionalDataPos);
            _additionalDataPos += 2;
            if (_formula[_additionalDataPos] != 0)
            {
                length <<= 1;
            }
            _additionalDataPos += length + 1;
        }
        /// <summary>
        /// Reads the same layout SkipXLUnicodeString skips. Flag 0 decodes one byte per character
        /// through BiffStringHelper, and otherwise decodes UTF-16LE through Encoding.Unicode.
        /// </summary>
        public string ReadXLUnicodeString()
        {
            try
            {
                int length = BitConverter.ToUInt16(_formula, _additionalDataPos);
                _additionalDataPos += 2;
                string temps;
                if (_formula[_additionalDataPos] == 0)
                {
                    temps = BiffStringHelper.GetASCIIString(_formula, _additionalDataPos + 1, length);
                }
                else
                {
                    length <<= 1;
                    temps = Encoding.Unicode.GetString(_formula, _additionalDataPos + 1, length);
                }
                // Here length is already in bytes (doubled for wide text), plus the flag byte, so
                // the cursor lands on the next additional item.
                _additionalDataPos += length + 1;
                return temps;
            }
            catch
            {
                throw new CellsException(ExceptionType.Formula, "Invalid formula[string value in additional part]");
            }
        }
        /// <summary>
        /// The fixed-argument function index is the 2 bytes right after the token byte; the cursor
        /// is not moved.
        /// </summary>
        public int GetFuncIndexFix()//token func
        {
            return BitConverter.ToUInt16(_formula, _startPos + 1);
        }
        /// <summary>
        /// The index sits after the token byte and one argument-count byte; the mask drops the
        /// highest bit of the 2-byte value.
        /// </summary>
        public int GetFuncIndexVar()//token funcvar
        {
            return BitConverter.ToUInt16(_formula, _startPos + 2) & 0x7FFF;
        }
        public int TokenPosition { get { return _startPos; } set { _startPos = value; } }
        public int AdditionalDataPosition { get { return _additionalDataPos; } set { _additionalDataPos = value; } }
        /// <summary>
        /// These move only the token cursor by raw bytes, so the caller must know the exact size of
        /// what it skips.
        /// </summary>
        public void Jump()
        {
            _startPos++;
        }
        public void Jump(int bytes)
        {
            _startPos += bytes;
        }
        /// <summary>
        /// Moves the cursor for the additional area.
        /// </summary>
        public void JumpAdditional(int bytes)
        {
            _additionalDataPos += bytes;
        }
        public int EndPosition { get { return _endPos; } set { _endPos = value; } }
        public bool HasToken
        {
            get { return _startPos < _endPos; }
        }
        public byte[] FormulaData { get { return _formula; } }
        /// <summary>
        /// Reads the byte at the token cursor without bounds checks, so callers check HasToken
        /// first.
        /// </summary>
        public byte Current { get { return _formula[_startPos]; } }
        public void SkipElf()
        {
        }
        /// <summary>
        /// Always moves 14 token bytes. When the masked byte at offset 5 equals 0x20 it also skips
        /// one or more records in the additional area, each sized by a 2-byte count at a fixed
        /// offset times 2. For example, a count of 4 at offset 3 advances 5 + 8 = 13 bytes.
        /// </summary>
        public void SkipElfList()
        {
            if ((_formula[_startPos + 5] & 0x30) == 0x20)
            {
                // The first record's leading byte decides whether a second record follows, and
                // that record's leading byte (2) decides whether a third one follows.
                bool existNext = _formula[_additionalDataPos] != 0;
                _additionalDataPos += 5 + (BitConverter.ToUInt16(_formula, _additionalDataPos + 3) << 1);
                if (existNext)
                {
                    _additionalDataPos += 2;
                    existNext = _formula[_additionalDataPos] == 2;
                    _additionalDataPos += 6 + (BitConverter.ToUInt16(_formula, _additionalDataPos + 4) << 1);
                    if (existNext)
                    {
                        _additionalDataPos += 5 + (BitConverter.ToUInt16(_formula, _additionalDataPos + 3) << 1);
                    }
                }
            }
            _startPos += 14;
        }
        public void SkipElfCommon()
        {
            // 6 bytes
            _startPos += 6;
        }
        /// <summary>
        /// Size is 6 plus 2 bytes per count, with the count stored at offset 2; a count of 3 skips
        /// 12 bytes.
        /// </summary>
        public void SkipAttrChoose()
        {
            _startPos += (BitConverter.ToUInt16(_formula, _startPos + 2) << 1) + 6;
        }
        public void SkipAttrCommon()
        {
            _startPos += 4;
        }
        /// <summary>
        /// Dispatches tokens in order until a handler returns true or the stream ends. A true from
        /// a known token's handler returns false, and a true from ProcessUnknown returns true. A
        /// handler returning false must itself advance _startPos, otherwise the loop reads the same
        /// byte again.
        /// </summary>
        public bool Visit(IFormulaTokenHandler handler)
        {
            while (_startPos < _endPos)
            {
                switch (_formula[_startPos])
                {
                    case 1://PtgExp
                        if (handler.ProcessHeaderExp()) return false;
                        break;
                    case 2://PtgTbl
                        if (handler.ProcessHeaderTbl()) return false;
                        break;
                    case 3://add
                        if (handler.ProcessOprAdd()) return false;
                        break;
                    case 4://minus
                        if (handler.ProcessOprMinus()) return false;
                        break;
                    case 5://multiply
                        if (handler.ProcessOprMultiply()) return false;
                        break;
                    case 6://divide
                        if (handler.ProcessOprDiv()) return false;
                        break;
                    case 7://power
                        if (handler.ProcessOprPower()) return false;
                        break;
                    case 8://concat
                        if (handler.ProcessOprConcat()) return false;
                        break;
                    case 9://<
                        if (handler.ProcessOprLT()) return false;
                        break;
                    case 10://<=
                        if (handler.ProcessOprLE()) return false;
                        break;
                    case 11://=
                        if (handler.ProcessOprEQ()) return false;
                        break;
                    case 12://>=
                        if (handler.ProcessOprGE()) return false;
                        break;
                    case 13://>
                        if (handler.ProcessOprGT()) return false;
                        break;
                    case 14://<>
                        if (handler.ProcessOprNE()) return false;
                        break;
                    case 15://intersect
                        if (handler.ProcessOprIntersect()) return false;
                        break;
                    case 16://list
                        if (handler.ProcessOprList()) return false;
                        break;
                    case 17://range
                        if (handler.ProcessOprRange()) return false;
                        break;
                    case 18://unary plus
                        if (handler.ProcessOprUplus()) return false;
                        break;
                    case 19://unary minus
                        if (handler.ProcessOprUminus()) return false;
                        break;
                    case 20://percent
                        if (handler.ProcessOprPercent()) return false;
                        break;
                    case 21://paren
                        if (handler.ProcessOprParen()) return false;
                        break;
                    case 22://missing argument
                        if (handler.ProcessMiss()) return false;
                        break;
                    case 23://string
                        if (handler.ProcessString()) return false;
                        break;
                    case 24://elf
                        if (handler.ProcessElf()) return false;
                        break;
                    case 25://attr
                        if (handler.ProcessAttr()) return false;
                        break;
                    case 28://error
                        if (handler.ProcessErr()) return false;
                        break;
                    case 29://bool
                        if (handler.ProcessBool()) return false;
                        break;
                    case 30://int
                        if (handler.ProcessInt()) return false;
                        break;
                    case 31://double
                        if (handler.ProcessDouble()) return false;
                        break;
                    // The three codes of each group differ only in the bits that CurrentRefMode
                    // extracts, so they share a handler.
                    case 32:
                    case 64:
                    case 96://array
                        if (handler.ProcessArray()) return false;
                        break;
                    case 33:
                    case 65:
                    case 97://function
                        if (handler.ProcessFunctionFix()) return false;
                        break;
                    case 34:
                    case 66:
                    case 98://function with variable arguments
                        if (handler.ProcessFunctionVar()) return false;
                        break;
                    case 35:
                    case 67:
                    case 99://name
                        if (handler.ProcessName()) return false;
                        break;
                    case 36:
                    case 68:
                    case 100://ref
                        if (handler.ProcessRef()) return false;
                        break;
                    case 37:
                    case 69:
                    case 101://area
                        if (handler.ProcessArea()) return false;
                        break;
                    case 38:
                    case 70:
                    case 102://mem area
                        if (handler.ProcessMemArea()) return false;
                        break;
                    case 39:
                    case 71:
                    case 103://mem err
                        if (handler.ProcessMemErr()) return false;
                        break;
                    case 40:
                    case 72:
                    case 104://mem no
                        if (handler.ProcessMemNo()) return false;
                        break;
                    case 41:
                    case 73:
                    case 105://mem func
                        if (handler.ProcessMemFunc()) return false;
                        break;
                    case 42:
                    case 74:
                    case 106://refer to invalid cell
                        if (handler.ProcessRefErr()) return false;
                        break;
                    case 43:
                    case 75:
                    case 107://refer to invalid range
                        if (handler.ProcessAreaErr()) return false;
                        break;
                    case 44:
                    case 76:
                    case 108://relative ref
                        if (handler.ProcessRefN()) return false;
                        break;
                    case 45:
                    case 77:
                    case 109://relative area
                        if (handler.ProcessAreaN()) return false;
                        break;
                    case 46:
                    case 78:
                    case 110://relative mem area
                        if (handler.ProcessMemAreaN()) return false;
                        break;
                    case 47:
                    case 79:
                    case 111://relative mem no
                        if (handler.ProcessMemNoN()) return false;
                        break;
                    case 57:
                    case 89:
                    case 121://external name
                        if (handler.ProcessNameX()) return false;
                        break;
                    case 58:
                    case 90:
                    case 122://3d ref
                        if (handler.ProcessRef3D()) return false;
                        break;
                    case 59:
                    case 91:
                    case 123://3d area
                        if (handler.ProcessArea3D()) return false;
                        break;
                    case 60:
                    case 92:
                    case 124://3d invalid ref
                        if (handler.ProcessRefErr3D()) return false;
                        break;
                    case 61:
                    case 93:
                    case 125://3d invalid area
                        if (handler.ProcessAreaErr3D()) return false;
                        break;
                    // Any code not listed, including 26, 27 and the gaps between 47 and 57, goes
                    // to ProcessUnknown, which is the only path that makes Visit return true.
                    default:
                        if(handler.ProcessUnknown()) return true;
                        break;
                }
            }
            return false;
        }
        [Obsolete("Use Visit method with custom implementation of IFormulaTokenHandler.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Aspose.Cells.Internal.Porting.CXXApiIgnores]
        public bool ToNextToken()
        {
            return !Visit(this);
        }
        //token int
        public int ReadInt()
        {
            int iRet = BitConverter.ToUInt16(_formula, _startPos + 1);
            _startPos += 3;
            return iRet;
        }
        //token double
        public double ReadDouble()
        {
            double dRet = BitConverter.ToDouble(_formula, _startPos + 1);
            _startPos += 9;
            return dRet;
        }
        /// <summary>
        /// Keeps only the bits 0x60 of the current type byte, for example 36, 68 and 100 give 0x20,
        /// 0x40 and 0x60.
        /// </summary>
        public RefMode CurrentRefMode
        {
            get { return (RefMode)(_formula[_startPos] & 0x60); }
        }
        /// <summary>
        /// Reads at _startPos itself with no token-byte offset, so the caller must already be past
        /// the token byte.
        /// </summary>
        public int ReadExternRefIndex()
        {
            int result = BitConverter.ToUInt16(_formula, _startPos);
            _startPos += 2;
            return result;
        }
        /// <summary>
        /// Stored indexes are one-based; subtracting 1 gives the zero-based list position, and a
        /// stored 0 yields -1.
        /// </summary>
        public int ReadNameIndex()
        {
            var nameIndex = BitConverter.ToInt32(_formula, _startPos) - 1;
            _startPos += 4;
            return nameIndex;
        }
        /// <summary>
        /// Takes the one-based name index after the token byte, looks it up in the workbook's
        /// m_Names, and passes -1 as the supbook index.
        /// </summary>
        public FormulaCalcNodeName ReadName(Workbook wb)
        {
            FormulaCalcNodeName result = new FormulaCalcNodeName(CurrentRefMode, wb.Worksheets.m_Names[BitConverter.ToInt32(_formula, _startPos + 1) - 1], -1);
            _startPos += 5;
            return result;
        }

        /// <summary>
        /// The token holds a 2-byte supbook index at offset 1 and a one-based name index at offset
        /// 3, 7 bytes in all.
        /// </summary>
        public FormulaCalcNodeName ReadNameX(Workbook wb)
        {
            int supbookIndex = BitConverter.ToUInt16(_formula, _startPos + 1);


            WorksheetCollection sheets = wb.Worksheets;


            // FindSupbook maps the stored index to a position in SupbookList. The external name
            // list is used only for a position inside the list whose supbook is not internal;
            // otherwise the name comes from the workbook's own names.
            int srci = sheets.ExternSheets.FindSupbook(supbookIndex);
            SupbookData sd = null;
            if (srci < sheets.SupbookList.Count)
            {
                sd = (SupbookData)sheets.SupbookList[srci];
                if (sd.IsInternal) sd = null;
            }
            FormulaCalcNodeName result;
            if (sd == null)
            {
                Name name = sheets.m_Names[BitConverter.ToInt32(_formula, _startPos + 3) - 1];
                result = new FormulaCalcNodeName(CurrentRefMode, name, supbookIndex);
            }
            else
            {
                ExternName name = (ExternName)sd.ExternNameList[BitConverter.ToInt32(_formula, _startPos + 3) - 1];
                result = new FormulaCalcNodeName(CurrentRefMode, name, supbookIndex);
            }
            _startPos += 7;

            return result;
        }
        /// <summary>
        /// True for the single-cell groups of Visit: ref, relative ref, 3D ref and 3D invalid ref.
        /// The non-3D invalid ref codes 42, 74 and 106 are not included.
        /// </summary>
        public bool IsCellAddress
        {
            get
            {
                switch (_formula[_startPos])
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
                }
                return false;
            }
        }
        /// <summary>
        /// True for the area, relative area, 3D area and 3D invalid area groups; the non-3D invalid
        /// area codes 43, 75 and 107 are not included.
        /// </summary>
        public bool IsCellRange
        {
            get
            {
                switch (_formula[_startPos])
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
                }
                return false;
            }
        }
        /// <summary>
        /// True for both the local name group and the external name group.
        /// </summary>
        public bool IsName
        {
            get
            {
                switch (_formula[_startPos])
                {
                    case 35:
                    case 57:
                    case 67:
                    case 89:
                    case 99:
                    case 121:
                        return true;
                }
                return false;
            }
        }

        #region default implementation
        /// <summary>
        /// Each default steps over one token of fixed size and returns true, so Visit stops after
        /// that token.
        /// </summary>
        public bool ProcessOprAdd()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprMinus()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprMultiply()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprDiv()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprPower()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprConcat()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprLT()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprLE()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprEQ()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprGE()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprGT()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprNE()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprIntersect()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprList()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprRange()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprUplus()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprUminus()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprPercent()
        {
            _startPos++;
            return true;
        }

        public bool ProcessOprParen()
        {
            _startPos++;
            return true;
        }

        public bool ProcessMiss()
        {
            _startPos++;
            return true;
        }

        /// <summary>
        /// Moves past the type byte first; the subclass's SkipString then consumes the string that
        /// follows.
        /// </summary>
        public bool ProcessString()
        {
            _startPos++;
            SkipString(false);
            return true;
        }

        /// <summary>
        /// When the byte after the token is 25, the list form is used, which can also consume
        /// additional data; other forms are 6 bytes.
        /// </summary>
        public bool ProcessElf()
        {
            if (_formula[_startPos + 1] == 25)
            {
                SkipElfList();
            }
            else
            {
                _startPos += 6;
            }
            return true;
        }

        /// <summary>
        /// When the byte after the token is 4, the choose form is sized from its count; every other
        /// form is 4 bytes.
        /// </summary>
        public bool ProcessAttr()
        {
            if (_formula[_startPos + 1] == 4)
            {
                SkipAttrChoose();
            }
            else
            {
                _startPos += 4;
            }
            return true;
        }

        public bool ProcessErr()
        {
            _startPos += 2;
            return true;
        }

        public bool ProcessBool()
        {
            _startPos += 2;
            return true;
        }

        public bool ProcessInt()
        {
            _startPos += 3;
            return true;
        }

        public bool ProcessDouble()
        {
            _startPos += 9;
            return true;
        }

        public bool ProcessFunctionFix()
        {
            _startPos += 3;
            return true;
        }

        public bool ProcessFunctionVar()
        {
            _startPos += 4;
            return true;
        }

        /// <summary>
        /// In revision mode the name also owns data in the additional area, which must be skipped
        /// to keep _additionalDataPos aligned for later tokens.
        /// </summary>
        public bool ProcessName()
        {
            if (_revision)
            {
                SkipRevisionName();
            }
            else
            {
                _startPos += 5;
            }
            return true;
        }

        /// <summary>
        /// The token is 7 bytes. The additional area holds an Int32 count followed by 16 bytes per
        /// rectangle, so a count of 2 skips 4 + 32 = 36 bytes.
        /// </summary>
        public bool ProcessMemArea()
        {
            _startPos += 7;
            // special condition in revision describling range reference
            if (_additionalDataPos + 20 > _formula.Length)
            {//20=4+2*8
                return true;
            }
            int num = BitConverter.ToInt32(_formula, _additionalDataPos);
            _additionalDataPos += (num << 4) + 4;
            return true;
        }

        public bool ProcessMemErr()
        {
            _startPos += 7;
            return true;
        }

        public bool ProcessMemNo()
        {
            _startPos += 7;
            return true;
        }

        public bool ProcessMemFunc()
        {
            _startPos += 3;
            return true;
        }

        public bool ProcessMemAreaN()
        {
            _startPos += 3;
            return true;
        }

        public bool ProcessMemNoN()
        {
            _startPos += 3;
            return true;
        }

        /// <summary>
        /// In revision mode SkipRevisionNameX also consumes the external name's additional data,
        /// including its 7 token bytes.
        /// </summary>
        public bool ProcessNameX()
        {
            if (_revision)
            {
                SkipRevisionNameX();
            }
            else
            {
                _startPos += 7;
            }
            return true;
        }

        /// <summary>
        /// Returning true makes Visit report an unknown code instead of looping on a byte no
        /// handler consumed.
        /// </summary>
        public bool ProcessUnknown()
        {
            return true;
        }
        #endregion
    }
}
