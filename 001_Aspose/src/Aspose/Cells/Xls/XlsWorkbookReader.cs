/*
 * Reads a BIFF workbook stream record by record into a Workbook. The constructor turns the load
 * options into a filter bitmask that later readers test to decide whether to parse a record or
 * skip it. ReadWorkbookStream reads the global records first and the cell values second, while the
 * virtual helpers decode single record bodies. The fields id, length and recordData hold the
 * current record's header and body, and TOffset is a shared cursor for the string readers. Readers
 * that can span CONTINUE records (id 0x3c) peek at the next id and seek back two bytes when it is
 * not theirs. Fonts and XF bodies are buffered and only turned into styles by ParseStyle, which
 * runs before the first sheet entry is read.
 */
namespace Aspose.Cells.Xls
{
    using System;
    using System.Collections;
    using Aspose.Cells.Collections;
    using Aspose.Cells;

    using Aspose.Cells.Xls.Rgce;
    using System.IO;
    using System.Drawing;
    using Aspose.Cells.Encryption;

	using Aspose.Cells.Rendering;
	using Aspose.Cells.Utils;
	using Aspose.Cells.Record;
	using System.Security.Cryptography;
	using Aspose.Cells.Consts;
	using Aspose.Cells.CellsSs;
	using Aspose.Ss;
	using Aspose.Cells.Replace;
	using Aspose.Cells.Drawing;
	using Aspose.Cells.Drawing.Charts;

	using Aspose.Cells.Worksheets.Constants;
    using Aspose.Cells.Ole.Asposeole;
	using Aspose.Cells.Pivot;
	using Aspose.Cells.Cf;
    using Aspose.Cells.Asposepgp;
	/// <summary>
	/// excel workbook reader
	/// </summary>
	partial class XlsWorkbookReader : CellsDataImportBinary
    {
        internal bool isPivotCorrupted = false;
        /// <summary>
        /// Fixed at construction from the caller's biffVer argument and never changed by this
        /// reader.
        /// </summary>
        internal readonly int BiffVersion;

        /// <summary>
        /// Id of the record being processed. Methods that join continuation records overwrite it
        /// while peeking at the next record and seek back if it is not one they handle.
        /// </summary>
        protected ushort id;
        /// <summary>
        /// Body size of the current record. String and reference readers use it as the end bound
        /// instead of recordData.Length.
        /// </summary>
        protected ushort length;
        /// <summary>
        /// Body of the current record, refilled by ReadRecordData. ReadKeptData and
        /// ReadPrintSetting keep the array they find here.
        /// </summary>
        protected byte[] recordData;

        /// <summary>
        /// Two-byte scratch buffer passed to every ReadUShort call when reading a record id or
        /// length.
        /// </summary>
        internal readonly byte[] tempData = new byte[2];
        readonly Aspose.Cells.CellsSs.RowProperties[] blockRowsProps = new Aspose.Cells.CellsSs.RowProperties[32];
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal readonly WorksheetCollection sheets;
        internal readonly LoadFilter loadFilter;
        /// <summary>
        /// Bitmask tested with &amp; throughout (Style, BookSettings, SheetData, SheetSettings,
        /// Drawing) to choose between parsing and skipping a record.
        /// </summary>
        internal LoadDataFilterOptions loadFilterOptions;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        readonly LoadOptions opts;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        readonly Workbook workbook;
        /// <summary>
        /// True when no options are given or the Style flag is set. When false, ReadWorkbookStream
        /// creates default styles before reading anything.
        /// </summary>
        internal readonly bool readStyle;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal Worksheet sheet;
        bool checkStartSheet;
        /// <summary>
        /// Highest valid XF index, set to CeilingXF - 1 once the global records have been read.
        /// </summary>
        internal int maxXf;

        IColumnWidthAccessor ColumnWidthAccessor;
        IRowHeightAccessor RowHeightAccessor;

