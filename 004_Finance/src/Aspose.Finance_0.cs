/*
 * Serializes a report manifest to XML, wraps a stream to count and checksum the bytes that pass
 * through it, and reads and writes a sector-based compound file made of a header, a sector table
 * (FAT), a mini sector table, a mini stream and a directory. ReportXmlWriter walks the builder's
 * column entries and the session's context flags in a fixed order to emit one XML document.
 * CompoundFile either loads a stream into its directory and a tree of ArchiveReader storages, or
 * writes such a tree back as sector chains, then writes the tables and finally the header.
 * DimensionMemberItem resolves display text for a dimension member from label dictionaries.
 * ElementCatalog maps case-insensitive names and aliases onto a static table of typed fields and
 * creates each property lazily on first access.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Finance.Xbrl;

/// <summary>
/// Writes one XML document from a ManifestBuilder; both fields are set once in the constructor and
/// only read afterwards.
/// </summary>
internal sealed class ReportXmlWriter {
private DocumentSession session;
private ManifestBuilder builder;
/// <summary>
/// The session is taken from the builder's model, so the context and items read here belong to the
/// same model whose entries are written as columns.
/// </summary>
internal ReportXmlWriter(ManifestBuilder manifestBuilder) {
    this.builder = manifestBuilder;
    this.session = manifestBuilder.model;
}
/// <summary>
/// The sections are written in a fixed order (header, document info, layout, columns, settings)
/// inside one root element. The writer is flushed but not closed, so the caller still owns it.
/// </summary>
internal void WriteDocument(XmlTextWriter xmlW) {
    xmlW.WriteStartDocument(true);
    xmlW.WriteStartElement(StringTable2.fmp(1901542811));
    // NumberFormatter.eer chooses which of two values is written for the same attribute name.
    if (NumberFormatter.eer) {
        xmlW.WriteAttributeString(StringTable2.fmp(1901549226), NumberFormatter.eet);
    }
    else {
        xmlW.WriteAttributeString(StringTable2.fmp(1901549226), NumberFormatter.eeu);
    }
    // This overload takes a prefix, a local name, a null namespace and a value, so the root gets a
    // second, prefixed attribute next to the plain one above.
    xmlW.WriteAttributeString(StringTable2.fmp(1901549226), StringTable2.fmp(1901528577), (string)null, StringTable2.fmp(1901542792));
    this.WriteHeader(xmlW);
    this.WriteDocumentInfo(xmlW);
    this.WriteLayout(xmlW);
    this.WriteColumns(xmlW);
    this.WriteSettings(xmlW);
    xmlW.WriteEndElement();
    xmlW.WriteEndDocument();
    xmlW.Flush();
}
/// <summary>
/// Each attribute depends on its own context flag, so the element may be written with no attributes
/// at all.
/// </summary>
private void WriteSettings(XmlTextWriter xmlW) {
    xmlW.WriteStartElement(StringTable2.fmp(1901542770));
    // The ati flag selects exactly one of two attributes: the first when it is false, the second
    // when it is true.
    if (!session.GetContext().ati()) {
        xmlW.WriteAttributeString(StringTable2.fmp(1901542753), StringTable2.fmp(1901542764));
    }
    if (session.GetContext().ati()) {
        xmlW.WriteAttributeString(StringTable2.fmp(1901542683), StringTable2.fmp(1901583466));
    }
    if (session.GetContext().ath()) {
        xmlW.WriteAttributeString(StringTable2.fmp(1901542670), StringTable2.fmp(1901582280));
    }
    // When atj is set, three attributes are written together; the last two carry mrh() and mri()
    // converted with ToString.
    if (session.GetContext().atj()) {
        xmlW.WriteAttributeString(StringTable2.fmp(1901542690), StringTable2.fmp(1901583466));
        xmlW.WriteAttributeString(StringTable2.fmp(1901542608), session.GetContext().mrh().ToString());
        xmlW.WriteAttributeString(StringTable2.fmp(1901542597), session.GetContext().mri().ToString());
    }
    if (session.GetContext().atk()) {
        xmlW.WriteAttributeString(StringTable2.fmp(1901542646), StringTable2.fmp(1901542628));
    }
    xmlW.WriteEndElement();
}
/// <summary>
/// Writes one child element per builder entry, in list order. Every entry must be a ColumnBuilder,
/// or the cast throws InvalidCastException.
/// </summary>
private void WriteColumns(XmlTextWriter xmlW) {
    xmlW.WriteStartElement(StringTable2.fmp(1901542545));
    
    // The counter starts at 0 and NextOrderLabel advances it before formatting, so the first
    // column's label is built from 1.
    int order = 0;
    for (int i =0; i< builder.entries.Count; i++) {
        ColumnBuilder column = (ColumnBuilder)builder.entries[i];

        xmlW.WriteStartElement(StringTable2.fmp(1901542556));
        xmlW.WriteAttributeString(StringTable2.fmp(1901547051), column.table.Name());
        string refId = this.NextOrderLabel(ref order, column.table);
        xmlW.WriteAttributeString(StringTable2.fmp(1901542536), refId);
        
        // A visibility attribute is written only for tables that are not visible; a very hidden
        // table replaces the default value with a second one.
        if (!column.table.IsVisible())
        {
            string str1 = StringTable2.fmp(1901542582);
            if (column.table.IsVeryHidden())
                str1 = StringTable2.fmp(1901542565);
            xmlW.WriteAttributeString(StringTable2.fmp(1901542484), str1);
        }
        xmlW.WriteAttributeString(StringTable2.fmp(1901542464), (string) null, column.prefix);
        xmlW.WriteEndElement();
    } 
    xmlW.WriteEndElement();
}

/// <summary>
/// Advances the caller's counter through the ref parameter and returns it formatted by
/// NumberFormatter.eex, so successive calls number the columns in sequence.
/// </summary>
private string NextOrderLabel(ref int nextOrder, Worksheet2 sheet) {
    nextOrder = NextOrder(nextOrder);
    string str = NumberFormatter.eex(nextOrder);
    return str;
}

/// <summary>
/// Returns the first number above order for which IsOrderTaken is false. With IsOrderTaken as
/// shown, 0 gives 1 and 1 gives 2.
/// </summary>
private int NextOrder(int order) {
    int i = order + 1;
    
    while (IsOrderTaken(i))
        i++;
    return i;
}
private bool IsOrderTaken(int order) {
    return false;
}
/// <summary>
/// Writes an outer element with one inner element that holds all the attributes; both are closed at
/// the end.
/// </summary>
private void WriteLayout(XmlTextWriter xmlW) {
    xmlW.WriteStartElement(StringTable2.fmp(1901542477));
    
    xmlW.WriteStartElement(StringTable2.fmp(1901542525));
    // Some flags add their attribute when they are true (atp, ato) and others when they are false
    // (atm, atn, atl).
    if (session.GetContext().atp())
        xmlW.WriteAttributeString(StringTable2.fmp(1901542510), StringTable2.fmp(1901542582));
    if (session.GetContext().ato())
        xmlW.WriteAttributeString(StringTable2.fmp(1901542401), StringTable2.fmp(1901583466));
    if (!session.GetContext().atm())
        xmlW.WriteAttributeString(StringTable2.fmp(1901542449), StringTable2.fmp(1901582280));
    if (!session.GetContext().atn())
        xmlW.WriteAttributeString(StringTable2.fmp(1901542442), StringTable2.fmp(1901582280));
    if (!session.GetContext().atl())
        xmlW.WriteAttributeString(StringTable2.fmp(1901542341), StringTable2.fmp(1901582280));
    // These four attributes are written on every call with fixed values.
    xmlW.WriteAttributeString(StringTable2.fmp(1901542393), StringTable2.fmp(1901542375));
    xmlW.WriteAttributeString(StringTable2.fmp(1901542289), StringTable2.fmp(1901542303));
    xmlW.WriteAttributeString(StringTable2.fmp(1901542281), StringTable2.fmp(1901542331));
    xmlW.WriteAttributeString(StringTable2.fmp(1901542311), StringTable2.fmp(1901542232));
    
    // mrp() is written only when it differs from 600.
    if (session.GetContext().mrp() != 600)
        xmlW.WriteAttributeString(StringTable2.fmp(1901542213), NumberFormatter.eex(session.GetContext().mrp()));
    // When nhd() is nonzero, the first column whose table index equals it supplies its position
    // minus one; a column at position 3 yields 2 before formatting. The loop stops at that match.
    if (session.GetItems().nhd() != 0) {
        for (int i=0; i< builder.entries.Count; i++)
        {
            ColumnBuilder column = (ColumnBuilder) builder.entries[i];
            if (column.table.Index() == session.GetItems().nhd()) {
                xmlW.WriteAttributeString(StringTable2.fmp(1901542258), NumberFormatter.eex(column.position-1));
                break;
            }
        }
    }
    // Unlike the loop above, this one runs for any ngq() of zero or more and has no break, so it
    // writes the attribute for every column whose table index matches.
    if (session.GetItems().ngq() >= 0) {
        for (int i=0; i<builder.entries.Count;i++)
        {
            ColumnBuilder column = (ColumnBuilder) builder.entries[i];
            if (column.table.Index() == session.GetItems().ngq())
                xmlW.WriteAttributeString(StringTable2.fmp(1901542245), NumberFormatter.eex(column.position-1));
        }
    }
    xmlW.WriteEndElement();
    xmlW.WriteEndElement();
}
/// <summary>
/// WriteRaw emits the text without escaping, so the string has to be well-formed markup at this
/// point.
/// </summary>
private void WriteHeader(XmlTextWriter xmlW) {
    xmlW.WriteRaw(StringTable2.fmp(1901542165));
}
/// <summary>
/// Writes one element whose three attributes are each optional.
/// </summary>
private void WriteDocumentInfo(XmlTextWriter xmlW) {
    string itemsText = session.GetItems().ngl();
    xmlW.WriteStartElement(StringTable2.fmp(1901542086));
    if (session.GetContext().mrg())
        xmlW.WriteAttributeString(StringTable2.fmp(1901542137), StringTable2.fmp(1901583466));
    // The attribute is skipped only when ngl() returns null; an empty string is still written.
    if (itemsText != null)
        xmlW.WriteAttributeString(StringTable2.fmp(1901542040), itemsText);
    if (session.GetItems().dwq())
        xmlW.WriteAttributeString(StringTable2.fmp(1901542077), StringTable2.fmp(1901583466));
    xmlW.WriteEndElement();
}
}
/// <summary>
/// Passes reads and writes through to an inner stream and feeds every transferred byte to a
/// Crc32Calculator. That calculator supplies the checksum, the position and the byte count used for
/// the optional read limit. Seeking and resizing are not supported.
/// </summary>
internal sealed class CountingStream2 : Stream, IDisposable
{
    /// <summary>
    /// -99 marks "no limit". The public constructors that take maxLength reject negative values, so
    /// only the constructors without maxLength set this value.
    /// </summary>
    private readonly static long Unlimited = -99L;

    internal Stream InnerStream;

    /// <summary>
    /// One calculator holds both the running checksum and the total byte count, and both reads and
    /// writes add to it.
    /// </summary>
    private Crc32Calculator crc;

    private bool leaveOpen;

    private long limit = -99L;

    /// <summary>
    /// The inner stream stays open by default when this wrapper is closed.
    /// </summary>
    public CountingStream2(Stream stream) : this(true, CountingStream2.Unlimited, stream, null)
    {
    }

    public CountingStream2(Stream stream, bool leaveOpen) : this(leaveOpen, CountingStream2.Unlimited, stream, null)
    {
    }

    /// <summary>
    /// The check runs after the private constructor has stored the values, and any negative
    /// maxLength throws ArgumentException.
    /// </summary>
    public CountingStream2(Stream stream, long maxLength) : this(true, maxLength, stream, null)
    {
        if (maxLength < (long)0)
        {
            throw new ArgumentException(StringTable2.fmp(1901452165));
        }
    }

    public CountingStream2(Stream stream, long maxLength, bool leaveOpen) : this(leaveOpen, maxLength, stream, null)
    {
        if (maxLength < (long)0)
        {
            throw new ArgumentException(StringTable2.fmp(1901452165));
        }
    }

    /// <summary>
    /// A supplied calculator is used as it stands, so bytes it has already counted count toward
    /// maxLength. A null calculator gets a fresh one.
    /// </summary>
    public CountingStream2(Stream stream, long maxLength, bool leaveOpen, Crc32Calculator calculator) : this(leaveOpen, maxLength, stream, calculator)
    {
        if (maxLength < (long)0)
        {
            throw new ArgumentException(StringTable2.fmp(1901452165));
        }
    }

    /// <summary>
    /// All public constructors chain to this one, which stores the values without any check.
    /// </summary>
    private CountingStream2(bool leaveOpen, long maxLength, Stream stream, Crc32Calculator calculator)
    {
        this.InnerStream = stream;
        this.crc = calculator ?? new Crc32Calculator();
        this.limit = maxLength;
        this.leaveOpen = leaveOpen;
    }

    /// <summary>
    /// Total bytes counted so far in both directions, taken from the calculator.
    /// </summary>
    public long GetCounterPosition()
    {
        return crc.GetTotalLength();
    }

    public int GetCounterValue()
    {
        return crc.GetChecksum();
    }
    public bool GetLeaveOpen()
    {
        return this.leaveOpen;
    }

    public void SetLeaveOpen(bool value)
    {
        this.leaveOpen = value;
    }

    /// <summary>
    /// With a limit, the request is cut to the bytes still allowed. For example, limit 100 with 90
    /// already counted and count 50 reads at most 10, and once 100 are counted every call returns
    /// 0.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        int num = count;
        if (this.limit != CountingStream2.Unlimited)
        {
            if (this.crc.GetTotalLength() >= this.limit)
            {
                return 0;
            }
            long remaining = this.limit - this.crc.GetTotalLength();
            if (remaining < (long)count)
            {
                num = (int)remaining;
            }
        }
        // Only the bytes the inner stream actually returned are added to the checksum and the
        // count.
        int num1 = this.InnerStream.Read(buffer, offset, num);
        if (num1 > 0)
        {
            this.crc.UpdateBlock(buffer, offset, num1);
        }
        return num1;
    }

    /// <summary>
    /// Writes ignore the limit. Bytes are counted before the inner write, so they are counted even
    /// if that write then throws.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        if (count > 0)
        {
            this.crc.UpdateBlock(buffer, offset, count);
        }
        this.InnerStream.Write(buffer, offset, count);
    }

    public override bool CanRead
    {
        get
        {
            return this.InnerStream.CanRead;
        }
    }

    /// <summary>
    /// Seeking is refused, so Position can be read but not set.
    /// </summary>
    public override bool CanSeek
    {
        get
        {
            return false;
        }
    }

    public override bool CanWrite
    {
        get
        {
            return this.InnerStream.CanWrite;
        }
    }

    public override void Flush()
    {
        this.InnerStream.Flush();
    }

    /// <summary>
    /// When a limit is set, Length reports the limit rather than the inner stream's length.
    /// </summary>
    public override long Length
    {
        get
        {
            if (this.limit != CountingStream2.Unlimited)
            {
                return this.limit;
            }
            return this.InnerStream.Length;
        }
    }

    /// <summary>
    /// Position is the number of bytes counted, not the inner stream's position.
    /// </summary>
    public override long Position
    {
        get
        {
            return crc.GetTotalLength();
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// The explicit IDisposable implementation routes disposal through Close.
    /// </summary>
    void System.IDisposable.Dispose()
    {
        Close();
        return;
    }

    /// <summary>
    /// The inner stream is closed only when leaveOpen is false, so one inner stream can outlive
    /// several wrappers.
    /// </summary>
    public override void Close()
    {
        base.Close();
        if (!this.leaveOpen)
        {
            this.InnerStream.Close();
        }
    }
}
/// <summary>
/// Holds a single int that starts at 0, with the Value overloads acting as getter and setter.
/// </summary>
internal sealed class SequenceCounter
{
    private int value;
    public SequenceCounter()
    {
    }

    public int Value()
    {
        return this.value;
    }

    public void Value(int num)
    {
        this.value = num;
    }
}
/// <summary>
/// Reads and writes a compound file. Loading fills the header, the FAT, the mini FAT and the
/// directory from a stream, and BuildTree turns the directory into ArchiveReader storages. Saving
/// does the reverse, starting from root.
/// </summary>
internal sealed class CompoundFile
{
    /// <summary>
    /// This is the source stream while loading and the target stream while saving; both paths
    /// replace it.
    /// </summary>
    private Stream stream;

    private FileHeader header;

    private CompoundFileWriter fat;

    private UIntBuffer miniFat;

    private DirectoryTree directory;

    /// <summary>
    /// Holds small streams during a save. During a load it is read from the root entry's chain on
    /// first need.
    /// </summary>
    private MemoryStream miniStream;

    /// <summary>
    /// The storage tree. It is null after loading from a Stream until GetRootStorage builds it.
    /// </summary>
    private ArchiveReader root;

    public CompoundFile(ArchiveReader rootStorage)
    {
        this.root = rootStorage;
    }

    /// <summary>
    /// Starts a new, empty tree whose root storage is created from the given Guid.
    /// </summary>
    public CompoundFile(Guid id) : this(new ArchiveReader(id))
    {
    }

    /// <summary>
    /// Loading from a path builds the tree at once, whereas the Stream constructor leaves that to
    /// GetRootStorage.
    /// </summary>
    public CompoundFile(string path)
    {
        Stream fileStream = File.OpenRead(path);
        {
            this.Load(fileStream);
            this.BuildTree();
        }
    }

    public CompoundFile(Stream source)
    {
        this.Load(source);
    }

    /// <summary>
    /// Peeks at four bytes and restores the position afterwards, so the stream must support reading
    /// and setting Position.
    /// </summary>
    public static bool IsCompoundFile(Stream source)
    {
        long position = source.Position;
        byte[] numArray = new byte[4];
        int num = source.Read(numArray, 0, 4);
        source.Position = position;
        return CompoundFile.HasSignature(numArray, num);
    }

    /// <summary>
    /// Fewer than four bytes is never a match; otherwise the first four bytes must equal the fixed
    /// values 208, 207, 17 and 224.
    /// </summary>
    public static bool HasSignature(byte[] data, int length)
    {
        if (length < 4)
        {
            return false;
        }
        if (data[0] != 208 || data[1] != 207 || data[2] != 17)
        {
            return false;
        }
        return data[3] == 224;
    }

    /// <summary>
    /// Order matters here. The header must exist before the FAT can be read, and the mini FAT is
    /// read with forceLarge so that ReadChain does not touch the directory, which is only read
    /// after it.
    /// </summary>
    private void Load(Stream source)
    {
        this.stream = source;
        this.stream.Position = (long)0;

        this.header = new FileHeader(new BinaryReader(this.stream, UnicodeEncoding.Unicode));

        this.fat = new CompoundFileWriter(this.stream, this.header);
        this.fat.LoadFatSectors();

        this.ValidateFat();

        this.miniFat = new UIntBuffer(this.ReadChain(this.header.Checksum, this.header.GetByteLength(), this.header.GetByteLength(), true));
        this.ReadDirectory();
    }

    /// <summary>
    /// Checks up to the first ten FAT entries and throws when all of them are zero. An empty FAT
    /// skips the loop and throws as well.
    /// </summary>
    private void ValidateFat()
    {
        int num = Math.Min(10, this.fat.Count());
        for (uint i = (uint)0; (long)i < (long)num; i = i + (uint)1)
        {
            if (this.fat[i] != 0)
            {
                return;
            }
        }
        throw new InvalidOperationException(StringTable2.fmp(1901456540));
    }

    public void SaveToFile(string path)
    {
        using (Stream fileStream = File.Create(path))
        {
            this.SaveToStream(fileStream);
        }
    }

    /// <summary>
    /// The save writes every storage and stream first, then the mini stream, the mini FAT, the
    /// directory and the FAT, and the header last, because each later structure needs start sectors
    /// produced by the earlier ones.
    /// </summary>
    public void SaveToStream(Stream target)
    {
        this.stream = target;
        // Writing starts at offset 512, which leaves the first sector free for the header written
        // at the end.
        this.stream.Position = (long)512;

        this.header = new FileHeader();

        this.fat = new CompoundFileWriter(this.stream, this.header);
        this.miniFat = new UIntBuffer();
        this.miniStream = new MemoryStream();
        this.directory = new DirectoryTree();
        this.WriteStorage(this.root, null);
        // When no small streams were written, the header's mini FAT start is set to the
        // end-of-chain value 4294967294 and no mini FAT is written.
        if (this.miniStream.Length <= (long)0)
        {
            this.header.Checksum = (uint)(4294967294L);
        }
        else
        {
            // The mini stream is stored in large sectors, and its start sector and length are
            // recorded on directory entry 0.
            this.directory[0u].Mode = this.WriteChain(this.miniStream, true);
            this.directory[0u].Extra = this.miniStream.Length;
            int num = 0;
            this.header.Checksum = this.WriteChain(this.miniFat.ToStream(), true, out num);
            this.header.BlockCount = num;
        }
        // The directory is written after all data chains so that every entry already carries its
        // start sector.
        this.header.FirstTotal = this.WriteChain(this.directory.nxy(), true);
        // The FAT is saved only after every chain, including the directory's, has added its links.
        this.fat.Save();

        // The header goes back to offset 0; the stream is then left at its end.
        this.stream.Position = (long)0;
        this.header.Save(new BinaryWriter(this.stream, UnicodeEncoding.Unicode));
        this.stream.Position = this.stream.Length;
    }

    /// <summary>
    /// Adds directory entries depth first. A null header means the call is for the root, which gets
    /// a new root entry. Each child is added before its own data or children are written.
    /// </summary>
    private void WriteStorage(ArchiveReader storage, ResourceHeader storageHeader)
    {
        if (storageHeader == null)
        {
            storageHeader = new ResourceHeader(StringTable2.fmp(1901456452), true, storage.glo());
            this.directory.gyr(storageHeader);
        }
        // RootIndex is set only for storages that have children, taking the value gyr() returns
        // after this storage's entry is added and before its first child's.
        if (storage.Count > 0)
        {
            storageHeader.RootIndex = (uint)this.directory.gyr();
        }
        for (int i = 0; i < storage.Count; i++)
        {
            ResourceHeader child;
            // Keys are read with "as string", so a key that is not a string becomes a null name.
            string str = storage.GetKey(i) as string;
            object byIndex = storage.GetByIndex(i);
            if (byIndex is ArchiveReader)
            {
                ArchiveReader subStorage = byIndex as ArchiveReader;
                child = new ResourceHeader(str, false, subStorage.glo());
                this.directory.gyr(child);
                this.WriteStorage(subStorage, child);
            }
            else if (byIndex is Stream)
            {
                Stream entryStream = (Stream)byIndex;
                child = new ResourceHeader(str, EntryType.Stream, entryStream.Length);
                this.directory.gyr(child);
                // The entry's Mode field receives the chain's start sector; small streams go to
                // the mini stream.
                child.Mode = this.WriteChain(entryStream, false);
            }
            else
            {
                // A storage may hold only ArchiveReader or Stream values; any other value stops
                // the save.
                throw new InvalidOperationException(StringTable2.fmp(1901456503));
            }
            // Every child except the last gets ParentIndex from gyr(), which LoadEntry later
            // follows as another link from that entry.
            if (i < (storage.Count - 1))
            {
                child.ParentIndex = (uint)this.directory.gyr();
            }
        }
    }

    /// <summary>
    /// Appends source as a chain of sectors and returns its first sector. An empty source allocates
    /// nothing and returns the end-of-chain value 4294967294 with sectorCount 0.
    /// </summary>
    private uint WriteChain(Stream source, bool forceLarge, out int sectorCount)
    {
        sectorCount = 0;
        if (source.Length == (long)0)
        {
            return (uint)(4294967294L);
        }
        // Data past the header's size limit, or forced, goes to the main stream in 512-byte
        // sectors tracked by the FAT; anything smaller goes to the mini stream in 64-byte sectors
        // tracked by the mini FAT.
        bool large = (this.header.IsPastLimit(source.Length) ? true : forceLarge);
        uint num;
        UIntBuffer table = (large ? this.fat : this.miniFat);
        Stream target = (large ? this.stream : this.miniStream);
        int sectorSize = (large ? 512 : 64);
        // The first sector comes from the target's current position, so the target must be at the
        // end of data already written.
        uint firstSector = SectorConverter.OffsetToSector(target.Position, large);
        source.Position = (long)0;
        Checks.ewq(source, target);
        Checks.ewq(target, sectorSize);
        sectorCount = Checks.ewq(source.Length, sectorSize);
        // The table receives the next consecutive sector for each sector after the first, then the
        // end marker. For example, a first sector of 5 and three sectors add 6, 7 and then
        // 4294967294.
        for (num = (uint)1; (long)num < (long)sectorCount; num = num + (uint)1)
        {
            table.Add(firstSector + num);
        }
        table.Add((uint)(4294967294L));
        return firstSector;
    }

    private uint WriteChain(Stream source, bool forceLarge)
    {
        int num = 0;
        uint num1 = this.WriteChain(source, forceLarge, out num);
        return num1;
    }

    /// <summary>
    /// Follows the directory chain from header.FirstTotal through the FAT until the end marker.
    /// Visiting more sectors than the FAT has entries means a loop, and the method throws.
    /// </summary>
    private void ReadDirectory()
    {
        this.directory = new DirectoryTree();
        BinaryReader binaryReader = new BinaryReader(this.stream, UnicodeEncoding.Unicode);
        uint num = this.header.FirstTotal;
        int visited = 0;
        while (num != 4294967294L)
        {
            visited++;
            if (visited > this.fat.Count())
            {
                throw new InvalidOperationException(StringTable2.fmp(1901456540));
            }
            // Each directory sector is read as four consecutive entries.
            this.stream.Position = SectorConverter.SectorToOffset(num, true);
            for (int i = 0; i < 4; i++)
            {
                this.directory.gyr(new ResourceHeader(binaryReader));
            }
            num = this.fat[num];
        }
    }

    /// <summary>
    /// Reads a chain into a new MemoryStream of min(length, maxLength) bytes, using the mini stream
    /// or the main stream according to size or forceLarge.
    /// </summary>
    private MemoryStream ReadChain(uint startSector, int length, int maxLength, bool forceLarge)
    {
        maxLength = Math.Min(length, maxLength);
        // A negative size, or a size larger than the whole source stream, is rejected before any
        // buffer is allocated.
        if (maxLength < 0 || (long)maxLength > this.stream.Length)
        {
            throw new InvalidOperationException(StringTable2.fmp(1901456540));
        }
        MemoryStream memoryStream = new MemoryStream(maxLength);
        memoryStream.SetLength((long)maxLength);
        bool large = (forceLarge ? true : this.header.IsPastLimit((long)length));
        if (!large)
        {
            // The first small read loads the mini stream from the root entry's chain, unless that
            // entry's start is 4294967295.
            ResourceHeader item = this.directory[0u];
            if (item.Mode != 4294967295L && this.miniStream == null)
            {
                this.miniStream = this.ReadChain(item.Mode, (int)item.Extra, (int)item.Extra, true);
            }
            // Without a mini stream, or when the header's length is 0, a small read returns an
            // empty stream.
            if (this.header.GetByteLength() == 0 || this.miniStream == null)
            {
                memoryStream.SetLength((long)0);
                return memoryStream;
            }
        }
        int num = 0;
        UIntBuffer table = (large ? this.fat : this.miniFat);
        Stream source = (large ? this.stream : this.miniStream);
        int sectorSize = (large ? 512 : 64);
        // Position is tracked by hand so that the source is repositioned only when the next sector
        // does not follow the previous one.
        long num2 = source.Position;
        uint sector = startSector;
        while (sector != 4294967294L)
        {
            long num3 = SectorConverter.SectorToOffset(sector, large);
            if (num2 != num3)
            {
                source.Position = num2 = num3;
            }
            // Each sector adds at most one sector's worth of bytes. A 150-byte small stream reads
            // 64, 64 and then 22 bytes, and the loop stops early once the requested size is
            // filled.
            int num4 = maxLength - num;
            if (num4 == 0)
            {
                break;
            }
            int num5 = Math.Min(sectorSize, num4);
            source.Read(memoryStream.GetBuffer(), num, num5);
            num = num + num5;
            num2 = num2 + (long)num5;
            sector = table[sector];
        }
        return memoryStream;
    }

    /// <summary>
    /// Unknown names throw; otherwise the entry's data is read in full, from the mini stream or
    /// from large sectors according to its size.
    /// </summary>
    public MemoryStream GetStream(string name)
    {
        ResourceHeader entry = this.directory.gyr(name);
        if (entry == null)
        {
            throw new InvalidOperationException(string.Format(StringTable2.fmp(1901456415), name));
        }
        return this.ReadChain(entry.Mode, (int)entry.Extra, (int)entry.Extra, false);
    }

    /// <summary>
    /// Starts at directory entry 0 with no parent.
    /// </summary>
    private void BuildTree()
    {
        this.LoadEntry(this.directory[0u], null);
    }

    /// <summary>
    /// Walks the directory recursively, turning storage entries into ArchiveReader nodes and stream
    /// entries into MemoryStreams under their parent.
    /// </summary>
    private void LoadEntry(ResourceHeader entry, ArchiveReader parent)
    {
        ResourceHeader child;
        ArchiveReader storage;
        // The IsResolved mark makes each entry load only once, even when several links reach it.
        if (entry.IsResolved)
        {
            return;
        }
        entry.IsResolved = true;
        switch (entry.Kind)
        {
            case EntryType.Empty:
            {
                return;
            }

            case EntryType.Storage:
            case EntryType.Root:
            {
                storage = new ArchiveReader(entry.Identifier);
                // The first Root entry becomes root when none exists yet; every other storage is
                // added to its parent under its name.
                if (entry.Kind != EntryType.Root || this.root != null)
                {
                    parent.glo(entry.Name, storage);
                }
                else
                {
                    this.root = storage;
                }
                // RootIndex leads into this storage's own children, which are loaded with the new
                // storage as their parent.
                child = this.directory.gyr(entry, entry.RootIndex);
                if (child != null)
                {
                    this.LoadEntry(child, storage);
                }
                break;
            }

            case EntryType.Stream:
            {
                // Stream data is read completely into memory when the tree is built.
                parent.glo(entry.Name, this.ReadChain(entry.Mode, (int)entry.Extra, (int)entry.Extra, false));
                break;
            }

            default:
            {
                throw new InvalidOperationException(StringTable2.fmp(1901456420));
            }
        }
        // The Index and ParentIndex links lead to entries on the same level, so they keep the
        // current parent.
        child = this.directory.gyr(entry, entry.Index);
        if (child != null)
        {
            this.LoadEntry(child, parent);
        }
        ResourceHeader sibling = this.directory.gyr(entry, entry.ParentIndex);
        if (sibling != null)
        {
            this.LoadEntry(sibling, parent);
        }
    }

    /// <summary>
    /// True when the directory lookup by name finds an entry.
    /// </summary>
    public bool ContainsEntry(string name)
    {
        return !(this.directory.gyr(name) == null);
    }

    /// <summary>
    /// Builds the tree on first call when it has not been built yet; later calls return the same
    /// root.
    /// </summary>
    public ArchiveReader GetRootStorage()
    {
        if (this.root == null)
        {
            this.BuildTree();
        }
        return this.root;
    }

    internal CompoundFileWriter GetFat()
    {
        return this.fat;
    }
}
/// <summary>
/// Wraps a DimensionMember together with an optional ConceptWeightMap and label. The description is
/// filled only by ResolveLabel.
/// </summary>
internal sealed class DimensionMemberItem : ElementBase
{
    private DimensionMember member;
    private ConceptWeightMap reference;
    private string label;
    private string description;
    public DimensionMemberItem(DimensionMember dimensionMember)
        : base(ElementBase.Zero)
    {
        this.member = dimensionMember;

    }

    public DimensionMember Member()
    {
        return this.member;
    }

    public ConceptWeightMap Reference()
    {
        return this.reference;
    }

    public void Reference(ConceptWeightMap value)
    {
        this.reference = value;
    }

    public string Label()
    {
        return this.label;
    }

    public void Label(string value)
    {
        this.label = value;
    }

    /// <summary>
    /// The description is cleared first and then set from the first source that applies.
    /// </summary>
    public void ResolveLabel(Dictionary<string, string> labels)
    {
        this.description = null;
        if (this.member.IsExplicit)
        {
            // The lookup key is the namespace joined to the name with no separator, so "ns" and
            // "Cash" give "nsCash". When the key is absent, the concept's own label is used.
            string str = this.member.ExplicitMemberConcept.NamespaceUri + this.member.ExplicitMemberConcept.Name;
            if (labels.ContainsKey(str))
            {
                this.description = labels[str];
            }
            else
            {
                this.description = this.member.ExplicitMemberConcept.GetLabel(null);
            }
        }
        else
        {
            // Typed members use the element's text content.
            this.description = this.member.TypedMemberElement.TextContent;
        }
    }

    /// <summary>
    /// Unlike ResolveLabel, this returns the text without storing it, and explicit members go
    /// through XbrlReportBuilder.GetConceptLabel with both dictionaries.
    /// </summary>
    public string ResolveText(Dictionary<string, string> labels, Dictionary<string, string> roleLabels)
    {
        string labelFromLabelLinkbase = null;
        if (this.member.IsExplicit)
        {
            labelFromLabelLinkbase = XbrlReportBuilder.GetConceptLabel(this.member.ExplicitMemberConcept, labels, roleLabels);
        }
        else
        {
            labelFromLabelLinkbase = this.member.TypedMemberElement.TextContent;
        }
        return labelFromLabelLinkbase;

    }
    /// <summary>
    /// Returns null until ResolveLabel has run.
    /// </summary>
    public override string GetDescription()
    {
        return this.description;
    }
}
/// <summary>
/// A collection of named properties backed by a static catalog. A property is created with its
/// catalog default the first time it is looked up by name or alias.
/// </summary>
internal sealed class ElementCatalog : NamedItemCollection
{
    /// <summary>
    /// Case-insensitive map from an alias to a catalog name.
    /// </summary>
    private static Hashtable aliases;
    /// <summary>
    /// Each entry records an owning block, an index, a name and a data type.
    /// </summary>
    private static ArrayList fields;
    internal ElementCatalog()
    {
    }
    /// <summary>
    /// Several DocumentSummary entries share index 2, so FindName returns only the first of them
    /// for that index.
    /// </summary>
    static ElementCatalog()
    {
        fields = new ArrayList();
        fields.Add(new TypedDefault(BlockKind.Summary, 2, StringTable2.fmp(1901543747), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.Summary, 3, StringTable2.fmp(1901543759), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.Summary, 4, StringTable2.fmp(1901543805), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.Summary, 5, StringTable2.fmp(1901543784), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.Summary, 6, StringTable2.fmp(1901543705), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.Summary, 7, StringTable2.fmp(1901543686), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.Summary, 8, StringTable2.fmp(1901543735), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.Summary, 9, StringTable2.fmp(1901543721), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.Summary, 10, StringTable2.fmp(1901543644), DataType2.Double));
        fields.Add(new TypedDefault(BlockKind.Summary, 11, StringTable2.fmp(1901543669), DataType2.DateTime));
        fields.Add(new TypedDefault(BlockKind.Summary, 12, StringTable2.fmp(1901543655), DataType2.DateTime));
        fields.Add(new TypedDefault(BlockKind.Summary, 13, StringTable2.fmp(1901543574), DataType2.DateTime));
        fields.Add(new TypedDefault(BlockKind.Summary, 14, StringTable2.fmp(1901543562), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.Summary, 15, StringTable2.fmp(1901543606), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.Summary, 16, StringTable2.fmp(1901543586), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.Summary, 19, StringTable2.fmp(1901543509), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.Summary, 18, StringTable2.fmp(1901543490), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 2, StringTable2.fmp(1901543546), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 2, StringTable2.fmp(1901543531), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 2, StringTable2.fmp(1901543453), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 3, StringTable2.fmp(1901543473), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 4, StringTable2.fmp(1901543484), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 5, StringTable2.fmp(1901543464), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 6, StringTable2.fmp(1901547476), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 7, StringTable2.fmp(1901547463), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 8, StringTable2.fmp(1901547506), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 9, StringTable2.fmp(1901547518), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 10, StringTable2.fmp(1901547411), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 11, StringTable2.fmp(1901547401), DataType2.Boolean));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 14, StringTable2.fmp(1901547449), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 15, StringTable2.fmp(1901547431), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 20, StringTable2.fmp(1901547349), DataType2.String));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 16, StringTable2.fmp(1901547337), DataType2.Boolean));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 17, StringTable2.fmp(1901547389), DataType2.Integer));
        fields.Add(new TypedDefault(BlockKind.DocumentSummary, 23, StringTable2.fmp(1901547286), DataType2.Integer));
        // Alias keys match regardless of letter case.
        aliases = CollectionsUtil.CreateCaseInsensitiveHashtable();
        aliases.Add(StringTable2.fmp(1901547268), StringTable2.fmp(1901543735));
        aliases.Add(StringTable2.fmp(1901547318), StringTable2.fmp(1901543721));
        aliases.Add(StringTable2.fmp(1901547308), StringTable2.fmp(1901543644));
        aliases.Add(StringTable2.fmp(1901547207), StringTable2.fmp(1901543669));
        aliases.Add(StringTable2.fmp(1901547261), StringTable2.fmp(1901543655));
        aliases.Add(StringTable2.fmp(1901547153), StringTable2.fmp(1901543574));
        aliases.Add(StringTable2.fmp(1901547140), StringTable2.fmp(1901543562));
        aliases.Add(StringTable2.fmp(1901547194), StringTable2.fmp(1901543606));
        aliases.Add(StringTable2.fmp(1901547088), StringTable2.fmp(1901543586));
        aliases.Add(StringTable2.fmp(1901547085), StringTable2.fmp(1901543490));
        aliases.Add(StringTable2.fmp(1901547106), StringTable2.fmp(1901543484));
        aliases.Add(StringTable2.fmp(1901547032), StringTable2.fmp(1901543464));
        aliases.Add(StringTable2.fmp(1901547022), StringTable2.fmp(1901547476));
    }
    /// <summary>
    /// Resolves an alias to its catalog name, returns an existing property, or creates one from the
    /// catalog with its default value. A name that is neither present nor in the catalog returns
    /// null.
    /// </summary>
    public override PropertyEntry this[string fieldName]
    {
        get
        {
            Checks.ewq(fieldName, StringTable2.fmp(1901547051));
            string key = (string)ElementCatalog.aliases[fieldName];
            if (key == null)
            {
                key = fieldName;
            }

            // Properties are looked up in the base collection under the resolved name, never under
            // the alias.
            PropertyEntry item = base[key];
            if (item == null)
            {
                TypedDefault field = ElementCatalog.FindField(key);
                if (field != null)
                {
                    item = this.AddItem(field.owner, field.index, field.name, field.GetDefaultValue(), false);
                }
            }
            return item;
        }
    }

    /// <summary>
    /// Each accessor goes through the indexer, so reading a property that was never set creates it
    /// with its default value.
    /// </summary>
    public string Title()
    {
        return this[StringTable2.fmp(1901543805)].ToString();
    }

    public void Title(string value)
    {
        this[StringTable2.fmp(1901543805)].SetValue((object)value);
    }

    public int Scale()
    {
        return this[StringTable2.fmp(1901543586)].GetInt();
    }

    public void Scale(int value)
    {
        this[StringTable2.fmp(1901543586)].SetValue((object)value);
    }

    public int Decimals()
    {
        return this[StringTable2.fmp(1901547389)].GetInt();
    }

    public void Decimals(int value)
    {
        this[StringTable2.fmp(1901547389)].SetValue((object)value);
    }

    public string Unit()
    {
        return this[StringTable2.fmp(1901543705)].ToString();
    }

    public void Unit(string value)
    {
        this[StringTable2.fmp(1901543705)].SetValue((object)value);
    }

    public string Role() { return this[StringTable2.fmp(1901543546)].ToString(); }
    public void Role(string value) { this[StringTable2.fmp(1901543546)].SetValue((object)value); }
    public string Reference() { return this[StringTable2.fmp(1901543531)].ToString(); }
    public void Reference(string value) { this[StringTable2.fmp(1901543531)].SetValue((object)value); }
    public string Language() { return this[StringTable2.fmp(1901543453)].ToString(); }
    public void Language(string value) { this[StringTable2.fmp(1901543453)].SetValue((object)value); }
    public string Authority() { return this[StringTable2.fmp(1901547431)].ToString(); }
    public void Authority(string value) { this[StringTable2.fmp(1901547431)].SetValue((object)value); }
    public string Uri() { return this[StringTable2.fmp(1901547349)].ToString(); }
    public void Uri(string value) { this[StringTable2.fmp(1901547349)].SetValue((object)value); }

    public DateTime StartDate()
    {
        return this[StringTable2.fmp(1901543655)].GetDate();
    }

    public void StartDate(DateTime value)
    {
        this[StringTable2.fmp(1901543655)].SetValue((object)value);
    }

    public string Prefix() { return this[StringTable2.fmp(1901543784)].ToString(); }
    public void Prefix(string value) { this[StringTable2.fmp(1901543784)].SetValue((object)value); }
    public DateTime EndDate() { return this[StringTable2.fmp(1901543669)].GetDate(); }
    public void EndDate(DateTime value) { this[StringTable2.fmp(1901543669)].SetValue((object)value); }
    public string Code() { return this[StringTable2.fmp(1901543735)].ToString(); }
    public void Code(string value) { this[StringTable2.fmp(1901543735)].SetValue((object)value); }
    public DateTime InstantDate() { return this[StringTable2.fmp(1901543574)].GetDate(); }
    public void InstantDate(DateTime value) { this[StringTable2.fmp(1901543574)].SetValue((object)value); }
    public int Sequence() { return this[StringTable2.fmp(1901543464)].GetInt(); }
    public void Sequence(int value) { this[StringTable2.fmp(1901543464)].SetValue((object)value); }
    public string Definition() { return this[StringTable2.fmp(1901547449)].ToString(); }
    public void Definition(string value) { this[StringTable2.fmp(1901547449)].SetValue((object)value); }
    public string Name() { return this[StringTable2.fmp(1901543490)].ToString(); }
    public void Name(string value) { this[StringTable2.fmp(1901543490)].SetValue((object)value); }
    public int Order() { return this[StringTable2.fmp(1901543562)].GetInt(); }
    public void Order(int value) { this[StringTable2.fmp(1901543562)].SetValue((object)value); }
    public int Width() { return this[StringTable2.fmp(1901547476)].GetInt(); }
    public void Width(int value) { this[StringTable2.fmp(1901547476)].SetValue((object)value); }
    public int Depth() { return this[StringTable2.fmp(1901543721)].GetInt(); }
    public void Depth(int value) { this[StringTable2.fmp(1901543721)].SetValue((object)value); }
    internal int Level() { return this[StringTable2.fmp(1901543509)].GetInt(); }
    internal void Level(int value) { this[StringTable2.fmp(1901543509)].SetValue((object)value); }
    public string ElementType() { return this[StringTable2.fmp(1901543759)].ToString(); }
    public void ElementType(string value) { this[StringTable2.fmp(1901543759)].SetValue((object)value); }
    public string Group() { return this[StringTable2.fmp(1901543686)].ToString(); }
    public void Group(string value) { this[StringTable2.fmp(1901543686)].SetValue((object)value); }
    public string Kind() { return this[StringTable2.fmp(1901543747)].ToString(); }
    public void Kind(string value) { this[StringTable2.fmp(1901543747)].SetValue((object)value); }
    public double Weight() { return this[StringTable2.fmp(1901543644)].GetDouble(); }
    public void Weight(double value) { this[StringTable2.fmp(1901543644)].SetValue((object)value); }
    public int Rank() { return this[StringTable2.fmp(1901547286)].GetInt(); }
    public void Rank(int value) { this[StringTable2.fmp(1901547286)].SetValue((object)value); }
    public int Digits() { return this[StringTable2.fmp(1901543606)].GetInt(); }
    public void Digits(int value) { this[StringTable2.fmp(1901543606)].SetValue((object)value); }

    /// <summary>
    /// Returns the name of the first catalog entry whose index and block both match, or null when
    /// none does.
    /// </summary>
    internal static string FindName(int num, BlockKind kind)
    {
        for (int i = 0; i < ElementCatalog.fields.Count; i++)
        {
            TypedDefault field = (TypedDefault)ElementCatalog.fields[i];
            if (field.index == num && field.owner == kind)
            {
                return field.name;
            }
        }
        return null;
    }
    /// <summary>
    /// Matches names case-insensitively and returns the first hit, or null when nothing matches.
    /// </summary>
    private static TypedDefault FindField(string fieldName)
    {
        for (int i = 0; i < ElementCatalog.fields.Count; i = i + 1)
        {
            TypedDefault field = (TypedDefault)ElementCatalog.fields[i];
            if (string.Compare(field.name, fieldName, true) == 0)
            {
                return field;
            }
        }
        return null;
    }

}
