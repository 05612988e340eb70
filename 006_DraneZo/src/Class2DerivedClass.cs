/*
 * Converts an XML description of numbered objects into text output with a byte-offset table, and
 * also defines a length-prefixed byte record, a fixed-size record reader over a stream, and a
 * visitable group of entry collections. XmlIndexWriter.WriteArchive drives the conversion. It
 * writes a header line, then each object through WriteObject and the recursive WriteValue
 * dispatch, recording where each object starts. After the objects it writes the offset table, a
 * trailer dictionary and the table's own position. The StreamWriter and the raw output stream
 * share one destination, so the writer is flushed before any position is read or any raw bytes are
 * written.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

internal sealed class XmlIndexWriter {
    private StreamWriter writer;
    private Stream output;
    private Stream input;
    /// <summary>
    /// Output position of each object's first line, keyed by object number. WriteArchive fills it
    /// and WriteXrefTable reads it.
    /// </summary>
    private Dictionary<int, long> offsets;
    private Dictionary<int, int> generations;
    /// <summary>
    /// Stays -1 until an object is read, so with no objects the loop in WriteXrefTable writes no
    /// runs.
    /// </summary>
    private int maxObjectNumber = -1;
    public XmlIndexWriter(Stream source, Stream destination) {
        input = source;
        output = destination;
        // The writer buffers text for the same destination as output, so output.Position counts
        // that text only after a flush.
        writer = new StreamWriter(destination);
    }
    public void WriteArchive() {
        offsets = new Dictionary<int, long>();
        generations = new Dictionary<int, int>();
        XmlDocument document = new XmlDocument();
        // With no resolver, loading does not fetch external entities or DTDs referenced by the
        // input.
        document.XmlResolver = null;
        document.Load(input);
        int objectNumber;
        XmlNode header = document.SelectSingleNode(StringDecoder2.GetString(1580720089));
        writer.WriteLine(StringDecoder2.GetString(1580231395) + header.Attributes[StringDecoder2.GetString(1580670036)].Value);
        foreach (XmlNode node in document.SelectNodes(StringDecoder2.GetString(1580955970))) {
            // Flushing first makes output.Position include everything already written, so the
            // recorded offset is where this object begins.
            writer.Flush();
            // int.Parse throws on a non-numeric value, which ends the whole archive. A repeated
            // object number overwrites the earlier offset and generation.
            objectNumber = int.Parse(node.Attributes[StringDecoder2.GetString(1580718051)].Value);
            int generation = int.Parse(node.Attributes[StringDecoder2.GetString(1580956000)].Value);
            if (maxObjectNumber < objectNumber) {
                maxObjectNumber = objectNumber;
            }
            offsets[objectNumber] = output.Position;
            generations[objectNumber] = generation;
            WriteObject(node);
        }
        writer.WriteLine(StringDecoder2.GetString(1580468544));
        writer.Flush();
        {
            // Taken after the flush above, so it is the first byte of the table; the same value is
            // written again after the trailer dictionary.
            long tableOffset = output.Position;
            WriteXrefTable();
            writer.WriteLine(StringDecoder2.GetString(1580248164));
            {
                XmlNode trailer = document.SelectSingleNode(StringDecoder2.GetString(1580956026));
                WriteDictionary(trailer.FirstChild);
                writer.WriteLine(StringDecoder2.GetString(1580248098));
                writer.WriteLine(tableOffset);
                writer.WriteLine(StringDecoder2.GetString(1580248340));
                writer.Flush();
            }
        }
    }
    private void WriteXrefTable() {
        // Entry 0 is forced to offset 0 and generation 65535. It always opens the first run and is
        // the only entry formatted with the first marker string.
        offsets[0] = 0;
        generations[0] = 65535;
        int current = 1;
        int start = 0;
        // Writes each run of consecutive present numbers as a start-and-count line followed by one
        // line per entry. For objects 1, 2 and 4 (max 4), the first run is written as start 0,
        // count 3; the gap loop moves current to 4; the second run is start 4, count 1; current
        // ends at 5 and the loop stops.
        while (current <= maxObjectNumber) {
            while (offsets.ContainsKey(current) && current <= maxObjectNumber) {
                current++;
            }
            writer.WriteLine(string.Format(StringDecoder2.GetString(1580704128), start.ToString(), (current - start).ToString()));
            for (int index = start; index < current; index++) {
                writer.WriteLine(string.Format(StringDecoder2.GetString(1580955907), offsets[index].ToString(), generations[index].ToString(), index == 0 ? StringDecoder2.GetString(1580565539) : StringDecoder2.GetString(1580711603)));
            }
            // Skips absent numbers, stopping at maxObjectNumber, which is always present because
            // it came from a read object.
            while (!offsets.ContainsKey(current) && current < maxObjectNumber) {
                current++;
            }
            start = current;
        }
    }
    private void WriteObject(XmlNode node) {
        string number = node.Attributes[StringDecoder2.GetString(1580718051)].Value;
        string generation = node.Attributes[StringDecoder2.GetString(1580956000)].Value;
        writer.WriteLine(string.Format(StringDecoder2.GetString(1580955963), number, generation));
        // Only the first child of the object element is written, so each object carries a single
        // top-level value.
        WriteValue(node.FirstChild);
        writer.WriteLine(StringDecoder2.GetString(1580249007));
        writer.Flush();
    }
    /// <summary>
    /// Dispatches on the element name. A name that matches no branch writes nothing, so that value
    /// is left out of the output.
    /// </summary>
    private void WriteValue(XmlNode node) {
        string name = node.Name;
        if (name == StringDecoder2.GetString(1580719122)) {
            WriteNumber(node);
        }
        else if (name == StringDecoder2.GetString(1580956101)) {
            WriteArray(node);
        }
        else if (name == StringDecoder2.GetString(1580956127)) {
            WriteBoolean(node);
        }
        else if (name == StringDecoder2.GetString(1580709356)) {
            WriteNull(node);
        }
        else if (name == StringDecoder2.GetString(1581229740)) {
            WriteString(node);
        }
        else if (name == StringDecoder2.GetString(1580696750)) {
            WriteName(node);
        }
        else if (name == StringDecoder2.GetString(1580235422)) {
            WriteDictionary(node);
        }
        else if (name == StringDecoder2.GetString(1580688899)) {
            WriteReference(node);
        }
        else if (name == StringDecoder2.GetString(1580706915)) {
            WriteStream(node);
        }
    }
    private void WriteBoolean(XmlNode node) {
        writer.Write(node.FirstChild.InnerText);
    }
    private void WriteNull(XmlNode node) {
        writer.Write(StringDecoder2.GetString(1580709356));
    }
    private void WriteNumber(XmlNode node) {
        writer.Write(node.FirstChild.InnerText);
    }
    private void WriteName(XmlNode node) {
        writer.Write(StringDecoder2.GetString(1580711127) + node.FirstChild.InnerText);
    }
    private void WriteString(XmlNode node) {
        // A string node with no children writes only the delimiters, as an empty string.
        if (node.FirstChild != null) {
            writer.Write(StringDecoder2.GetString(1580704169) + node.FirstChild.InnerText + StringDecoder2.GetString(1580704161));
        }
        else {
            writer.Write(StringDecoder2.GetString(1580704169) + StringDecoder2.GetString(1580704161));
        }
    }
    private void WriteStream(XmlNode node) {
        // The dictionary comes from the same element; WriteDictionary writes only those children
        // that carry the entry name.
        WriteDictionary(node);
        writer.WriteLine(StringDecoder2.GetString(1580706915));
        // The last child must hold Base64 text, since FromBase64String throws on anything else.
        // The flush keeps buffered text ahead of the raw bytes.
        byte[] content = Convert.FromBase64String(node.LastChild.InnerText);
        writer.Flush();
        output.Write(content, 0, content.Length);
        writer.WriteLine(StringDecoder2.GetString(1580250200));
    }
    private void WriteDictionary(XmlNode node) {
        XmlNode entry = default;
        writer.Write(StringDecoder2.GetString(1580250660));
        foreach (XmlNode child in node.ChildNodes) {
            entry = child;
            // Children with any other name, including text or whitespace nodes, are skipped.
            if (entry.Name != StringDecoder2.GetString(1580956112)) {
                continue;
            }
            // Writes a prefix, the key attribute and a separator, then the value recursively.
            writer.Write(StringDecoder2.GetString(1580666952) + entry.Attributes[StringDecoder2.GetString(1580437557)].Value + StringDecoder2.GetString(1580706615));
            WriteValue(entry.FirstChild);
        }
        writer.Write(StringDecoder2.GetString(1580290562));
        writer.WriteLine();
    }
    private void WriteArray(XmlNode node) {
        XmlNode item = default;
        writer.Write(StringDecoder2.GetString(1580709942));
        // Each child wraps its value, so the value is the child's first child. A separator follows
        // every item, the last one included.
        foreach (XmlNode child in node.ChildNodes) {
            item = child;
            WriteValue(item.FirstChild);
            writer.Write(StringDecoder2.GetString(1580706615));
        }
        writer.Write(StringDecoder2.GetString(1580709332));
        writer.WriteLine();
    }
    private void WriteReference(XmlNode node) {
        writer.Write(string.Format(StringDecoder2.GetString(1580956132), node.Attributes[StringDecoder2.GetString(1580718051)].Value, node.Attributes[StringDecoder2.GetString(1580956000)].Value));
    }
}
internal sealed class ByteBlobRecord : DataBlock7 {
    private ushort flags;
    private ushort length;
    private byte[] data;
    public static String GetTypeName() {
        return StringDecoder2.GetString(1580594359);
    }
    public ushort GetFlags() {
        Load();
        return flags;
    }
    public ushort GetLength3() {
        Load();
        return length;
    }
    public byte GetByte(ushort index) {
        Load();
        // Out-of-range indexes return 0 instead of throwing. With length 0, length - 1 is the int
        // -1, so every index returns 0; with length 3, index 3 returns 0 and index 2 returns
        // data[2].
        if (index > length - 1) {
            return 0;
        }
        return data[index];
    }
    internal override void Initialize(BigEndianReader reader) {
        base.Initialize(reader);
    }
    internal override void LoadFrom(BigEndianReader reader) {
        base.LoadFrom(reader);
        // When GetOwnsSource is false, the fields are read after seeking to GetLength(), in this
        // order: flags, length, then length single bytes. Otherwise they are reset to zero and an
        // empty array.
        if (!GetOwnsSource()) {
            reader.Seek(GetLength());
            flags = reader.ReadUInt16();
            length = reader.ReadUInt16();
            data = new byte[length];
            for (int index = 0; index < length; index++) {
                data[index] = reader.ReadByte();
            }
        }
        else {
            Reset();
        }
    }
    internal override void Serialize(out byte[] buffer, out uint start, out uint count) {
        // Fields are written in the order LoadFrom reads them, and FinishWrite fills the three
        // outputs. The finally blocks dispose the writer before the stream.
        if (GetOwnsSource()) {
            MemoryStream stream = new MemoryStream();
            try {
                FontWriter3 fontWriter = new FontWriter3(stream, true);
                try {
                    fontWriter.WriteUInt16(flags);
                    fontWriter.WriteUInt16(length);
                    for (int index = 0; index < length; index++) {
                        fontWriter.WriteByte(data[index]);
                    }
                    FinishWrite(fontWriter, stream, out buffer, out start, out count);
                }
                finally {
                    ((System.IDisposable)fontWriter).Dispose();
                }
            }
            finally {
                ((System.IDisposable)stream).Dispose();
            }
        }
        else {
            base.Serialize(out buffer, out start, out count);
        }
    }
    private void Reset() {
        flags = 0;
        length = 0;
        data = new byte[0];
    }
    internal override void CopyFrom(DataBlock7 source) {
        // A null source is ignored. A source of any other type throws CipherException naming this
        // record type.
        if (source == null) {
            return;
        }
        ByteBlobRecord other = source as ByteBlobRecord;
        if (other == null) {
            throw ExceptionHelper2.CreateException(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { GetTypeName() }));
        }
        flags = other.GetFlags();
        length = other.length;
        // A fresh array is filled, so the two records do not share byte storage.
        data = new byte[other.length];
        Array.Copy(other.data, data, other.length);
    }
}
internal sealed class StreamRecordReader : IByteSink, IDisposable {
    private BitReader3 bitReader;
    private Stream stream;
    private int recordSize;
    public StreamRecordReader(int size, Stream source) {
        recordSize = size;
        // A non-seekable source is copied in 4096-byte chunks into a MemoryStream so the bit
        // reader can seek. The copy leaves that stream at its end, which is why Position is reset
        // below.
        if (!source.CanSeek) {
            stream = new MemoryStream();
            byte[] chunk = new byte[4096];
            int read;
            while ((read = source.Read(chunk, 0, chunk.Length)) > 0) {
                stream.Write(chunk, 0, read);
            }
        }
        else {
            // A seekable source is used as is, so Dispose also disposes the caller's stream.
            stream = source;
        }
        bitReader = new BitReader3(stream);
        bitReader.Position = 0;
    }
    public void ReadBit(byte[] target) {
        // Reads one record of recordSize and copies it into target, which must be at least as long
        // as the record.
        byte[] record = bitReader.ReadBitArray(recordSize);
        for (int index = 0; index < record.Length; index++) {
            target[index] = record[index];
        }
    }
    public void ReadBits(byte[] target, int count) {
        int position = 0;
        for (int index = 0; index < count; index++) {
            // Reads count records but keeps only the first byte of each, packed into target from
            // index 0.
            byte[] record = bitReader.ReadBitArray(recordSize);
            target[position++] = record[0];
        }
    }
    public void ReadRemainder(byte[] target, out int count) {
        byte[] buffer = target;
        buffer[0] = (byte)stream.ReadByte();
        count = 7;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool CanRead() {
        return bitReader.CanRead;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool CanSeek() {
        return bitReader.CanSeek;
    }
    public void Rewind() {
        bitReader.Seek(0, SeekOrigin.Begin);
    }
    public void SkipBits(int count) {
        // Skips whole records by seeking count * recordSize bytes from the current position.
        bitReader.Seek(count * recordSize, SeekOrigin.Current);
    }
    /// <summary>
    /// Each field is set to null after disposal, so a second call does nothing.
    /// </summary>
    public void Dispose() {
        if (bitReader != null) {
            bitReader.Dispose();
            bitReader.Close();
            bitReader = null;
        }
        if (stream != null) {
            stream.Dispose();
            stream.Close();
            stream = null;
        }
    }
}
internal sealed class ItemGroup2 : IVisitorTarget {
    private bool active;
    private short level;
    private List<EntryCollection6> items = new List<EntryCollection6>();
    public ItemGroup2() : base() {
    }
    /// <summary>
    /// Returns the live list, so changes made by callers apply to this group.
    /// </summary>
    public List<EntryCollection6> GetItems() {
        return items;
    }
    public bool GetActive() {
        return active;
    }
    public void SetActive(bool value) {
        active = value;
    }
    public short GetLevel() {
        return level;
    }
    public void SetLevel(short value) {
        level = value;
    }
    public void Accept(IVisitor5 visitor) {
        visitor.Visit(this);
    }
}