        System.Collections.Hashtable Cf12Table;
        int[] RRTabId = null;
        int MaxTabId = 1;
        internal int CellFormulaNotUsed = 4;
        /// <summary>
        /// Font names passed to each XF extension when ParseStyle converts it to a style, and
        /// exposed read-only through FnMajor and FnMinor.
        /// </summary>
        string fnMajor, fnMinor;
        /// <summary>
        /// With null options, everything is loaded, including styles. Otherwise the LoadFilter from
        /// the options decides, and styles are read only if its mask has the Style bit.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal XlsWorkbookReader(Workbook excelApp, LoadOptions opts, int biffVer)
            : base(excelApp.Worksheets, opts)
        {
            workbook = excelApp;
            sheets = workbook.Worksheets;
            this.opts = opts;
            this.BiffVersion = biffVer;
            if (opts == null)
            {
                loadFilter = new LoadFilter(LoadDataFilterOptions.All);
                this.loadFilterOptions = LoadDataFilterOptions.All;
                readStyle = true;
            }
            else
            {
                this.loadFilter = opts.LoadFilter;
                this.loadFilterOptions = this.loadFilter.LoadDataFilterOptions;
                readStyle = (this.loadFilterOptions & LoadDataFilterOptions.Style) != 0;
            }
        }
        internal string FnMajor
        {
            get { return fnMajor; }
        }
        internal string FnMinor
        {
            get { return fnMinor; }
        }
        /// <summary>
        /// One-element array used as a by-reference cursor. ReadStyleName, ReadDconName,
        /// ReadHFString, ReadStringWithoutSize and the input-cell readers set or read element 0 so
        /// a caller can continue after the last string.
        /// </summary>
        internal int[] TOffset = new int[1];
        internal bool isAligmentSet = false;
        /// <summary>
        /// Validates the first record of the stream. Its id must be 0x809, otherwise the compound
        /// file is marked corrupted and an IO exception is thrown. Its body is then checked for the
        /// supported version.
        /// </summary>
        internal virtual void GetFileFormatType(DataInStream stream)
        {
            id = stream.ReadUShort(tempData);
            if (id != 0x809)
            {
                CompoundFile.IsCorrupted = true;
                throw new CellsException(ExceptionType.IO, "The file is corrupted.");
            }
            length = stream.ReadUShort(tempData);
            recordData = new byte[length];
            stream.ReadData(recordData);
            // recordData[1] is the high byte of the little-endian version word, so 0x0600 gives 6
            // and 0x0500 gives 5. A body starting 00 06 passes, one starting 80 06 is rejected,
            // and any other high byte is rejected as a bad format.
            if (recordData[1] == 0x6)// excel 97 or later.
            {
                if (recordData[0] == 0x80)
                {
                    throw new CellsException(ExceptionType.UnsupportedFeature, "This Excel files contains Microsoft Graph Charts.");
                }
            }
            else if (recordData[1] == 0x5)
            {
                throw new CellsException(ExceptionType.UnsupportedFeature, "This Excel files contains (Excel95 or earlier file format) records.");
            }
            else
            {
                throw new CellsException(ExceptionType.UnsupportedFeature, "Bad Workbook file format.");
            }
        }
        /// <summary>
        /// Reads a string whose size header is in the data at offset0[0]. The sized overload below
        /// takes the character count from the caller and bounds the read by the current record
        /// length.
        /// </summary>
        internal virtual string Read16BitString(byte[] recordData, int[] offset0)
        {
            return BiffStringHelper.ReadBiffString(recordData, offset0);
        }
        internal virtual string Read16BitString(byte[] recordData, int[] offset0, int size)
        {
            return BiffStringHelper.ReadBiffStringWithoutSize(recordData, offset0, size, length);
        }
        /// <summary>
        /// Reads a string whose characters may continue into following records. The header is a
        /// 2-byte character count and an option byte: bit 0 clear means one byte per character, bit
        /// 2 adds 4 skipped bytes and bit 3 adds 2. For example, with size 10, an uncompressed
        /// first body of length 13 yields (13-3)/2 = 5 chars, and a compressed continuation of
        /// length 6 yields the other 5.
        /// </summary>
        internal virtual string ReadStringRecord(DataInStream stream)
        {
            ReadRecordData(stream, 3);
            int size7 = BitConverter.ToUInt16(recordData, 0);
            bool compressMode7 = (recordData[2] & 0x1) == 0;
            bool highByte7 = (recordData[2] & 0x04) != 0;
            bool richText7 = (recordData[2] & 0x08) != 0;
            int offset7 = 3;
            
            // Only steps past the rich-text and extension size fields that sit between the header
            // and the characters; the run and extension data themselves are not decoded.
            offset7 += (richText7 ? 2 : 0) + (highByte7 ? 4 : 0);
            int cc7 = ((int)length - offset7) / (compressMode7 ? 1 : 2);
            string str = BiffStringHelper.GetBiff8StringWithoutHeader(recordData, offset7, compressMode7, cc7);
            size7 -= cc7;
            // Each continuation record carries its own option byte at 0, so the character width
            // can change between pieces. Any other id ends the string and is pushed back for the
            // caller.
            while (size7 > 0)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 0x3c:
                    case 0x207:
                        ReadRecordData(stream, 1);
                        compressMode7 = (recordData[0] & 0x1) == 0;
                        offset7 = 1;
                        cc7 = ((int)length - offset7) / (compressMode7 ? 1 : 2);
                        str += BiffStringHelper.GetBiff8StringWithoutHeader(recordData, offset7, compressMode7, cc7);
                        size7 -= cc7;
                        break;
                    default:
                        stream.SeekFromCurrent(-2);
                        return str;

                }

            }
            return str;
        }
        /// <summary>
        /// Skips the current body plus every directly following 0x3c or 0x207 record, whatever the
        /// character count, and leaves the stream positioned at the next record's id.
        /// </summary>
        internal virtual void SkipStringRecord(DataInStream stream)
        {
            SkipRecord(stream);
            while (true)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 0x3c:
                    case 0x207:
                        SkipRecord(stream);
                        break;
                    default:
                        stream.SeekFromCurrent(-2);
                        return;
                }

            }
        }
        /// <summary>
        /// Reads a one-byte character count at offset0[0], then an option byte: 0 means 8-bit
        /// characters, and 1 means 16-bit. Any other value is taken as no option byte, with 8-bit
        /// text starting right after the count. For example, offset 0, count 4, option 1 puts the
        /// text at 2 and moves the cursor to 2+4+4 = 10.
        /// </summary>
        internal virtual string Read8BitString(byte[] fontData, int[] offset0)
        {
            int offset = offset0[0];
            bool compressMode = true;
            int cch = fontData[offset];
            // When the count runs past the array, "" is returned and the cursor is left unchanged.
            if (cch + offset > fontData.Length)
            {
                return "";
            }
            switch (fontData[offset + 1])
            {
                case 0:
                    offset += 2;
                    compressMode = true;
                    break;
                case 1:
                    compressMode = false;
                    offset += 2;
                    break;
                default:
                    offset++;
                    break;
            }
            offset0[0] = offset + cch + (compressMode ? 0 : cch);
            return BiffStringHelper.GetBiff8StringWithoutHeader(fontData, offset, compressMode, cch);
        }
        /// <summary>
        /// Reads size characters from the current record body starting at TOffset[0].
        /// </summary>
        internal virtual string ReadStringWithoutSize(int size)
        {
            return BiffStringHelper.ReadBiffStringWithoutSize(recordData, TOffset, size, length);
        }
        /// <summary>
        /// Returns the same array unchanged. Overrides may rewrite formula bytes before they are
        /// parsed.
        /// </summary>
        internal virtual byte[] ConvertFormula(byte[] formulaData)
        {
            return formulaData;
        }
        /// <summary>
        /// The style name begins two bytes into the body, so the cursor is reset to 2 before the
        /// sized-header read.
        /// </summary>
        internal virtual string ReadStyleName(byte[] data) {
            TOffset[0] = 2;
            return Read16BitString(data, TOffset);
        }
        internal virtual int GetSizeOfBuiltinName() {
            return 2;
        }
        /// <summary>
        /// Any nonzero byte in the two-byte flag turns headings on; only 00 00 turns them off.
        /// ReadPrintGridlines below applies the same rule to gridlines.
        /// </summary>
        internal virtual void ReadPrintHeaders(DataInStream stream)
        {
            ReadRecordData(stream, 2);
            if (recordData[0] == 0 && recordData[1] == 0)
                cells.PageSetup.PrintHeadings = false;
            else
                cells.PageSetup.PrintHeadings = true;
        }
        internal virtual void ReadPrintGridlines(DataInStream stream)
        {
            ReadRecordData(stream, 2);
            if (recordData[0] == 0 && recordData[1] == 0)
                cells.PageSetup.PrintGridlines = false;
            else
                cells.PageSetup.PrintGridlines = true;
        }
        /// <summary>
        /// Parsing of the number-format body is delegated to FormatRecord.SetData.
        /// </summary>
        internal virtual Aspose.Cells.Record.FormatRecord ReadFormatRecord(DataInStream stream)
        {
            ReadRecordData(stream, 2);
            Aspose.Cells.Record.FormatRecord rec = new Aspose.Cells.Record.FormatRecord();
            rec.SetData(recordData);
            return rec;
        }
        /// <summary>
        /// Reads the encryption header, marks the workbook encrypted and prepares decryption. A
        /// leading zero word routes to DecryptBiff7, byte 4 equal to 1 selects the Compatible
        /// scheme, and anything else is parsed as a provider header. The method returns false only
        /// when that provider header's sizes are out of range. A password that fails verification
        /// throws IncorrectPassword.
        /// </summary>
        internal virtual bool ReadFilePass(DataInStream stream)
        {
            ReadRecordData(stream, 5);
            IsEncrypted = true;
            if (recordData[0] == 0 && recordData[1] == 0)
            {
                DecryptBiff7(stream, 2);
                return true;
            }
            if (recordData[4] == 1)
            {
                //set encryption type
                workbook.Settings.EncryptionType = EncryptionType.Compatible;

                // The Compatible header holds three 16-byte blocks at body offsets 6, 22 and 38.
                // These are handed to Encrypter.InitAndCheck as salt, key data and verifier.
                byte[] salt = new byte[16], keyData = new byte[16], verifier = new byte[16];
                System.Array.Copy(recordData, 6, salt, 0, 16);
                System.Array.Copy(recordData, 22, keyData, 0, 16);
                System.Array.Copy(recordData, 38, verifier, 0, 16);
                Encrypter encrypter = new Encrypter();
                string password = workbook.Settings.Password;
                // An empty password is replaced by the built-in default password. If a supplied
                // password fails, the default is tried as well, so a file keyed with the default
                // opens without a password. The exception message depends on whether the user set
                // a password.
                if (string.IsNullOrEmpty(password))
                {
                    password = "VelvetSweatshop";
                }
                if (!encrypter.InitAndCheck(password, salt, keyData, verifier))
                {
                    bool askPassword = true;
                    if (password != "VelvetSweatshop")
                    {
                        encrypter = new Encrypter();
                        if (encrypter.InitAndCheck("VelvetSweatshop", salt, keyData, verifier))
                        {
                            askPassword = false;
                        }
                    }
                    if (askPassword)
                    {
                        throw new CellsException(ExceptionType.IncorrectPassword, string.IsNullOrEmpty(workbook.Settings.Password) ? "Please provide password for the Workbook file." : "Invalid password.");

                    }
                }
                // Decryption is attached to the underlying data stream only after a password has
                // been verified.
                EncryptedStream(stream.dataStream, CompoundFile, encrypter);
            }
            else
            {
                // The 4-byte header size at offset 10 must be at least 34 and must fit the buffer:
                // 18 + size must not exceed recordData.Length. Its upper bound is also checked
                // against length + 0xFFFF.
                int extLen = BitConverter.ToInt32(recordData, 10);
                if (extLen > length + 0xFFFF)
                {
                    return false;
                }
                if (extLen < 34 || 18L + extLen > recordData.Length)
                {
                    return false;
                }
                int pos = 10;
                // Header fields are read relative to pos = 10 (offsets 22, 26, 30 and 34). The
                // provider name is UTF-16 from offset 46 for size - 34 bytes, so a size of 34
                // gives an empty name.
                uint Revision = BitConverter.ToUInt32(recordData, pos + 12);
                uint Version = BitConverter.ToUInt32(recordData, pos + 16);
                uint AlgID = BitConverter.ToUInt32(recordData, pos + 20);
                uint AlgIDHash = BitConverter.ToUInt32(recordData, pos + 24);
                string CSPName = System.Text.Encoding.Unicode.GetString(recordData, pos + 36, extLen - 34);
                workbook.Settings.EncryptionType = EncryptionType.StrongCryptographicProvider;
                // KeyLength receives the value read into AlgID unchanged; the same two settings
                // are written again after a successful verification.
                workbook.Settings.KeyLength = (int)AlgID;
                // The verifier block follows the header. Its first int is the salt size, and the
                // check covers the salt, the verifier and two 4-byte sizes; for example, a header
                // size of 34 gives pos 48, and a salt size of 16 then needs 48 + 8 + 32 = 88
                // bytes.
                pos = 14 + extLen;
                extLen = BitConverter.ToInt32(recordData, pos);
                if (extLen < 0 || pos + 8L + 2L * extLen > recordData.Length)
                {
                    return false;
                }
                pos += 4;
                byte[] Salt = new byte[extLen];
                byte[] Verifier = new byte[extLen];
                Array.Copy(recordData, pos, Salt, 0, extLen);
                pos += extLen;
                Array.Copy(recordData, pos, Verifier, 0, extLen);
                pos += extLen;
                extLen = BitConverter.ToInt32(recordData, pos);
                if (extLen < 0)
                {
                    return false;
                }
                pos += 4;
                // The verifier hash is kept only if it lies entirely within both the record length
                // and the buffer. Otherwise it is left empty and the key check below is skipped.
                bool bVerifierHashValid = ((long)pos + extLen <= this.length && (long)pos + extLen <= recordData.Length);
                byte[] VerifierHash = new byte[bVerifierHashValid ? extLen : 0];
                if (bVerifierHashValid)
                {
                    Array.Copy(recordData, pos, VerifierHash, 0, extLen);
                }
                pos += extLen;
                // Any exception in this block becomes IncorrectPassword, including failures
                // building the encrypter and the IncorrectPassword exceptions thrown inside. The
                // message again depends on whether a password was set.
                try
                {
                    bool nullpwd = string.IsNullOrEmpty(workbook.Settings.Password);
                    string password = nullpwd ? "VelvetSweatshop" : workbook.Settings.Password;
                    Aspose.Cells.Encryption.BIFF8XEncrypter REC = new Aspose.Cells.Encryption.BIFF8XEncrypter(password, Salt, CSPName, AlgIDHash, 0, Version, Revision, AlgID);
                    //if not contain Verifier
                    if (nullpwd && !bVerifierHashValid)
                    {
                        throw new CellsException(ExceptionType.IncorrectPassword, "Please provide password for the Workbook file.");
                    }
                    if (bVerifierHashValid && !REC.VerifyKey(Verifier, VerifierHash))
                    {
                        bool askPwd = true;
                        // As in the Compatible branch, a failed user password is retried with the
                        // default before giving up.
                        if (password != "VelvetSweatshop")
                        {
                            REC = new Aspose.Cells.Encryption.BIFF8XEncrypter("VelvetSweatshop", Salt, CSPName, AlgIDHash, 0, Version, Revision, AlgID);
                            if (REC.VerifyKey(Verifier, VerifierHash))
                            {
                                askPwd = false;
                            }
                        }
                        if (askPwd)
                        {
                            throw new CellsException(ExceptionType.IncorrectPassword, "Invalid password.");
                        }
                    }
                    EncryptedStream(stream.dataStream, CompoundFile, REC);
                    workbook.Settings.EncryptionType = EncryptionType.StrongCryptographicProvider;
                    workbook.Settings.KeyLength = (int)AlgID;
                }
                catch
                {
                    throw new CellsException(ExceptionType.IncorrectPassword, string.IsNullOrEmpty(workbook.Settings.Password) ? "Please provide password for the Workbook file." : "Invalid password.");
                }

            }
            return true;
        }
        /// <summary>
        /// When BookSettings is loaded, the whole record for the current id is stored raw in
        /// DesignData.GlobalHead, which is created on first use. Otherwise the record is skipped.
        /// </summary>
        internal virtual void ReadKeptData(DataInStream stream)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.BookSettings) != 0)
            {
                ReadWholeRecord(stream, id);
                if (sheets.DesignData.GlobalHead == null)
                {
                    sheets.DesignData.GlobalHead = new System.Collections.ArrayList();
                }
                sheets.DesignData.GlobalHead.Add(recordData);
            }
            else
            {
                SkipRecord(stream);
            }
        }
        internal virtual void KeepExtRefOfName()
        {
        }
        /// <summary>
        /// Exactly one of hPageBreaks and vPageBreaks is expected to be non-null, and it receives
        /// every entry. Entries are 6 bytes after a 2-byte count. The count is capped at 1024, and
        /// reading stops at the first entry that would pass length; for example, count 2 with
        /// length 14 reads entries at 2 and 8.
        /// </summary>
        internal virtual void ReadPageBreaks(DataInStream stream, Aspose.Cells.HorizontalPageBreakCollection hPageBreaks, VerticalPageBreakCollection vPageBreaks)
        {
            ReadRecordData(stream, 0);
            if (this.length == 0)
            {
                return;
            }
            
            ushort count = System.BitConverter.ToUInt16(recordData, 0 );
            int count3 = Math.Min((int)count, 1024);
            for (int i = 0; i < count3; i++)
            {
                int offset = 6 * i + 2;
                if (offset + 6 > this.length)
                    return;
                int row = BitConverter.ToUInt16(recordData, offset);

                int startCol = BitConverter.ToUInt16(recordData, offset + 2);
                int endCol = BitConverter.ToUInt16(recordData, offset + 4);
                // Reversed start and end words are swapped so the range passed to Add is always
                // ascending.
                if (endCol < startCol)
                {
                    int ss = startCol;
                    startCol = endCol;
                    endCol = ss;
                }
                
                if (hPageBreaks != null)
                {
                    hPageBreaks.Add(row, startCol, endCol); 
                }
                else
                {
                    // For vertical breaks, the first word of each entry is passed as the last
                    // argument to Add.
                    vPageBreaks.Add(startCol, endCol, row);
                }
            }
        }
        /// <summary>
        /// Stores the two-byte code page in the settings and then calls the InitCodePage hook with
        /// isFont false.
        /// </summary>
        void ReadCodePage(DataInStream stream)
        {
            this.ReadRecordData(stream, 2);
            int cp = System.BitConverter.ToUInt16(this.recordData, 0);
            if (cp >= 0 && cp <= 65535)
            {
                sheets.Workbook.Settings.m_CodePage = cp;
                InitCodePage(sheets.Workbook.Settings.m_CodePage, false);
            }
        }
        internal virtual void InitCodePage(int v, bool isFont)
        {
        }
        /// <summary>
        /// Reads a name string followed by a sheet name, drops one leading '=' from the name, and
        /// stores ToReferTo's combination of the two as the cache source.
        /// </summary>
        internal virtual void ReadDconName(DataInStream stream, Aspose.Cells.Pivot.SheetPivotCacheDataSource dataSource)
        {
            this.ReadRecordData(stream, 0);
            TOffset[0] = 0;
            string name = this.Read16BitString(recordData, TOffset);
            if (name.StartsWith("="))
            {
                name = name.Substring(1);
            }

            string sheetName = ReadRefWorksheet(recordData, TOffset[0]);
            string area = ToReferTo(sheetName, name);
            dataSource.KeptSource = area;
        }
        /// <summary>
        /// Reads the 2-byte character count at offset in the current record body. A zero count
        /// returns null. A first character of 0x02 is dropped before UnEncodeURL decodes the name.
        /// </summary>
        internal virtual string ReadRefWorksheet(byte[] record, int offset)
        {
            int cch = System.BitConverter.ToUInt16(recordData, offset);
            string sheetName = null;
            if (cch == 0)
            {
                return null;
            }
            sheetName = BiffStringHelper.GetBiff8String(recordData, offset);
            if (sheetName[0] == 0x02)
            {
                sheetName = sheetName.Substring(1);
            }
            sheetName = SupbookData.UnEncodeURL(sheetName);
            return sheetName;
        }
        internal virtual void ReadExternSheetRecordInSheet(DataInStream stream)
        {
        }
        /// <summary>
        /// Skipped when there is no handler and sheet data is not loaded. Otherwise the list of
        /// extern sheets is cleared and refilled with 6-byte triples, each holding an external
        /// index, a first sheet and a last sheet.
        /// </summary>
        internal virtual void ReadExternSheetRecord(DataInStream stream)
        {
            if (!hasHandler && (loadFilterOptions & LoadDataFilterOptions.SheetData) == 0)
            {
                this.SkipRecord(stream);
                return;
            }
            this.InitInternalSupbook();
            ReadRecordData(stream, 2);
            ushort count = System.BitConverter.ToUInt16(this.recordData, 0);

            sheets.ExternSheets.Clear();
            // If the declared count does not fit, only the whole triples in this body are read,
            // and the rest are taken from following 0x3c records packed from byte 0; for example,
            // count 100 in a 62-byte body reads 10 entries here.
            if (count * 6 + 2 > this.recordData.Length)
            {

                int count3 = (this.recordData.Length - 2) / 6;
                for (int i = 0; i < count3; i++)
                {
                    ushort externalSheet = System.BitConverter.ToUInt16(this.recordData, 6 * i + 2);
                    ushort firstSheet = System.BitConverter.ToUInt16(this.recordData, 6 * i + 4);
                    ushort lastSheet = System.BitConverter.ToUInt16(this.recordData, 6 * i + 6);
                    sheets.ExternSheets.AddREF(externalSheet, firstSheet, lastSheet);
                }
                while (true)
                {
                    id = stream.ReadUShort(tempData);

                    if (id != 0x3c)
                    {
                        stream.SeekFromCurrent(-2);
                        break;
                    }
                    ReadRecordData(stream, 0);
                    count3 = recordData.Length / 6;
                    for (int i = 0; i < count3; i++)
                    {
                        ushort externalSheet = (ushort)System.BitConverter.ToUInt16(this.recordData, 6 * i);
                        ushort firstSheet = (ushort)System.BitConverter.ToUInt16(this.recordData, 6 * i + 2);
                        ushort lastSheet = (ushort)BitConverter.ToUInt16(this.recordData, 6 * i + 4);
                        sheets.ExternSheets.AddREF(externalSheet, firstSheet, lastSheet);
                    }
                }

            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    ushort externalSheet = System.BitConverter.ToUInt16(this.recordData, 6 * i + 2);
                    ushort firstSheet = System.BitConverter.ToUInt16(this.recordData, 6 * i + 4);
                    ushort lastSheet = System.BitConverter.ToUInt16(this.recordData, 6 * i + 6);
                    sheets.ExternSheets.AddREF(externalSheet, firstSheet, lastSheet);
                }
            }
        }
        /// <summary>
        /// Decodes an XF body into style. It returns the font index produced by ReadXfBiff5Part,
        /// which ParseStyle ignores.
        /// </summary>
        internal virtual int GetStyle(Style style, byte[] xfData)
        {
            int fontIndex = this.ReadXfBiff5Part(style, xfData);
            // Rotation 0-90 and 255 are kept as they are, while 91-180 map to 90 - value; for
            // example, 135 becomes -45.
            style._rotationAngle = xfData[7] <= 90 || xfData[7] == 255 ? xfData[7] : 90 - xfData[7];
            style.m_IndentLevel = (byte)(xfData[8] & 0xF);
            style.ShrinkToFit = (xfData[8] & 0x10) != 0;
            // Byte 8 packs the indent (bits 0-3), shrink-to-fit (bit 4) and two alignment bits
            // (6-7); those alignment bits are OR-ed into bits already set by ReadXfBiff5Part.
            style.m_aligment |= (byte)(xfData[8] & 0xC0);
            this.GetBorderstyle(style, xfData[10] & 0x0F, BorderType.LeftBorder);
            this.GetBorderstyle(style, (xfData[10] & 0xF0) >> 4, BorderType.RightBorder);
            this.GetBorderstyle(style, xfData[11] & 0x0F, BorderType.TopBorder);
            this.GetBorderstyle(style, (xfData[11] & 0xF0) >> 4, BorderType.BottomBorder);
            // Border colours are 7-bit palette indexes spread across bytes 12-16. Any index of 64
            // or more is stored as an automatic index, and smaller ones as indexed colours.
            int color = (int)((UInt16)(xfData[12] & 0x7F));
            if (color < 0 || color >= 64) style.Borders[BorderType.LeftBorder].InternalColor.SetInnerColor(ColorType.AutomaticIndex, color);
            else style.Borders[BorderType.LeftBorder].InternalColor.SetInnerColor(ColorType.IndexedColor, color);
            // The right colour takes bit 7 of byte 12 plus bits 0-5 of byte 13 shifted left by 1;
            // for example, bytes 0x88 and 0x04 give a left colour of 8 and a right colour of 1 + 8
            // = 9.
            color = ((xfData[12] & 0x80) >> 7) + ((xfData[13] & 0x3F) << 1);
            if (color < 0 || color >= 64) style.Borders[BorderType.RightBorder].InternalColor.SetInnerColor(ColorType.AutomaticIndex, color);
            else style.Borders[BorderType.RightBorder].InternalColor.SetInnerColor(ColorType.IndexedColor, color);
            // Bits 6-7 of byte 13 select the diagonals: 1 is down, 2 is up, 3 is both and 0 is
            // none.
            int diagMode = (xfData[13] & 0xC0) >> 6;
            color = (int)((UInt16)(xfData[14] & 0x7F));
            if (color < 0 || color >= 64) style.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.AutomaticIndex, color);
            else style.Borders[BorderType.TopBorder].InternalColor.SetInnerColor(ColorType.IndexedColor, color);
            color = ((xfData[14] & 0x80) >> 7) + ((xfData[15] & 0x3F) << 1);
            if (color < 0 || color >= 64) style.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.AutomaticIndex, color);
            else style.Borders[BorderType.BottomBorder].InternalColor.SetInnerColor(ColorType.IndexedColor, color);
            // The diagonal colour is bits 6-7 of byte 15 plus bits 0-4 of byte 16 shifted left by
            // 2. The diagonal style is bits 5-7 of byte 16 plus bit 0 of byte 17 shifted left by
            // 3.
            color = ((xfData[15] & 0xC0) >> 6) + ((xfData[16] & 31) << 2);
            InternalColor diagLineColor = new InternalColor(false);
            if (color < 0 || color >= 64) diagLineColor.SetInnerColor(ColorType.AutomaticIndex, color);
            else diagLineColor.SetInnerColor(ColorType.IndexedColor, color);
            int diagLineStyle = ((xfData[16] & 0xE0) >> 5) + ((xfData[17] & 0x01) << 3);
            switch (diagMode)
            {
                case 1:
                    // With mode 3, both diagonals share the same InternalColor instance.
                    style.Borders[BorderType.DiagonalDown].InternalColor = diagLineColor;
                    this.GetBorderstyle(style, diagLineStyle, BorderType.DiagonalDown);
                    break;
                case 2:
                    style.Borders[BorderType.DiagonalUp].InternalColor = diagLineColor;
                    this.GetBorderstyle(style, diagLineStyle, BorderType.DiagonalUp);
                    break;
                case 3:
                    style.Borders[BorderType.DiagonalDown].InternalColor = diagLineColor;
                    this.GetBorderstyle(style, diagLineStyle, BorderType.DiagonalDown);
                    style.Borders[BorderType.DiagonalUp].InternalColor = diagLineColor;
                    this.GetBorderstyle(style, diagLineStyle, BorderType.DiagonalUp);
                    break;
            }
            // The pattern is bits 2-7 of byte 17, and the 16-bit word at 18 is handed on for the
            // background colours.
            style.pattern = (BackgroundType)((xfData[17] & (127 << 2)) >> 2);
            this.ReadBackGroundColor(style, System.BitConverter.ToInt16(xfData, 18));
            if ((xfData[19] & 0x40) != 0)
            {
                style.IsSxButton = true;
            }
            this.ReadStyleUsedFlag(style, xfData, 9);
            return fontIndex;
        }
        bool _parsedStyle = false;
        /// <summary>
        /// Turns the buffered font, XF and style records into pool entries. Fonts are created in
        /// file order, or defaults are used when none were read. Each XF is appended in order so
        /// that pool position matches XF index. Named styles are created last. xfList is then
        /// nulled, so later calls do nothing.
        /// </summary>
        private void ParseStyle()
        {
            this.initFontNameScheme();
            if (this.xfList != null)
            {
                this._parsedStyle = true;
                XfCollection pool = (XfCollection)sheets.StylePool;
                if (this.fontList != null)
                {
                    for (int i = 0; i < fontList.Count; i++)
                    {
                        byte[] fontData = (byte[])fontList[i];
                        CreateFont(fontData);

                    }
                }
                else
                {
                    pool.CreateDefaultFonts();
                }
                fontList = null;
                for (int i = 0; i < xfList.Count; i++)
                {
                    byte[] xfData = (byte[])xfList[i];
                    Style style = new Style(this.sheets);
                    int fontIndex = GetStyle(style, xfData);

                    pool.AppendReadStyle(style);
                    // Extensions are keyed by XF index; a missing key yields null from the
                    // Hashtable and that XF keeps its base decoding.
                    if (xfExtendsions != null)
                    {
                        if (xfExtendsions[i] != null)
                        {
                            if (((XFExternsionPropertyCollection)xfExtendsions[i]).ToStyle(style, fnMajor, fnMinor))
                            {
                                // When the XF at index 15 accepts its extension, that style's font
                                // replaces workbook font 0.
                                if (i == 15)
                                {
                                    sheets.Fonts[0] = style.Font;
                                }
                            }
                        }
                    }
                }
                if (this.styleRecordsList != null)
                {
                    for (int i = 0; i < this.styleRecordsList.Count; i++)
                    {
                        byte[] styleRecord = (byte[])this.styleRecordsList[i];
                        CreateNamedStyles(styleRecord);
                    }
                }
                sheets.InitFontConst();
                xfList = null;
            }
            else if (!this._parsedStyle)
            {
                fontList = null;
                xfList = null;
                sheets.FormatObjList.Clear();
                sheets.InitDefault(48);
            }
        }
        internal Hashtable NumberFormatHashtable;

        /// <summary>
        /// Raw XF bodies in file order, kept until ParseStyle converts them and sets this to null.
        /// </summary>
        System.Collections.ArrayList xfList;
        internal BiffInStream biffInStream;
        System.Collections.ArrayList styleRecordsList;
        System.Collections.ArrayList fontList;
        int CountOfAdditionalCombox = 0;
        /// <summary>
        /// Runs ParseStyle first so styles exist before any sheet entry is processed. It then reads
        /// consecutive records with id 133, where the caller has already consumed the first id, and
        /// hands each to GetSheetInfo. The first other id is pushed back.
        /// </summary>
        internal virtual void ReadBoundsheetRecords(DataInStream stream)
        {
            ParseStyle();

            while (true)
            {
                ReadRecordData(stream, 6);
                GetSheetInfo(stream);
                id = stream.ReadUShort(tempData);
                if (id != 133)
                {
                    stream.SeekFromCurrent(-2);
                    break;
                }
            }

        }
        /// <summary>
        /// Skips the body by reading its length and seeking past it.
        /// </summary>
        internal virtual void ReadObj(DataInStream stream)
        {
            length = stream.ReadUShort(tempData);
            stream.SeekFromCurrent(length);
        }
        /// <summary>
        /// Collects printer settings that may span several records. With a zero version word, the
        /// body minus its first two bytes is kept, along with following 0x4d bodies minus their own
        /// two-byte word and whole 0x3c bodies. These are concatenated in order; for example, 100,
        /// 50 and 30 byte records give 98 + 48 + 30 = 176 bytes.
        /// </summary>
        internal virtual void ReadPrintSetting(DataInStream stream)
        {
            length = stream.ReadUShort(tempData);
            if ((loadFilterOptions & LoadDataFilterOptions.SheetSettings) == 0)
            {
                stream.SeekFromCurrent(length);
            }
            else
            {
                int version = stream.ReadUShort(tempData);
                // A nonzero version word means the rest of the record is skipped and no printer
                // settings are stored.
                if (version != 0x0000)
                {
                    stream.SeekFromCurrent(length - 2);
                }
                else
                {
                    byte[] data = new byte[length - 2];
                    stream.ReadData(data);
                    System.Collections.ArrayList al = new ArrayList();
                    al.Add(data);
                    int sum = data.Length;
                    while (true)
                    {
                        id = stream.ReadUShort(tempData);
                        if (id == 0x4d)
                        {
                            length = stream.ReadUShort(tempData);
                            version = stream.ReadUShort(tempData);
                            data = new byte[length - 2];
                            stream.ReadData(data);
                            al.Add(data);
                            sum += data.Length;
                        }
                        else if (id == 0x003c)
                        {
                            ReadRecordData(stream, 0);
                            al.Add(this.recordData);
                            sum += (int)length;
                        }
                        else
                        {
                            stream.SeekFromCurrent(-2);
                            break;
                        }
                    }
                    byte[] mergeData = new byte[sum];
                    sum = 0;
                    for(int i=0;i<al.Count;i++)
                    {
                        data = (byte[])al[i];
                        Array.Copy(data, 0, mergeData, sum, data.Length);
                        sum += data.Length;
                    }
                    this.sheet.Cells.PageSetup.PrinterSettings = mergeData;
                }
            }
        }
        /// <summary>
        /// Reads from the current body at TOffset[0], which the caller must have positioned.
        /// </summary>
        internal virtual string ReadHFString()
        {
            return Read16BitString(recordData, TOffset);
        }
        /// <summary>
        /// Reads one 8-byte range: rows as unsigned 16-bit and columns as signed 16-bit. The cursor
        /// advances by 8.
        /// </summary>
        internal virtual CellArea ReadRef(byte[] recordData, int[] offset0)
        {
            int offset = offset0[0];
            CellArea area = new CellArea();
            area.StartRow = (int)System.BitConverter.ToUInt16(recordData, offset);
            area.EndRow = (int)System.BitConverter.ToUInt16(recordData, offset + 2);
            area.StartColumn = (int)System.BitConverter.ToInt16(recordData, offset + 4);
            area.EndColumn = (int)System.BitConverter.ToInt16(recordData, offset + 6);
            offset += 8;
            offset0[0] = offset;
            return area;
        }
        /// <summary>
        /// Appends sqrefCount consecutive 8-byte ranges to list and leaves the cursor past them;
        /// for example, 3 ranges from offset 10 end at 34.
        /// </summary>
        internal virtual void ReadRefs(byte[] recordData, int[] offset0, int sqrefCount, System.Collections.ArrayList list)
        {
            int offset = offset0[0];
            for (int i = 0; i < sqrefCount; i++)
            {
                CellArea area = new CellArea();
                area.StartRow = (int)System.BitConverter.ToUInt16(recordData, offset);
                area.EndRow = (int)System.BitConverter.ToUInt16(recordData, offset + 2);
                area.StartColumn = (int)System.BitConverter.ToInt16(recordData, offset + 4);
                area.EndColumn = (int)System.BitConverter.ToInt16(recordData, offset + 6);
                offset += 8;
                list.Add(area);
            }
            offset0[0] = offset;
        }
        /// <summary>
        /// Both input-cell readers use the current record body and the shared TOffset cursor.
        /// </summary>
        internal virtual string ReadInputCellUser(byte[] recordData, int[] offset0, int size)
        {
            return Read16BitString(this.recordData, TOffset);
        }
        internal virtual string ReadInputCellName(byte[] recordData, int[] offset0, int size, int userSize)
        {
            return Read16BitString(this.recordData, TOffset, size);
        }
        /// <summary>
        /// Reads a 2-byte count, an option byte (0 for 8-bit characters, otherwise 16-bit) and the
        /// characters. Any of these may continue into a following 0x3c or 0xAF record. If the next
        /// record has another id, it returns false and seeks back. On success, offset0[0] is an
        /// offset in whichever body is now current.
        /// </summary>
        internal virtual bool ReadInputCellValue(int[] offset0, DataInStream stream, ScenarioInputCell inputCell)
        {
            int offset = offset0[0];
            int cch = 0;
            bool compress7 = false;
            // If the cursor is already at the end, the next record is loaded and reading starts at
            // its byte 0.
            if (offset >= this.length)
            {
                id = stream.ReadUShort(tempData);
                if (id == 0x3c || id == 0xAF)
                {
                    ReadRecordData(stream, 0);
                    offset = 0;
                }
                else
                {
                    stream.SeekFromCurrent(-2);
                    return false;
                }
            }
            // A header split across records is rebuilt in a 3-byte buffer; for example, length 20
            // and offset 18 copy 2 bytes, take 1 from the next body and read characters from
            // offset 1. The characters must then lie wholly in the new body.
            if (offset + 3 > this.length)
            {
                int readed = this.length - offset;
                byte[] record = new byte[3];
                System.Array.Copy(recordData, offset, record, 0, readed);
                id = stream.ReadUShort(tempData);
                if (id == 0x3c || id == 0xAF)
                {
                    ReadRecordData(stream, 0);
                    offset = 0;
                }
                else
                {
                    stream.SeekFromCurrent(-2);
                    return false;
                }
                Array.Copy(recordData, 0, record, readed, 3 - readed);
                offset = 3 - readed;
                cch = System.BitConverter.ToUInt16(record, 0);
                compress7 = record[2] == 0;
                inputCell.m_Value = BiffStringHelper.GetBiff8StringWithoutHeader(recordData, offset, compress7, cch);
                offset += inputCell.m_Value.Length + (compress7 ? 0 : inputCell.m_Value.Length);
                offset0[0] = offset;
                return true;
            }
            cch = System.BitConverter.ToUInt16(recordData, offset);
            compress7 = recordData[offset + 2] == 0;

            // The full size is 3 + count for 8-bit text or 3 + 2 × count for 16-bit; for example,
            // 5 characters of 16-bit text need 13 bytes.
            int needed = cch + 3 + (compress7 ? 0 : cch);
            // When only the characters are split, the needed bytes from both bodies are joined
            // into one buffer before decoding.
            if (offset + needed > this.length)
            {
                int readed = this.length - offset;
                byte[] record = new byte[needed];
                System.Array.Copy(recordData, offset, record, 0, readed);
                id = stream.ReadUShort(tempData);
                if (id == 0x3c || id == 0xAF)
                {
                    ReadRecordData(stream, 0);
                    offset = 0;
                }
                else
                {
                    stream.SeekFromCurrent(-2);
                    return false;
                }
                System.Array.Copy(recordData, 0, record, readed, needed - readed);
                offset = needed - readed;
                offset0[0] = offset;
                inputCell.m_Value = BiffStringHelper.GetBiff8StringWithoutHeader(record, 3, compress7, cch);
                return true;
            }
            inputCell.m_Value = BiffStringHelper.GetBiff8StringWithoutHeader(recordData, offset + 3, compress7, cch);
            offset += needed;
            offset0[0] = offset;
            return true;
        }
        /// <summary>
        /// Links a note record to its comment shape. Without the Drawing flag, the record is
        /// skipped. Bodies shorter than 8 bytes are ignored. The object id at byte 6 is matched
        /// against DrawingId of the sheet's shapes, and only a CommentShape is used.
        /// </summary>
        internal virtual void ReadNote(DataInStream stream)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.Drawing) == 0)
            {
                SkipRecord(stream);
                return;
            }
            ReadRecordData(stream, 0);
            if (length < 8)
            {
                return;
            }
            int drawingId = System.BitConverter.ToUInt16(recordData, 6);
            Aspose.Cells.Drawing.Shape s = null;
            foreach (Aspose.Cells.Drawing.Shape x in sheet.m_Shapes)
            {
                if (x.DrawingId == drawingId)
                {
                    s = x;
                    break;
                }
            }
            if (s == null || !(s is CommentShape))
            {
                return;
            }
            Comment comment = ((CommentShape)s).Embedded;
            // Row comes from the word at 0 and column from byte 2. The comment is registered
            // before the author is read, so a truncated author still leaves a placed comment.
            comment.SetInternalRow(System.BitConverter.ToUInt16(recordData, 0));
            comment.SetInternalColumn(recordData[2]);
            this.sheet.m_Comments.Add(comment);
            comment.HasNote = true;
            int cch = System.BitConverter.ToUInt16(recordData, 8);
            if (11 + cch > this.length)
            {
                return;
            }
            // The author count is at 8 and its flag byte at 10: 0 means single-byte ASCII, and
            // anything else means UTF-16 of count × 2 bytes. The author is skipped when 11 + count
            // exceeds the length.
            if (recordData[10] == 0)
            {
                comment._Author = System.Text.Encoding.ASCII.GetString(recordData, 11, cch);
            }
            else
            {
                comment._Author = System.Text.Encoding.Unicode.GetString(recordData, 11, cch * 2);
            }
        }
        /// <summary>
        /// Counts window records read; after the first, each one creates a new WorksheetView on the
        /// current sheet.
        /// </summary>
        int m_window2 = 0;

        /// <summary>
        /// Fills a view from a window record: option flags in the low 10 bits, page-break preview
        /// from byte 1 bit 3, first visible row at 2 and column at byte 4.
        /// </summary>
        internal virtual WorksheetView ReadWindow2Record(DataInStream stream, WorksheetView v)
        {
            m_window2++;
            if (m_window2 > 1)
            {
                v = new WorksheetView(cells.sheet);
                cells.sheet.Views.Add(v);
            }
            ReadRecordData(stream, 10);
            v._Window2Option = (ushort)(System.BitConverter.ToUInt16(recordData, 0) & 0x3ff);

            // Check For: Page Break Preview
            if ((recordData[1] & 0x8) != 0)
                v._ViewType = ViewType.PageBreakPreview;

            v._FirstVisibleRow = (ushort)System.BitConverter.ToInt16(recordData, 2);
            v._FirstVisibleColumn = (ushort)recordData[4] & 0xff;
            // Longer records carry a palette index at byte 6 and zoom words at 10 and 12. A zero
            // zoom keeps the view's existing value.
            if (this.length > 10)
            {
                v.GridlineColorIndex = recordData[6];
                int zoom1 = BitConverter.ToUInt16(recordData, 10);
                if (zoom1 != 0)
                {
                    v._Zooms[1] = zoom1;
                }
                zoom1 = BitConverter.ToUInt16(recordData, 12);
                if (zoom1 != 0)
                {
                    v._Zooms[0] = zoom1;
                }
            }
            else
            {
                //In the short (BIFF5) record, the gridline color bytes hold an RGB value
                //instead of a palette index.
                if (recordData[6] != 0 || recordData[7] != 0 || recordData[8] != 0)
                {
                    //Retrieve the RGB color
                    Color c = Color.FromArgb(0, recordData[6], recordData[7], recordData[8]);

                    //Set the gridline color
                    int gci = sheets.Palette.IndexOf(c);
                    // Only a positive palette index is applied, and an all-zero RGB triple leaves
                    // the gridline colour untouched.
                    if (gci > 0) v.GridlineColorIndex = gci;
                }
            }
            return v;
        }
        /// <summary>
        /// Drives a whole read. The stream is wrapped and the sheets are prepared. If ReadGlobal
        /// succeeds, each sheet is registered as an extern-sheet triple on the internal supbook
        /// index and the cell values are read. IO and InvalidData CellsExceptions become a warning
        /// and an error flag; other CellsExceptions are rethrown. Exceptions of other types
        /// propagate without DoAterReading.
        /// </summary>
        internal virtual void ReadWorkbookStream(Stream stream)
        {
            DataInStream reader = new DataInStream(stream);
            sheets.InitRead();
            bool error = false;
            if (readStyle == false)
            {
                XfCollection pool = (XfCollection)sheets.StylePool;
                pool.CreateDefaultStyles(); 
            }
            try
            {
                // A false result from ReadGlobal skips the cell reading and only sets the error
                // flag passed to DoAterReading.
                if (ReadGlobal(reader))
                {
                    ConnCount = workbook.m_connections == null ? 0 : workbook.m_connections.Count;
                    // This must be computed after the global records, since XF records are only
                    // complete by then.
                    maxXf = sheets.StylePool.CeilingXF - 1;
                    //Read the cells values of worksheet
                    int f = InitInternalSupbook();
                    for (int i = 0; i < sheets.Count; i++)
                    {
                        sheets.ExternSheets.AddWorksheet((ushort)f, (ushort)i, (ushort)i);
                    }
                    ProcessExternalSheetRecords();

                    ReadCellsValues(reader);
                }
                else
                {
                    error = true;
                }
            }
            catch (CellsException ce)
            {
                if (ce.Code == ExceptionType.IO || ce.Code == ExceptionType.InvalidData)
                {
                    WarningInfo info = new WarningInfo(ExceptionType.IO, "File is corrupted");
                    workbook.Settings.WarningCallback.Warning(info);
                    error = true;
                }
                else
                {
                    throw ce;
                }
            }
            DoAterReading(error);
            // ProcessExternalSheetRecords runs both before cell reading and after DoAterReading.
            ProcessExternalSheetRecords();
        }
        /// <summary>
        /// Empty hook; overrides may act on the extern-sheet list.
        /// </summary>
        internal virtual void ProcessExternalSheetRecords()
        {

        }
        Aspose.Cells.Collections.IntArrayList lbPlyPoses = new Aspose.Cells.Collections.IntArrayList(4);
        System.Text.StringBuilder commandStrBuilder = null;
        System.Text.StringBuilder connectionStrBuilder = null;
        int cstQueryCount = -1;
        int cstOdbcConnCount = -1;
        int verLastXLSaved;
        internal bool m_window1 = false;
        bool hasPivotTable = false;

        /// <summary>
        /// Connection count captured once the global records are read, or 0 when the workbook has
        /// none.
        /// </summary>
        int ConnCount;
        int curRowIndex;
        bool finishBlock;
        int rowCount;
        int curRowSn;
        /// <summary>
        /// Container of the stream. GetFileFormatType marks it corrupted, and ReadFilePass passes
        /// it to EncryptedStream.
        /// </summary>
        internal FileSystem CompoundFile;
        internal bool IgnoreXfExt = false;
        /// <summary>
        /// Set by ReadFilePass as soon as an encryption record is seen, before any password check.
        /// </summary>
        internal bool IsEncrypted = false;

        /// <summary>
        /// XF extension data keyed by XF index and consumed by ParseStyle.
        /// </summary>
        System.Collections.Hashtable xfExtendsions = new System.Collections.Hashtable();
    }
}
