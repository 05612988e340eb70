/*
 * Reads a binary spreadsheet stream record by record into a workbook's worksheet collection, with
 * a load filter deciding which groups of records are parsed and which are skipped. Most readers
 * pull a record's bytes through ReadRecordData into the shared CurrentRecordId, RecordLength and
 * RecordData fields, so each reader works on whatever record was read last. Several readers peek
 * at the next record id and step back two bytes when it does not continue the current data,
 * leaving the stream at that record's id. ReadFromStream drives the run: workbook records, then
 * the sheets, then normalization. Buffered style data becomes styles in ApplyPendingStyles, which
 * runs before the sheet entries are read.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
internal partial class SheetRecordLoader2 : BaseRecordReader
{
    /// <summary>
    /// Set from outside this class; nothing here reads it.
    /// </summary>
    internal bool RefreshPivots;
    internal readonly int BiffVersion;
    /// <summary>
    /// The collection that all parsed records are written into; it is taken from the workbook in
    /// the constructor.
    /// </summary>
    [FieldFlag]
    internal readonly WorksheetCollection Worksheets;
    internal readonly LoadFilter ActiveLoadFilter;
    /// <summary>
    /// Bit set of LoadDataFilterOptions that each reader tests before parsing its record. A reader
    /// whose bit is clear skips the record body instead.
    /// </summary>
    internal LoadDataFilterOptions LoadFilter;
    [FieldFlag]
    private readonly LoadOptions loadOptions;
    [FieldFlag]
    private readonly Workbook workbook;
    /// <summary>
    /// When false, ReadFromStream sets up the default styles up front instead of building them from
    /// the stream.
    /// </summary>
    internal readonly bool KeepRecords;
    /// <summary>
    /// Two-byte scratch buffer passed to every ReadUInt16 call, so one reader instance must not be
    /// used by two threads at once.
    /// </summary>
    internal readonly byte[] ReadBuffer = new byte[2];
    private readonly BorderStyles[] ColumnInfos = new BorderStyles[32];
    [FieldFlag]
    internal Worksheet CurrentSheet;
    private bool HasPendingStyles;
    internal int LastSheetIndex;
    private CellFormatBuffer FormatCache;
    private Accessor RowCollectionState;
    private Hashtable ObjectTable;
    private int ActiveLevel = 1;
    private int[] ColumnIndexes;
    private string DefaultSheetName;
    private string DefaultSheetCode;

    /// <summary>
    /// Id of the record last read. Several methods overwrite it while peeking ahead, so it is only
    /// valid right after a read.
    /// </summary>
    protected ushort CurrentRecordId;
    protected ushort RecordLength;
    /// <summary>
    /// Body of the current record, replaced on each ReadRecordData call; readers that need bytes
    /// from an earlier record must copy them first.
    /// </summary>
    protected byte[] RecordData;
    internal bool AlignmentPending;
    private bool StylesApplied;
    /// <summary>
    /// Counts sheet view records read so far, so ReadSheetView2 can tell the first record from
    /// extra ones.
    /// </summary>
    private int PendingCount;
    internal Hashtable RowFormatTable;
    /// <summary>
    /// Raw format records kept until ApplyPendingStyles turns them into Style objects; set to null
    /// once they are applied.
    /// </summary>
    private ArrayList PendingStyleRecords;
    internal int DataOffset = 4;
    /// <summary>
    /// One-element array used as a by-reference read cursor into RecordData; the string readers
    /// advance element 0 past the bytes they consume.
    /// </summary>
    internal int[] ReadOffsets = new int[1];
    private IndexList BitFlagStack = new IndexList(4);
    internal BiffReader DrawingContext;
    private StringBuilder NameBuilder;
    private StringBuilder FormulaBuilder;
    /// <summary>
    /// -1 marks that no cell position has been read yet.
    /// </summary>
    private int LastReadRow = -1;
    private int LastReadColumn = -1;
    /// <summary>
    /// Style-name records held back until ApplyPendingStyles has created the styles they refer to.
    /// </summary>
    private ArrayList DeferredStyleRecords;
    /// <summary>
    /// Font records held back and replayed in ApplyPendingStyles ahead of the format records.
    /// </summary>
    private ArrayList DeferredFormatRecords;
    internal bool HasBookSettings;
    private int CurrentRowOffset;
    private int ChartTypeId;
    private int ExternalLinkCount;
    private int CurrentRowIndex;
    private bool IsDrawingMode;
    private int ColumnInfoCount;
    private int PendingColumnCount;
    private bool HasDataValidation;
    internal EncryptionContext ReadState;
    internal bool HasPendingSheetData;
    /// <summary>
    /// Maps a format record's position to extra data that ApplyPendingStyles applies to the style
    /// built at that position.
    /// </summary>
    private Hashtable StyleOverrideTable = new Hashtable();
    private bool IsNameTableLoaded;
    /// <summary>
    /// Stores the workbook, its worksheets and the options, then works out the filter. With null
    /// options everything is loaded and KeepRecords is true. Otherwise the filter comes from the
    /// options and KeepRecords depends only on the Style bit: a filter without Style makes
    /// ReadFromStream build default styles instead.
    /// </summary>
    [BoolFlag(true)]
    internal SheetRecordLoader2(Workbook book, LoadOptions options, int biffVersion) : base(book.Worksheets, options)
    {
        this.workbook = book;
        this.Worksheets = this.workbook.Worksheets;
        this.loadOptions = options;
        this.BiffVersion = biffVersion;
        
        if (options == null)
        {
            this.ActiveLoadFilter = new LoadFilter(LoadDataFilterOptions.All);
            this.LoadFilter = LoadDataFilterOptions.All;
            this.KeepRecords = true;
        }
        else
        {
            this.ActiveLoadFilter = options.LoadFilter;
            this.LoadFilter = this.ActiveLoadFilter.LoadDataFilterOptions;

            this.KeepRecords = (this.LoadFilter & LoadDataFilterOptions.Style) != 0;
        }
    }

    internal string GetSheetName()
    {
        return this.DefaultSheetName;
    }

    internal string GetSheetCodeName()
    {
        return this.DefaultSheetCode;
    }

    /// <summary>
    /// Reads the first record header and checks it is the expected start record (id 2057); any
    /// other id sets a flag on ReadState and raises an IO error, which ReadFromStream turns into a
    /// warning. The version is read from byte 1 of the body: 0x06 is accepted unless byte 0 is 128,
    /// 0x05 is rejected as version 5.0, and any other value is rejected as unsupported.
    /// </summary>
    internal virtual void ValidateBof(BinaryStreamReader reader)
    {
        this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
        if (this.CurrentRecordId != 2057)
        {
            this.ReadState.udg = true;
            throw new CellsException(ExceptionType.IO, "Not found BOF record");
        }
        this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
        this.RecordData = new byte[this.RecordLength];
        reader.ReadBytes(this.RecordData);
        if (this.RecordData[1] == 0x06)
        {
            if (this.RecordData[0] == 128)
            {
                throw new CellsException(ExceptionType.UnsupportedFeature, "XLS version 5.0 is not supported at the moment");
            }
        }
        else if (this.RecordData[1] == 0x05)
        {
            throw new CellsException(ExceptionType.UnsupportedFeature, "XLS version 5.0 is not supported at the moment");
        }
        else
        {
            throw new CellsException(ExceptionType.UnsupportedFeature, "XLS is not supported at the moment");
        }
    }

    internal virtual string ReadString(byte[] data, int[] offsets)
    {
        return StringCodec.acgy(data, offsets);
    }

    internal virtual string ReadStringOfLength(byte[] data, int[] offsets, int count)
    {
        return StringCodec.acgy(data, offsets, count, (int)this.RecordLength);
    }

    /// <summary>
    /// Reads a string that may span several records. Example: a header giving 10 characters with
    /// the compressed flag and a 9-byte record gives offset 3 and 6 characters here, leaving 4 to
    /// come from the next records.
    /// </summary>
    internal virtual string ReadLongString(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 3);
        int length = BitConverter.ToUInt16(this.RecordData, 0);
        // Bit 0 clear means one byte per character; bit 2 adds 4 bytes and bit 3 adds 2 bytes of
        // header before the characters.
        bool compressed = ((this.RecordData[2] & 1) == 0);
        int offset;
        int len;
        bool ext = (this.RecordData[2] & 4) != 0;
        bool phs = (this.RecordData[2] & 8) != 0;
        offset = 3 + (phs ? 2 : 0) + (ext ? 4 : 0);
        // Assumes the rest of this record holds characters only; the loop below takes the
        // remainder from later records.
        len = (this.RecordLength - offset) / (compressed ? 1 : 2);

        string sz = StringCodec.acgy(
            this.RecordData, offset, compressed, len);
        length -= len;
        // Each following record with id 60 or 519 carries its own 1-byte compression flag, so one
        // string can mix one-byte and two-byte parts.
        while (length > 0)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            ushort type = this.CurrentRecordId;
            if (type == 60 || type == 519)
            {
                this.ReadRecordData(reader, 1);
                compressed = ((this.RecordData[0] & 1) == 0);
                offset = 1;
                len = (this.RecordLength - offset) / (compressed ? 1 : 2);
                sz += StringCodec.acgy(
                    this.RecordData, offset, compressed, len);
                length -= len;
            }
            else
            {
                // The next record is not part of the string: step back over its id so the caller
                // reads it normally, and return what was collected.
                reader.SeekRelative(-2);
                return sz;
            }
        }
        return sz;
    }

    /// <summary>
    /// Skips the current record and every directly following record with id 60 or 519, then steps
    /// back two bytes so the reader stands on the next unrelated record id.
    /// </summary>
    internal virtual void SkipContinueRecords(BinaryStreamReader reader)
    {
        SkipRecord(reader);
        while (true)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            ushort type = this.CurrentRecordId;
            if (type == 60 || type == 519)
            {
                SkipRecord(reader);
            }
            else
            {
                break;
            }
        }
        
        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Reads a string whose 1-byte character count sits at offsets[0]. The next byte is a flag: 0
    /// means one byte per character, 1 means two; for any other value the characters begin right
    /// after the count byte. Example: count 3 and flag 1 at offset 0 put the characters at 2..7 and
    /// move offsets[0] to 8.
    /// </summary>
    internal virtual String ReadPrefixedString(byte[] data, int[] offsets)
    {
        int cch;
        cch = offsets[0];
        bool compressed = true;
        int cLen = data[cch];
        // Returns an empty string without moving the cursor when the count runs past the array;
        // this check does not cover two-byte characters or the flag byte.
        if (cLen + cch > data.Length)
        {
            return string.Empty;
        }
        switch (data[cch + 1])
        {
            case 0:
                cch += 2;
                break;
            case 1:
                compressed = false;
                cch += 2;
                break;
            default:
                cch++;
                break;
        }
        offsets[0] = cch + cLen + (compressed ? 0 : cLen);
        return StringCodec.acgy(data, cch, compressed, cLen);
    }

    internal virtual String ReadStringAt(int count)
    {
        return StringCodec.acgy(
            this.RecordData, this.ReadOffsets, count, (int)this.RecordLength);
    }

    internal virtual byte[] ReadRawBytes(byte[] data)
    {
        return data;
    }

    internal virtual String ReadStringFromBytes(byte[] data)
    {
        // The string starts 2 bytes into the given array.
        this.ReadOffsets[0] = 2;
        return this.ReadString(data, this.ReadOffsets);
    }

    internal virtual int GetFixedSize()
    {
        return 2;
    }

    /// <summary>
    /// Any non-zero value in the first two bytes turns the flag on, for example bytes 01 00.
    /// </summary>
    internal virtual void ReadPrintHeadings(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 2);
        if (this.RecordData[0] == 0 && this.RecordData[1] == 0)
        {
            ActiveWorkbookHost.cbnj().PrintHeadings = false;
        }
        else
        {
            ActiveWorkbookHost.cbnj().PrintHeadings = true;
        }
    }

    internal virtual void ReadPrintGridlines(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 2);
        if (this.RecordData[0] == 0 && this.RecordData[1] == 0)
        {
            ActiveWorkbookHost.cbnj().PrintGridlines = false;
        }
        else
        {
            ActiveWorkbookHost.cbnj().PrintGridlines = true;
        }
    }

    /// <summary>
    /// Reads a 2-byte-minimum record and hands its raw bytes to a new holder for later
    /// interpretation.
    /// </summary>
    internal virtual ByteRecordHolder ReadPageSetupRecord(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 2);
        ByteRecordHolder holder = new ByteRecordHolder();
        holder.bpdz(this.RecordData);
        return holder;
    }

    /// <summary>
    /// Reads the encryption record and sets up decryption for the rest of the stream. Returns true
    /// when the record was handled and false when its sizes do not add up, so the caller can treat
    /// it as some other record. An empty workbook password is replaced by a fixed default password.
    /// When the given password fails, the default password is tried before IncorrectPassword is
    /// raised.
    /// </summary>
    internal virtual bool ReadFilePassword(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 5);
        // Set before any branch, so it is set even when the method later returns false or throws.
        this.HasPendingSheetData = true;
        if (this.RecordData[0] == 0 && this.RecordData[1] == 0)
        {
            // NOT PROTECTED
            this.VerifyPassword(reader, 2);
            return true;
        }

        // Byte 4 equal to 1 selects the fixed-layout scheme: three 16-byte fields at offsets 6, 22
        // and 38 (salt, verifier, verifier hash).
        if (this.RecordData[4] == 1)
        {
            this.workbook.Settings.ciwu(EncryptionType.Compatible);
            byte[] salt = new byte[16];
            byte[] verifier = new byte[16];
            byte[] verifierHash = new byte[16];
            Array.Copy(this.RecordData, 6, salt, 0, 16);
            Array.Copy(this.RecordData, 22, verifier, 0, 16);
            Array.Copy(this.RecordData, 38, verifierHash, 0, 16);

            WorkbookEncryption rc4 = new WorkbookEncryption();

            String passWord = this.workbook.Settings.Password;
            if (string.IsNullOrEmpty(passWord))
                passWord = "VelvetSweatshop";
            // The error text depends on whether the caller gave a password: none gives "protected
            // by password", a wrong one gives "Incorrect password".
            if (!rc4.VerifyPassword(passWord, salt, verifier, verifierHash))
            {
                bool throwException = true;
                if (passWord != "VelvetSweatshop")
                {
                    rc4 = new WorkbookEncryption();
                    if (rc4.VerifyPassword("VelvetSweatshop", salt, verifier, verifierHash))
                    {
                        throwException = false;
                    }
                }
                if (throwException)
                {
                    throw new CellsException(ExceptionType.IncorrectPassword,
                            string.IsNullOrEmpty(this.workbook.Settings.Password) ? "Workbook is protected by password" :
                            "Incorrect password");
                }
            }

            // rc4 is the instance that passed verification, either with the given password or with
            // the default one.
            this.SaveExtendedProperties(reader.stream, this.ReadState, rc4);
            return true;
        }
        else
        {
            // Otherwise the header size is read at offset 10 and the header fields are read
            // relative to that offset.
            int headerSize = BitConverter.ToInt32(this.RecordData, 10);
            if (headerSize > (this.RecordLength + 65535))
            {
                // maybe this is a wrong record
                return false;
            }
            // A header shorter than its 34 fixed bytes, or one that leaves fewer than 18 bytes
            // after it, cannot hold a salt and verifier, so the record is refused.
            if (headerSize < 34 || headerSize > this.RecordData.Length - 18)
            {
                return false;
            }
            int ofs = 10;
            uint algId = BitConverter.ToUInt32(this.RecordData, ofs + 12);
            uint hashAlgId = BitConverter.ToUInt32(this.RecordData, ofs + 16);
            uint keySize = BitConverter.ToUInt32(this.RecordData, ofs + 20);
            uint prov = BitConverter.ToUInt32(this.RecordData, ofs + 24);
            // The provider name is the UTF-16 text from header byte 36 to the end of the header.
            string provName = System.Text.Encoding.Unicode.GetString(this.RecordData, ofs + 36, headerSize - 34);
            this.workbook.Settings.ciwu(EncryptionType.StrongCryptographicProvider);
            this.workbook.Settings.ciwu((int)keySize);
            // The salt length follows the header; salt and verifier share this length and sit back
            // to back.
            ofs = 14 + headerSize;
            int len = BitConverter.ToInt32(this.RecordData, ofs);
            ofs += 4;
            // Salt and verifier together need 2*len bytes after the 4-byte length, so larger
            // values are refused.
            if (len < 0 || ofs + 4 > this.RecordData.Length || len > (this.RecordData.Length - ofs - 4) / 2)
            {
                return false;
            }

            byte[] salt = new byte[len];
            byte[] verifier = new byte[len];
            System.Array.Copy(this.RecordData, ofs, salt, 0, len);
            ofs += len;
            System.Array.Copy(this.RecordData, ofs, verifier, 0, len);
            ofs += len;

            len = BitConverter.ToInt32(this.RecordData, ofs);
            ofs += 4;
            if (len < 0)
            {
                return false;
            }
            // A verifier hash that runs past the record is treated as absent, and its array is
            // left empty.
            bool hasVerifierHash = len <= Math.Min((int)this.RecordLength, this.RecordData.Length) - ofs;
            byte[] verifierHash = new byte[hasVerifierHash ? len : 0];
            if (hasVerifierHash)
            {
                System.Array.Copy(this.RecordData, ofs, verifierHash, 0, len);
            }
            ofs += len;

            CustomOptions rc4crypto;
            try
            {
                bool isNull = string.IsNullOrEmpty(this.workbook.Settings.Password);
                string passWord = (isNull) ? "VelvetSweatshop" : this.workbook.Settings.Password;
                rc4crypto = new CustomOptions(passWord, salt, provName, prov,
                        0u, hashAlgId, algId, keySize);

                // With no password and no hash to check against, the workbook cannot be opened.
                if (isNull && !hasVerifierHash)
                {
                    throw new CellsException(ExceptionType.IncorrectPassword, "Workbook is protected by password");
                }

                if (hasVerifierHash && !rc4crypto.aooq(verifier, verifierHash))
                {
                    bool verified = false;
                    if (passWord != "VelvetSweatshop")
                    {
                        // try to decrypt with the default password.
                        rc4crypto = new CustomOptions("VelvetSweatshop", salt, provName, prov,
                            0u, hashAlgId, algId, keySize);
                        verified = rc4crypto.aooq(verifier, verifierHash);
                    }
                    if (!verified)
                    {
                        throw new CellsException(ExceptionType.IncorrectPassword,
                             "Incorrect password");
                    }
                }
                // The settings are written again after the decrypting stream is set up, so they
                // hold whichever attempt succeeded.
                this.SaveCustomProperties(reader.stream, this.ReadState, rc4crypto);
                this.workbook.Settings.ciwu(EncryptionType.StrongCryptographicProvider);
                this.workbook.Settings.ciwu((int)keySize);
            }
            catch
            {
                throw new CellsException(ExceptionType.IncorrectPassword,
                    string.IsNullOrEmpty(this.workbook.Settings.Password) ? "Workbook is protected by password" :
                                "Incorrect password");
            }
        }
        return true;
    }

    /// <summary>
    /// With BookSettings loading on, the record is kept as raw bytes with its header restored in
    /// front, in a list created on first use. Otherwise it is skipped.
    /// </summary>
    internal virtual void ReadCustomRecord(BinaryStreamReader reader)
    {
        if ((this.LoadFilter & LoadDataFilterOptions.BookSettings) != 0)
        {
            PrependRecordHeader(reader, this.CurrentRecordId);

            if (Worksheets.cjff().ubo() == null)
                Worksheets.cjff().ubn(new ArrayList());

            Worksheets.cjff().ubo().Add(this.RecordData);
        }
        else
        {
            SkipRecord(reader);
        }
    }

    internal virtual void OnBeginRecords()
    {
    }

    /// <summary>
    /// Reads page breaks as a 2-byte count followed by 6-byte entries. Entry i starts at 2 + 6*i,
    /// so entry 1 covers bytes 8..13. At most 1024 entries are read, and reading stops at the first
    /// one that would pass the record end.
    /// </summary>
    internal virtual void ReadPageBreaks(BinaryStreamReader reader, HorizontalPageBreakCollection horizontalBreaks, VerticalPageBreakCollection verticalBreaks)
    {
        this.ReadRecordData(reader, 0);

        if (this.RecordLength == 0)
        {
            return;
        }

        int i;
        int first, last, row;
        ushort count = BitConverter.ToUInt16(this.RecordData, 0);
        int startIndex;
        for (i = 0; i < count && i < 1024; i++)
        {
            startIndex = 6 * i + 2;
            if (startIndex + 6 > this.RecordLength)
            {
                break;
            }
            row = BitConverter.ToUInt16(this.RecordData, startIndex);
            first = BitConverter.ToUInt16(this.RecordData, 6 * i + 4);
            last = BitConverter.ToUInt16(this.RecordData, 6 * i + 6);
            // Reversed ranges are swapped so that first is never greater than last.
            if (last < first)
            {
                int tmp = first;
                first = last;
                last = tmp;

            }
            // A null horizontal collection marks a vertical-break record; there the first value is
            // a column and the range covers rows, so the argument order differs.
            if (horizontalBreaks != null)
            {
                // row, first column, last column
                horizontalBreaks.Add(row, first, last);
            }
            else
            {
                // col, first row, last row 
                verticalBreaks.Add(first, last, row);
            }
        }
    }

    /// <summary>
    /// Reads the zoom as a signed 16-bit value, so negative values are rejected and the upper bound
    /// always holds; accepted values go to the settings and to OnZoomChanged.
    /// </summary>
    private void ReadZoom(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 2);
        int zoomsacle = BitConverter.ToInt16(this.RecordData, 0);
        if (zoomsacle >= 0 && zoomsacle <= 0xffff)
        {
            Worksheets.cjet().Settings.ciuw = zoomsacle;
            this.OnZoomChanged(Worksheets.cjet().Settings.ciuw, false);
        }
    }


    internal virtual void OnZoomChanged(int zoom, bool apply)
    {
    }

    /// <summary>
    /// Reads a name string from the start of the record and drops one leading apostrophe. Then the
    /// optional path string that follows the name is read, and both are handed to the source as
    /// reference parts.
    /// </summary>
    internal virtual void ReadDefinedName(BinaryStreamReader reader, PivotCacheSheetSource source)
    {
        this.ReadRecordData(reader, 0);

        this.ReadOffsets[0] = 0;

        string rawName = this.ReadString(this.RecordData, this.ReadOffsets);

        if (rawName.StartsWith("'"))
        {
            rawName = rawName.Substring(1);
        }

        String path = this.ReadOptionalString(this.RecordData, this.ReadOffsets[0]);
        source.SetReferenceParts(path, rawName, true);
    }

    /// <summary>
    /// Returns null when the 2-byte length at offset is 0. Otherwise the string is read from
    /// RecordData, a leading 0x02 character is dropped, and the text goes through
    /// ExternalLink.DecodePath.
    /// </summary>
    internal virtual string ReadOptionalString(byte[] data, int offset)
    {
        ushort cch = BitConverter.ToUInt16(this.RecordData, offset);
        string text = null;

        if (cch==0)
        { return null; }

        text = StringCodec.acgy(this.RecordData, offset);
        if (text[0] == 0x02)
        { text = text.Substring(1); }

        text = ExternalLink.DecodePath(text);
        return text;
    }

    internal virtual void OnIgnoredRecord(BinaryStreamReader reader)
    {
    }

    /// <summary>
    /// Reads a 2-byte entry count followed by 6-byte entries of three unsigned 16-bit values and
    /// appends each entry to the collection, which is cleared first. The record is skipped when
    /// cavm is false and sheet data is not being loaded.
    /// </summary>
    internal virtual void ReadColumnInfo2(BinaryStreamReader reader)
    {
        if (!cavm && ((this.LoadFilter & LoadDataFilterOptions.SheetData) == 0))
        {
            SkipRecord(reader);
            return;
        }

        int i;

        GetOrCreateInternalSupBook();

        this.ReadRecordData(reader, 2);
        ushort oid = BitConverter.ToUInt16(this.RecordData, 0);
        Worksheets.cjev().Clear();

        // The declared count does not fit in this record, for example 2000 entries need 12002
        // bytes. The entries that fit are read, and each directly following record with id 60
        // supplies more 6-byte entries starting at its offset 0.
        if (oid * 6  + 2 > RecordData.Length)
        {
            int num = (RecordData.Length - 2) / 6;
            for (i = 0; i < num; ++i)
            {
                ushort fr = BitConverter.ToUInt16(this.RecordData, 6 * i + 2);
                ushort lr = BitConverter.ToUInt16(this.RecordData, 6 * i + 4);
                ushort fc = BitConverter.ToUInt16(this.RecordData, 6 * i + 6);
                Worksheets.cjev().amyl(fr, lr, fc);
            }

            while (true)
            {
                this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
                if (this.CurrentRecordId != 60)
                {
                    reader.SeekRelative(-2);
                    break;
                }
                this.ReadRecordData(reader, 0);
                // Bytes left over after the last whole 6-byte entry are ignored.
                int nnn = this.RecordData.Length / 6;

                for (int j = 0; j < nnn; ++j)
                {
                    ushort fr = BitConverter.ToUInt16(this.RecordData, 6 * j);
                    ushort lr = BitConverter.ToUInt16(this.RecordData, 6 * j + 2);
                    ushort fc = BitConverter.ToUInt16(this.RecordData, 6 * j + 4);
                    Worksheets.cjev().amyl(fr, lr, fc);
                }
            }

            return;
        }

        for (i = 0; i < oid; ++i)
        {
            ushort fr = BitConverter.ToUInt16(this.RecordData, 6 * i + 2);
            ushort lr = BitConverter.ToUInt16(this.RecordData, 6 * i + 4);
            ushort fc = BitConverter.ToUInt16(this.RecordData, 6 * i + 6);
            Worksheets.cjev().amyl(fr, lr, fc);
        }
    }

    /// <summary>
    /// Fills a Style from a format record of at least 20 bytes and returns ReadCellFormat's result,
    /// or 0 for a shorter record without touching the style. Border colours are 7-bit indexes
    /// packed across byte boundaries; values of 64 and above are kept as automatic indexes rather
    /// than palette colours.
    /// </summary>
    internal virtual int ReadExtendedFormat(Style style, byte[] data)
    {
        if (data.Length < 20)
        {
            return 0;
        }
        int num = ReadCellFormat(style, data);
        // Values up to 90 and 0xff are kept as they are; others become 90 minus the value, so 135
        // becomes -45.
        style.chyj = (data[7] <= 0x5a || data[7] == 0xff)
                        ? data[7]
                        : 0x5a - data[7];

        style.chye = (byte)( data[8] & 0x0f );
        style.ShrinkToFit = ( data[8] & 0x10 ) != 0;
        style.chyk |= (byte)(( data[8] & 0xc0 ));

        ApplyBorderStyle(style, data[10] & 15, BorderType.LeftBorder);
        ApplyBorderStyle(style, (data[10] & 0xf0) >> 4, BorderType.RightBorder);
        ApplyBorderStyle(style, data[11] & 15, BorderType.TopBorder);
        ApplyBorderStyle(style, (data[11] & 0xf0) >> 4, BorderType.BottomBorder);

        // The mask keeps the index in 0..127, so the index < 0 test never matches and 64..127
        // selects the automatic branch.
        int index = data[12] & 0x7f; 
        if (index < 0 || index >= 64)
        {
            style.Borders[BorderType.LeftBorder].cbia.SetColor(ColorType.AutomaticIndex, index);
        }
        else
        {
            style.Borders[BorderType.LeftBorder].cbia.SetColor(ColorType.IndexedColor, index);
        }
        // The right colour takes bit 7 of byte 12 as its low bit and bits 0..5 of byte 13 above
        // it. Example: bytes 0x88 and 0x04 give a left index of 8 and a right index of 1 + 8 = 9.
        index = ((data[12] & 0x80) >> 7) + ((data[13] & 0x3F) << 1);
        if (index < 0 || index >= 64)
        {
            style.Borders[BorderType.RightBorder].cbia.SetColor(ColorType.AutomaticIndex, index);
        }
        else
        {
            style.Borders[BorderType.RightBorder].cbia.SetColor(ColorType.IndexedColor, index);
        }

        // Bits 6..7 of byte 13: 1 is diagonal-down, 2 is diagonal-up, 3 is both.
        int diagBorders = (data[13] & 0xc0) >> 6;

        index = data[14] & 0x7f;
        if (index < 0 || index >= 64)
        {
            style.Borders[BorderType.TopBorder].cbia.SetColor(ColorType.AutomaticIndex, index);
        }
        else
        {
            style.Borders[BorderType.TopBorder].cbia.SetColor(ColorType.IndexedColor, index);
        }

        index = ((data[14] & 0x80) >> 7) + ((data[15] & 0x3f) << 1);
        if (index < 0 || index >= 64)
        {
            style.Borders[BorderType.BottomBorder].cbia.SetColor(ColorType.AutomaticIndex, index);
        }
        else
        {
            style.Borders[BorderType.BottomBorder].cbia.SetColor(ColorType.IndexedColor, index);
        }

        // The diagonal colour takes 2 bits from byte 15 and 5 from byte 16. It is only attached to
        // the style in the switch below, and for value 3 both diagonals share one colour object.
        index = ((data[15] & 0xc0) >> 6) + ((data[16] & 0x1f) << 2);
        CellColor2 diagBorder = new CellColor2(false);
        if (index < 0 || index >= 64)
        {
            diagBorder.SetColor(ColorType.AutomaticIndex, index);
        }
        else
        {
            diagBorder.SetColor(ColorType.IndexedColor, index);
        }

        // The diagonal line style takes 3 bits from byte 16 and 1 bit from byte 17.
        int btype = ((data[16] & 0xe0) >> 5) + ((data[17] & 0x01) << 3);
        switch (diagBorders)
        {
            case 0x01:
                style.Borders[BorderType.DiagonalDown].cbia = diagBorder;
                ApplyBorderStyle(style, btype, BorderType.DiagonalDown);
                break;
            case 0x02:
                style.Borders[BorderType.DiagonalUp].cbia = diagBorder;
                ApplyBorderStyle(style, btype, BorderType.DiagonalUp);
                break;
            case 0x03:
                style.Borders[BorderType.DiagonalDown].cbia = diagBorder;
                ApplyBorderStyle(style, btype, BorderType.DiagonalDown);
                style.Borders[BorderType.DiagonalUp].cbia = diagBorder;
                ApplyBorderStyle(style, btype, BorderType.DiagonalUp);
                break;

            default:
                break;
        }

        // The fill pattern is bits 2..7 of byte 17; the 16-bit value at 18 then carries the
        // pattern colours.
        style.chxz = (BackgroundType)((data[17] & 0xfc) >> 2);

        ApplyColorPattern(style, (int)BitConverter.ToInt16(data, 18));

        if ((data[19] & 0x40) != 0)
        {
            style.chzb(true);
        }
        this.ApplyBorderFlags(style, data, 9);
        return num;
    }

    /// <summary>
    /// Turns the buffered font, format and style-name records into styles, in that order, because
    /// formats refer to fonts and names refer to formats. Buffered fonts replace the font set; if
    /// none were buffered the default fonts are created. The else branch runs only when nothing was
    /// buffered and styles were never applied: it clears a collection and sets up 48 defaults.
    /// </summary>
    private void ApplyPendingStyles()
    {
        LoadFontSchemeNames();

        if (this.PendingStyleRecords != null)
        {
            this.StylesApplied = true;
            int i;
            Style style;

            StyleCollection2 styles = (StyleCollection2)this.Worksheets.cjfi();

            if (DeferredFormatRecords != null)
            {
                for (int i2 = 0; i2 < this.DeferredFormatRecords.Count; i2++)
                {
                    byte[] data = (byte[])this.DeferredFormatRecords[i2];
                    AddFontRecord(data);
                }
            }
            else
            {
                styles.InitFonts();
            }
            this.DeferredFormatRecords = null;

            for (i = 0; i < this.PendingStyleRecords.Count; i++)
            {
                byte[] data = (byte[])this.PendingStyleRecords[i];
                style = new Style(this.Worksheets);
                this.ReadExtendedFormat(style, data);

                styles.AppendStyle(style);
                // When extra data exists for format 15 and amry returns true, that style's font
                // becomes the workbook's first font.
                if (StyleOverrideTable != null && StyleOverrideTable[i] != null && ((CellExtensionData)StyleOverrideTable[i]).amry(style,
                        this.DefaultSheetName, this.DefaultSheetCode) && i == 0xF)
                {
                    Worksheets.cjfg()[0] = style.Font;
                }
            }

            if (this.DeferredStyleRecords != null)
            {
                for (int i2 = 0; i2 < this.DeferredStyleRecords.Count; i2++)
                {
                    byte[] data = (byte[])this.DeferredStyleRecords[i2];
                    ReadStyleName(data);
                }
            }

            // Nulls the buffer afterwards, so a second call takes neither branch and changes
            // nothing.
            Worksheets.cjef(this.loadOptions == null ? null : this.loadOptions.WarningCallback);

            this.PendingStyleRecords = null;
        }
        else if (!this.StylesApplied)
        {
            this.DeferredFormatRecords = null;
            this.PendingStyleRecords = null;
            this.Worksheets.cjfh().Clear();
            this.Worksheets.cjef(48, this.loadOptions == null ? null : this.loadOptions.WarningCallback);
        }
    }

    /// <summary>
    /// Runs the style set-up first, then reads one sheet entry per record for as long as the next
    /// id is 0x85. It stops with the stream stepped back onto the first id that differs.
    /// </summary>
    internal virtual void ReadNoteRecords(BinaryStreamReader reader)
    {
        this.ApplyPendingStyles();

        do
        {
            this.ReadRecordData(reader, 6);
            ReadBoundSheet(reader);

            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
        }
        while (this.CurrentRecordId == 0x85);

        reader.SeekRelative(-2);
    }

    /// <summary>
    /// Reads only the 2-byte length and jumps past the body; the caller must already have read the
    /// id.
    /// </summary>
    internal virtual void SkipRecordBody(BinaryStreamReader reader)
    {
        this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
        reader.SeekRelative((int)this.RecordLength);
    }

    /// <summary>
    /// Gathers printer settings that may span several records and joins them into one byte array on
    /// the current sheet. A non-zero 2-byte field at the start of the body skips the whole record.
    /// </summary>
    internal virtual void ReadPrinterSettings(BinaryStreamReader reader)
    {
        this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
        if ((this.LoadFilter & LoadDataFilterOptions.SheetSettings) == 0)
        {
            reader.SeekRelative((int)this.RecordLength);
            return;
        }

        if (reader.ReadUInt16(this.ReadBuffer) != 0)
        {
            reader.SeekRelative(this.RecordLength - 2);
            return;
        }

        byte[] data = new byte[this.RecordLength - 2];
        reader.ReadBytes(data);
        ArrayList list = new ArrayList();
        list.Add(data);
        int num2 = data.Length;
        while (true)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            // Following records with id 0x4d also lose their first 2 bytes; records with id 60 are
            // added whole. Example: 100 + 30 + 8 bytes give a 138-byte array.
            if (this.CurrentRecordId == 0x4d)
            {
                this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
                reader.ReadUInt16(this.ReadBuffer);
                data = new byte[this.RecordLength - 2];
                reader.ReadBytes(data);
                list.Add(data);
                num2 += data.Length;
            }
            else if (this.CurrentRecordId == 60)
            {
                this.ReadRecordData(reader, 0);
                list.Add(this.RecordData);
                num2 += this.RecordLength;
            }
            else
            {
                break;
            }
        }
        reader.SeekRelative(-2);

        byte[] settings = new byte[num2];
        int num = 0;
        for (int i = 0; i < list.Count; i++)
        {
            data = (byte[])list[i];
            Array.Copy(data, 0, settings, num, data.Length);
            num += data.Length;
        }
        this.CurrentSheet.Cells.cbnj().PrinterSettings=settings;
    }

    internal virtual string ReadCurrentString()
    {
        return this.ReadString(this.RecordData, this.ReadOffsets);
    }

    /// <summary>
    /// Reads 8 bytes at offsets[0] as first row, last row (unsigned) and first column, last column
    /// (signed), then moves the cursor past them.
    /// </summary>
    internal virtual CellArea ReadCellArea(byte[] data, int[] offsets)
    {
        CellArea area;
        area = new CellArea();
        int offset = offsets[0];
        area.StartRow = BitConverter.ToUInt16(data, offset);
        area.EndRow = BitConverter.ToUInt16(data, offset + 2);
        area.StartColumn = BitConverter.ToInt16(data, offset + 4);
        area.EndColumn = BitConverter.ToInt16(data, offset + 6);
        offset += 8;
        offsets[0] = offset;
        return area;
    }

    /// <summary>
    /// Appends count areas in the same 8-byte layout as ReadCellArea and leaves the cursor after
    /// the last one; count 0 leaves it unchanged.
    /// </summary>
    internal virtual void ReadCellAreas(byte[] data, int[] offsets, int count, ArrayList arrayList)
    {
        int cch = offsets[0];
        for (int i = 0; i < count; i++)
        {
            CellArea area;
            area = new CellArea();
            area.StartRow = BitConverter.ToUInt16(data, cch);
            area.EndRow = BitConverter.ToUInt16(data, cch + 2);
            area.StartColumn = BitConverter.ToInt16(data, cch + 4);
            area.EndColumn = BitConverter.ToInt16(data, cch + 6);
            cch += 8;
            arrayList.Add(area);
        }
        offsets[0] = cch;
    }

    internal virtual String ReadCurrentStringWithCount(byte[] data, int[] offsets, int count)
    {
        return this.ReadString(this.RecordData, this.ReadOffsets);
    }

    internal virtual String ReadStringWithSize(byte[] data, int[] offsets, int count, int size)
    {
        return this.ReadStringOfLength(this.RecordData, this.ReadOffsets, count);
    }

    /// <summary>
    /// Reads one string that may be split across a record boundary. Its header is a 2-byte
    /// character count and a flag byte, 0 meaning one byte per character. Returns false, stepping
    /// back onto the next id, when the string must continue but the next record has neither id 60
    /// nor id 175. Otherwise offsets[0] ends up just past the string in RecordData.
    /// </summary>
    internal virtual bool ReadScenarioCellValue(int[] offsets, BinaryStreamReader reader, ScenarioInputCell cell)
    {
        int cch = offsets[0];
        int cch2 = 0;
        bool compressed = false;

        // Case 1: the cursor is already at the record end, so the string starts at offset 0 of the
        // next record.
        if (cch >= this.RecordLength)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId == 60 || this.CurrentRecordId == 175)
            {
                this.ReadRecordData(reader, 0);
                cch = 0;
            }
            else
            {
                reader.SeekRelative(-2);
                return false;
            }
        }

        // Case 2: the 3-byte header itself is split. Its bytes are joined in buff, and the
        // characters are read from the next record after the rest of the header.
        if (cch + 3 > this.RecordLength)
        {
            int buffLen = this.RecordLength - cch;
            byte[] buff = new byte[3];
            Array.Copy(this.RecordData, cch, buff, 0, buffLen);
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId == 60 || this.CurrentRecordId == 175)
            {
                this.ReadRecordData(reader, 0);
                cch = 0;
            }
            else
            {
                reader.SeekRelative(-2);
                return false;
            }
            Array.Copy(this.RecordData, 0, buff, buffLen, 3 - buffLen);
            cch = 3 - buffLen;
            cch2 = BitConverter.ToUInt16(buff, 0);
            compressed = buff[2] == 0;

            cell.chrd = StringCodec.acgy(this.RecordData, cch, compressed, cch2);
            // Advances by the decoded length, doubled when characters take two bytes.
            cch += cell.chrd.Length + (compressed ? 0 : cell.chrd.Length);
            offsets[0] = cch;
            return true;
        }

        cch2 = BitConverter.ToUInt16(this.RecordData, cch);
        compressed = this.RecordData[cch + 2] == 0;
        // Header plus characters; for example 5 two-byte characters need 3 + 10 = 13 bytes.
        int rgridNameLen = cch2 + 3 + (compressed ? 0 : cch2);
        // Case 3: the header fits but the characters run over. The whole string is joined in buff,
        // so decoding starts at buff offset 3 and the cursor goes to the end of the string's part
        // in the new record.
        if (cch + rgridNameLen > this.RecordLength)
        {
            int buffLen = this.RecordLength - cch;
            byte[] buff = new byte[rgridNameLen];
            Array.Copy(this.RecordData, cch, buff, 0, buffLen);

            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId == 60 || this.CurrentRecordId == 175)
            {
                this.ReadRecordData(reader, 0);
                cch = 0;
            }
            else
            {
                reader.SeekRelative(-2);
                return false;
            }
            Array.Copy(this.RecordData, 0, buff, buffLen, rgridNameLen - buffLen);
            cch = rgridNameLen - buffLen;

            cell.chrd = StringCodec.acgy(buff, 3, compressed, cch2);
            offsets[0] = cch;
            return true;
        }

        cell.chrd = StringCodec.acgy(this.RecordData, cch + 3, compressed, cch2);
        cch += rgridNameLen;
        offsets[0] = cch;
        return true;
    }

    /// <summary>
    /// Attaches a note record to the comment shape on the current sheet whose id matches the 16-bit
    /// value at offset 6. It does nothing when drawings are filtered out, when the record is
    /// shorter than 8 bytes, or when no comment shape has that id.
    /// </summary>
    internal virtual void ReadComment(BinaryStreamReader reader)
    {
        if ((this.LoadFilter & LoadDataFilterOptions.Drawing) == 0)
        {
            SkipRecord(reader);
            return;
        }

        this.ReadRecordData(reader, 0);
        if (this.RecordLength < 8)
        {
            return;
        }

        Comment comment;
        Shape shape;
        int cch;

        int id = BitConverter.ToUInt16(this.RecordData, 6);
        shape = null;
        foreach (Shape candidate in CurrentSheet.ciys)
        {
            if (candidate.ceiz() == id)
            {
                shape = candidate;
                break;
            }
        }
        if (shape == null || !(shape is CommentShape))
        {
            return;
        }
        comment = ((CommentShape)shape).cdji();
        comment.ccwp((int)BitConverter.ToUInt16(this.RecordData, 0));
        comment.ccwq((int)this.RecordData[2]);
        this.CurrentSheet.ciym.ccwu(comment);
        comment.ccwp(true);

        // Text layout: 2-byte character count at 8, flag byte at 10, characters from 11. Flag 0
        // means single-byte ASCII; otherwise UTF-16 with 2 bytes per character.
        cch = BitConverter.ToUInt16(this.RecordData, 8);
        // The check counts one byte per character, so it does not cover UTF-16 text.
        if (11 + cch > this.RecordLength)
        {
            return;
        }
        if (this.RecordData[10] == 0)
        {
            comment.ccwk = Encoding.ASCII.GetString(this.RecordData, 11, cch);
        }
        else
        {
            comment.ccwk = Encoding.Unicode.GetString(this.RecordData, 11, cch * 2);
        }
    }

    /// <summary>
    /// Fills a sheet view from the 10-byte minimum record. Only the first call uses the passed
    /// view; each later call makes a new view, adds it to the host's list and returns it so the
    /// caller can switch to it.
    /// </summary>
    internal virtual SheetViewState ReadSheetView2(BinaryStreamReader reader, SheetViewState view)
    {
        this.PendingCount++;
        if (this.PendingCount > 1)
        { // Some Excel versions write more than one record for a sheet.
            view = new SheetViewState(ActiveWorkbookHost.cbmq);
            ActiveWorkbookHost.cbmq.cixy.Add(view);
        }
        this.ReadRecordData(reader, 10);
        // Only the low 10 bits are kept as option flags; bit 3 of byte 1 also marks page break
        // preview.
        view.OptionFlags = (ushort)(BitConverter.ToUInt16(this.RecordData, 0) & 0x3ff);
        if ((this.RecordData[1] & 0x08) != 0)
        {
            view.ViewKind = ViewType.PageBreakPreview;
        }
        view.FirstVisibleRow = BitConverter.ToUInt16(this.RecordData, 2);
        view.FirstVisibleColumn = this.RecordData[4] & 0xff;

        // Longer records hold a palette index at byte 6 and two zoom values at 10 and 12, and a
        // zero zoom keeps the existing value. Shorter ones may hold RGB at bytes 6..8, which is
        // matched to an index and used only when the result is above 0.
        if (this.RecordLength > 10)
        {
            view.SetTabColorIndex((int)this.RecordData[6]);
            int num = BitConverter.ToUInt16(this.RecordData, 10);
            if (num != 0)
            {
                view.ZoomScales[1] = num;
            }
            num = BitConverter.ToUInt16(this.RecordData, 12);
            if (num != 0)
            {
                view.ZoomScales[0] = num;
            }
        }
        else if (this.RecordData[6] != 0 || this.RecordData[7] != 0 || this.RecordData[8] != 0)
        {
            int fmtIndex = Worksheets.cjes().buln(Color.FromArgb(0, this.RecordData[6], this.RecordData[7], this.RecordData[8]));
            if (fmtIndex > 0)
            {
                view.SetTabColorIndex(fmtIndex);
            }
        }
        return view;
    }

    /// <summary>
    /// Main entry point. It reads workbook records and, when they succeed, maps every sheet to the
    /// internal reference table and reads the sheets. IO and InvalidData errors become a warning,
    /// and the workbook is still normalized with default formats set up. Any other CellsException
    /// is thrown again.
    /// </summary>
    internal virtual void ReadFromStream(Stream stream)
    {
        int i;
        bool needInitDefaultFormats;
        BinaryStreamReader reader = new BinaryStreamReader(stream);
        this.Worksheets.cjex();

        needInitDefaultFormats = false;
        if (!this.KeepRecords)
        {
            ((StyleCollection2)this.Worksheets.cjfi()).InitDefaultStyles();
        }

        try
        {
            if (ReadWorkbookRecords(reader))
            {
                // Counted after the workbook records because reading them can add external links.
                this.ExternalLinkCount = this.workbook.cisl == null ? 0 : this.workbook.cisl.Count;
                this.LastSheetIndex = this.Worksheets.cjfi().yao() - 1;
                int num2 = this.GetOrCreateInternalSupBook();
                for (i = 0; i < this.Worksheets.Count; i++)
                {
                    // Adds one entry per sheet with the same first and last index, pointing at the
                    // internal table index from GetOrCreateInternalSupBook.
                    this.Worksheets.cjev().amyl((ushort)num2, (ushort)i, (ushort)i);
                }
                this.OnEndRecords();
                this.ReadSheets(reader);
            }
            else
            {
                needInitDefaultFormats = true;
            }
        }
        catch (CellsException ex)
        {
            if ((ex.Code == ExceptionType.IO) || (ex.Code == ExceptionType.InvalidData))
            {
                WarningInfo wi = new WarningInfo(ExceptionType.IO, "Invalid Excel file, failed to read!");
                if (workbook.Settings.WarningCallback != null)
                {
                    workbook.Settings.WarningCallback.Warning(wi);
                }
                needInitDefaultFormats = true;
            }
            else
            {
                throw ex;
            }
        }

        // Runs on success and on a failure that became a warning. OnEndRecords then runs again, so
        // an override of it must cope with being called twice.
        this.NormalizeWorkbook(needInitDefaultFormats);
        this.OnEndRecords();
    }

    internal virtual void OnEndRecords()
    {
    }

    /// <summary>
    /// Reads sort settings into the current sheet's sorter. A 16-bit flag word is followed by three
    /// 1-byte key lengths and the key strings; each key is added only when its length is non-zero
    /// and its bytes fit.
    /// </summary>
    internal virtual void ReadSortSettings(BinaryStreamReader reader)
    {
        this.ReadRecordData(reader, 0);

        DataSorter sorter = this.CurrentSheet.cjak();
        // Flag bits: 1 sorts by column, 16 makes the sort case-sensitive, bits 5..9 go to cdcx,
        // and bits 2, 4 and 8 make keys 1, 2 and 3 descending. Example: flags 0x0006 make keys 1
        // and 2 descending and key 3 ascending.
        int cch = 0;

        //args[0]: Sort Options
        short num = BitConverter.ToInt16(this.bwxp(), cch);
        cch += 2;
        sorter.SortLeftToRight = (num & 1) != 0;    //flag to sort by column instead of by row
        sorter.CaseSensitive = (num & 16) != 0;     //flag to sort in case-sensitive mode
        sorter.cdcx = (byte)(num >> 5 & 31);

        int cchKey1 = (int)this.RecordData[cch++];
        int cchKey2 = (int)this.RecordData[cch++];
        int cchKey3 = (int)this.RecordData[cch++];
        if (cchKey1 > 0)
        {
            // The byte at cch is read as a per-key flag, 0 meaning one byte per character, to
            // check that the key fits before decoding it.
            if (cch + (this.RecordData[cch] == 0 ? cchKey1 : cchKey1 * 2) <= this.RecordData.Length)
            {
                string a = StringCodec.acgy(this.RecordData, ref cch, cchKey1);
                DataSorterKey key = new DataSorterKey(sorter)
                {
                    cdea = 0,
                    cdeb = (((num & 2) == 0) ? SortOrder.Ascending : SortOrder.Descending),
                    cdeh = a
                };
                sorter.cddd(key);
            }
        }

        if (cchKey2 > 0)
        {
            if (cch + (this.RecordData[cch] == 0 ? cchKey2 : cchKey2 * 2) <= this.RecordData.Length)
            {
                string b = StringCodec.acgy(this.RecordData, ref cch, cchKey2);
                DataSorterKey key = new DataSorterKey(sorter)
                {
                    cdea = 1,
                    cdeb = (((num & 4) == 0) ? SortOrder.Ascending : SortOrder.Descending),
                    cdeh = b
                };
                sorter.cddd(key);
            }
        }

        if (cchKey3 > 0)
        {
            if (cch + (this.RecordData[cch] == 0 ? cchKey3 : cchKey3 * 2) <= this.RecordData.Length)
            {
                string str3 = StringCodec.acgy(this.RecordData, ref cch, cchKey3);
                DataSorterKey key = new DataSorterKey(sorter)
                {
                    cdea = 2,
                    cdeb = (((num & 8) == 0) ? SortOrder.Ascending : SortOrder.Descending),
                    cdeh = str3
                };
                sorter.cddd(key);
            }
        }
    }

    /// <summary>
    /// Skips whole records until one with the given id is found. It stops just after that id, so
    /// the caller must read the record's length and body next.
    /// </summary>
    private void SkipUntilRecord(ushort recordId, BinaryStreamReader reader)
    {
        while (true)
        {
            this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer);
            if (this.CurrentRecordId != recordId)
            {
                this.RecordLength = reader.ReadUInt16(this.ReadBuffer);
                reader.SeekRelative((int)this.RecordLength);
            }
            else
            {
                break;
            }
        }
    }
}
