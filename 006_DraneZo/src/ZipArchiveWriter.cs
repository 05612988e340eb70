/*
 * Builds a ZIP archive on an OutputStream. WriteEntries writes each entry's local header followed
 * by its data buffer, and WriteLocalHeader also records the values the central directory needs in
 * the shared entries list. WriteCentralDirectory then writes one central header per recorded entry
 * plus the end record, deriving each local header's offset by summing header and data sizes, so it
 * assumes the stream began at offset zero and holds only these headers and buffers. Entries are
 * dynamic objects read and written through StringOps by name and numeric id, and SetMember,
 * GetFlags and Invoke expose the writer, the list and four methods through the same id scheme.
 */
using System;
internal sealed class ZipArchiveWriter : DynamicMemberBase
{
    public OutputStream writer;
    /// <summary>
    /// Records appended by WriteLocalHeader and read by WriteCentralDirectory; it is never cleared
    /// here, so it accumulates across calls until replaced through SetMember.
    /// </summary>
    public ListenerRegistry<object> entries;
    public ZipArchiveWriter(OutputStream imageWriter)
    {
        Initialize(this, imageWriter);
    }
    ///
    /// Object constructor
    ///
    protected static void Initialize(ZipArchiveWriter a, OutputStream b)
    {
        // Used by the constructor to set the output stream and start with an empty record list.
        a.writer = b;
        a.entries = new ListenerRegistry<object>();
    }
    ///
    /// Write time and date
    ///
    public void WriteDosDateTime(DualTimeValue a)
    {
        // Packs the local time into the 16-bit MS-DOS time field: hours in bits 11-15, minutes in
        // 5-10 and seconds/2 in 0-4, so 14:30:45 gives 14<<11 | 30<<5 | 22 = 29654.
        int hours = a.LocalTime.Hour;
        int minutes = a.LocalTime.Minute;
        // Only 5 bits are available, so seconds are kept at two-second resolution and an odd
        // second is rounded down.
        int seconds = a.LocalTime.Second >> 1;
        int timeComponent = hours << 11 | minutes << 5 | seconds;
        this.writer.WriteShort(timeComponent);
        // The date field holds years since 1980 in bits 9-15, the month in bits 5-8 and the day in
        // bits 0-4; a year 20 past 1980 contributes 20<<9 = 10240.
        int year = a.LocalTime.Year - 1980;
        // The -1 + 1 leaves the month value as it is.
        int month = a.LocalTime.Month - 1 + 1;
        int day = a.LocalTime.Day;
        int dateComponent = year << 9 | month << 5 | day;
        this.writer.WriteShort(dateComponent);
    }
    ///
    /// Write a local zip record
    ///
    /// Local record is the following:
    ///
    /// Local record:
    /// local file header signature     4 bytes  (0x04034b50)
    /// version needed to extract       2 bytes
    /// general purpose bit flag        2 bytes
    /// compression method              2 bytes
    /// last mod file time              2 bytes
    /// last mod file date              2 bytes
    /// crc-32                          4 bytes
    /// compressed size                 4 bytes
    /// uncompressed size               4 bytes
    /// file name length                2 bytes
    /// extra field length              2 bytes
    /// file name (variable size)
    /// extra field (variable size)
    ///
    public void WriteLocalHeader(object a)
    {
        // Writes one local header for the dynamic entry object a, first filling in any missing
        // sizes and CRC on a itself, then appends a record of the written values to entries for
        // the central directory.
        OutputStream b = this.writer;
        // Bit 11 (0x0800) marks the name as UTF-8 in the ZIP format; it is set when any extra
        // parameter has Identity 2, a kind that adds no extra-field bytes below.
        Int32 generalPurposeBitFlag = 0;
        if (((ListenerRegistry<object>)ListenerRegistry<object>.CopyFrom<object>((IContainerAccessor)StringOps.GetProperty(a, StringDecoder2.GetString(1579335078), 2135419177, true))) != null)
        {
            LinkedNode4<object> parameters = ((ListenerRegistry<object>)ListenerRegistry<object>.CopyFrom<object>((IContainerAccessor)StringOps.GetProperty(a, StringDecoder2.GetString(1579335078), 2135419177, true))).Head;
            while (parameters != null)
            {
                TypeFactory2 parameter = (TypeFactory2)parameters.Value;
                parameters = parameters.Next;
                if (parameter.Identity == 2)
                {
                    generalPurposeBitFlag |= 0x00000800;
                }
            }
        }
        // Signature, then version needed 0x0014 (2.0) and the flag word, in the order of the
        // layout above.
        b.WriteInt(0x04034b50);
        b.WriteShort(0x0014);
        b.WriteShort(generalPurposeBitFlag);
        // An entry without a data buffer is treated as empty: both sizes and the CRC become 0, the
        // compressed flag false, and a zero-length buffer is stored so that later reads of its
        // length find a buffer.
        if (StringOps.GetProperty(a, StringDecoder2.GetString(1580704294), 1113806378, true) == null)
        {
            StringOps.SetNumber(a, StringDecoder2.GetString(1579329793), 1704429917, 0.0D);
            StringOps.SetNumber(a, StringDecoder2.GetString(1579383712), 197623819, 0.0D);
            OptionalValue<object>.FromObjectAs<Int32>(StringOps.SetProperty(a, StringDecoder2.GetString(1579328590), 1280380019, 0));
            StringOps.ToBoolean(StringOps.SetProperty(a, StringDecoder2.GetString(1579329761), 1742359681, false));
            StringOps.SetProperty(a, StringDecoder2.GetString(1580704294), 1113806378, ByteBuffer.Allocate(0));
        }
        else
        {
            // A CRC is computed only when none was supplied, and only for an uncompressed entry,
            // over its data buffer; a compressed entry without a CRC throws instead, since its
            // buffer holds compressed bytes.
            if (OptionalValue<object>.FromObjectAs<Int32>(StringOps.GetProperty(a, StringDecoder2.GetString(1579328590), 1280380019, true)).HasValue == false)
            {
                if (StringOps.ToBoolean(StringOps.GetProperty(a, StringDecoder2.GetString(1579329761), 1742359681, true)))
                    throw (Exception)WrappedException.Unwrap(StringDecoder2.GetString(1579320785));
                OptionalValue<object>.FromObjectAs<Int32>(StringOps.SetProperty(a, StringDecoder2.GetString(1579328590), 1280380019, Crc32Calculator3.ComputeChecksum((ByteBuffer)StringOps.GetProperty(a, StringDecoder2.GetString(1580704294), 1113806378, true))));
            }
            // For an uncompressed entry the uncompressed size is the buffer length, while a
            // compressed entry keeps the uncompressed size it already carries; the compressed size
            // is always the buffer length, which is also the number of data bytes WriteEntries
            // writes after the header.
            if (StringOps.ToBoolean(StringOps.GetProperty(a, StringDecoder2.GetString(1579329761), 1742359681, true)) == false)
                StringOps.SetNumber(a, StringDecoder2.GetString(1579329793), 1704429917, (Double)((ByteBuffer)StringOps.GetProperty(a, StringDecoder2.GetString(1580704294), 1113806378, true)).Length);
            StringOps.SetNumber(a, StringDecoder2.GetString(1579383712), 197623819, (Double)((ByteBuffer)StringOps.GetProperty(a, StringDecoder2.GetString(1580704294), 1113806378, true)).Length);
        }
        // Compression method 8 (deflate) when the compressed flag is set, otherwise 0 (stored).
        b.WriteShort((StringOps.ToBoolean(StringOps.GetProperty(a, StringDecoder2.GetString(1579329761), 1742359681, true)) ? 0x0008 : 0x00));
        this.WriteDosDateTime((DualTimeValue)StringOps.GetProperty(a, StringDecoder2.GetString(1579330042), 1715516585, true));
        // CRC, compressed size and uncompressed size follow in the header's order; the sizes are
        // held as doubles on the entry and truncated to Int32 here.
        b.WriteInt(StringOps.ToInt32(StringOps.GetProperty(a, StringDecoder2.GetString(1579328590), 1280380019, true)));
        b.WriteInt((Int32)StringOps.GetNumber(a, StringDecoder2.GetString(1579383712), 197623819, true));
        b.WriteInt((Int32)StringOps.GetNumber(a, StringDecoder2.GetString(1579329793), 1704429917, true));
        // The name length written here is the string's character count.
        b.WriteShort(StringOps.ToText(StringOps.GetProperty(a, StringDecoder2.GetString(1580697451), 1648581351, true)).Length);
        // Extra fields are assembled in a separate buffer first because the header needs their
        // total length before the name is written.
        ChunkBuffer extraField = new ChunkBuffer();
        if (((ListenerRegistry<object>)ListenerRegistry<object>.CopyFrom<object>((IContainerAccessor)StringOps.GetProperty(a, StringDecoder2.GetString(1579335078), 2135419177, true))) != null)
        {
            LinkedNode4<object> parameters = ((ListenerRegistry<object>)ListenerRegistry<object>.CopyFrom<object>((IContainerAccessor)StringOps.GetProperty(a, StringDecoder2.GetString(1579335078), 2135419177, true))).Head;
            while (parameters != null)
            {
                TypeFactory2 parameter = (TypeFactory2)parameters.Value;
                parameters = parameters.Next;
                TypeFactory2 dataParam = parameter;
                // Identity 0 copies a raw block as ID, length and data; Identity 1 builds an
                // Info-ZIP Unicode Path field; any other identity adds nothing.
                switch (dataParam.Identity)
                {
                    case 0:
                        Int32 headerId = ((object)dataParam as IntegerEntry).Key;
                        ByteBuffer data = ((object)dataParam as IntegerEntry).Data;
                        extraField.WriteShort(headerId);
                        extraField.WriteShort(data.Length);
                        extraField.WriteBuffer(data);
                        break;
                    case 1:
                        //      Info-ZIP Unicode Path Extra Field (0x7075):
                        string unicodeString = ((object)dataParam as ParameterKey).name;
                        Int32 crc32 = ((object)dataParam as ParameterKey).index;
                        ByteBuffer data1 = ByteBuffer.FromString(unicodeString, null);
                        extraField.WriteShort(0x7075);
                        // The data size counts the version byte and the 4-byte CRC as well as the
                        // name bytes: a name encoding to 10 bytes gives 15, and the whole field
                        // then takes 4 + 15 = 19 bytes.
                        extraField.WriteShort((Int32)(data1.Length + 5)); //Data size
                        extraField.WriteByte(0x01); //Version of this extra field, currently 1
                        // The CRC written is the parameter's index value as supplied; nothing is
                        // computed for it here.
                        extraField.WriteInt(crc32);
                        extraField.WriteBuffer(data1);
                        break;
                }
            }
        }
        //local extra field length
        ByteBuffer localExtraField = extraField.ToBuffer();
        // Extra length, then name, then the extra bytes; the caller writes the entry data right
        // after this header.
        b.WriteShort((Int32)localExtraField.Length);
        b.WriteString(StringOps.ToText(StringOps.GetProperty(a, StringDecoder2.GetString(1580697451), 1648581351, true)), null);
        b.WriteBuffer(localExtraField);
        // These values are read after the adjustments above, so the record holds the CRC and sizes
        // as actually written.
        string fileName = StringOps.ToText(StringOps.GetProperty(a, StringDecoder2.GetString(1580697451), 1648581351, true));
        bool compressed = StringOps.ToBoolean(StringOps.GetProperty(a, StringDecoder2.GetString(1579329761), 1742359681, true));
        int compressedSize = ((ByteBuffer)StringOps.GetProperty(a, StringDecoder2.GetString(1580704294), 1113806378, true)).Length;
        int uncompressedSize = (int)StringOps.GetNumber(a, StringDecoder2.GetString(1579329793), 1704429917, true);
        OptionalValue<int> crc = OptionalValue<object>.FromObjectAs<int>(StringOps.GetProperty(a, StringDecoder2.GetString(1579328590), 1280380019, true));
        DualTimeValue time = (DualTimeValue)StringOps.GetProperty(a, StringDecoder2.GetString(1579330042), 1715516585, true);
        // The object values and the two numbers are stored under ids that WriteCentralDirectory
        // reads back, the numbers being compressed then uncompressed size; the same extra-field
        // bytes are reused in the central header.
        object record = new DynamicObjectMap(new int[] { 4948692, 9342585, 1113806382, 1224700491, 1742359681 }, new object[] { crc.ValueOrNull(), localExtraField, time, fileName, compressed }, new int[] { 1103260498, 1280549057 }, new double[] { compressedSize, uncompressedSize });
        // Every call appends, so writing the same entry twice lists it twice in the central
        // directory.
        this.entries.Add(record);
    }
    ///
    /// Write a central catalogue zip record
    ///
    /// General structure of central record is the following :
    /// Central record:
    ///
    /// central file header signature   4 bytes  (0x02014b50)
    /// version made by                 2 bytes
    /// version needed to extract       2 bytes
    /// general purpose bit flag        2 bytes
    /// compression method              2 bytes
    /// last mod file time              2 bytes
    /// last mod file date              2 bytes
    /// crc-32                          4 bytes
    /// compressed size                 4 bytes
    /// uncompressed size               4 bytes
    /// file name length                2 bytes
    /// extra field length              2 bytes
    /// file comment length             2 bytes
    /// disk number start               2 bytes
    /// internal file attributes        2 bytes
    /// external file attributes        4 bytes
    /// relative offset of local header 4 bytes
    ///
    /// file name (variable size)
    /// extra field (variable size)
    /// file comment (variable size)
    ///
    public void WriteEntries(ListenerRegistry<object> a)
    {
        // Writes every entry in list order as local header plus raw data buffer, then the central
        // directory from the records those headers added.
        LinkedNode4<object> node = a.Head;
        while (node != null)
        {
            object file = node.Value;
            node = node.Next;
            // WriteLocalHeader must run first: it may replace a missing data buffer with an empty
            // one, which the next line then writes.
            WriteLocalHeader(file);
            this.writer.WriteRange((ByteBuffer)StringOps.GetProperty(file, StringDecoder2.GetString(1580704294), 1113806378, true), 0, (Int32)((ByteBuffer)StringOps.GetProperty(file, StringDecoder2.GetString(1580704294), 1113806378, true)).Length);
        }

        WriteCentralDirectory();
    }
    ///
    /// Store zip central directory ready to be written
    ///
    public void WriteCentralDirectory()
    {
        // offset accumulates the central directory's own size, and localHeadersSize the bytes of
        // local headers and data before the current entry, which is that entry's relative offset.
        Int32 offset = 0;
        Int32 localHeadersSize = 0;
        LinkedNode4<object> node = this.entries.Head;
        while (node != null)
        {
            object record = node.Value;
            node = node.Next;
            Int32 fileNameLength = StringOps.ToText(StringOps.GetProperty(record, StringDecoder2.GetString(1580696750), 1224700491, true)).Length;
            Int32 extraFieldLength = (Int32)((ByteBuffer)StringOps.GetProperty(record, StringDecoder2.GetString(1581164618), 9342585, true)).Length;
            this.writer.WriteInt(0x02014b50);
            // Version made by and version needed are both 0x0014, and the flag word is written as
            // 0.
            this.writer.WriteShort(0x0014);
            this.writer.WriteShort(0x0014);
            this.writer.WriteShort(0);
            this.writer.WriteShort((StringOps.ToBoolean(StringOps.GetProperty(record, StringDecoder2.GetString(1579329761), 1742359681, true)) ? 0x0008 : 0x00));
            this.WriteDosDateTime((DualTimeValue)StringOps.GetProperty(record, StringDecoder2.GetString(1580670740), 1113806382, true));
            this.writer.WriteInt((Int32)StringOps.GetNumber(record, StringDecoder2.GetString(1579384030), 4948692, true));
            this.writer.WriteInt((Int32)StringOps.GetNumber(record, StringDecoder2.GetString(1579376371), 1103260498, true));
            this.writer.WriteInt((Int32)StringOps.GetNumber(record, StringDecoder2.GetString(1580717151), 1280549057, true));
            this.writer.WriteShort(fileNameLength);
            this.writer.WriteShort(extraFieldLength);
            // Comment length, disk number start and internal attributes are 0, external attributes
            // 0, then the entry's local header offset.
            this.writer.WriteShort(0);
            this.writer.WriteShort(0);
            this.writer.WriteShort(0);
            this.writer.WriteInt(0);
            this.writer.WriteInt(localHeadersSize);
            this.writer.WriteString(StringOps.ToText(StringOps.GetProperty(record, StringDecoder2.GetString(1580696750), 1224700491, true)), null);
            this.writer.WriteBuffer((ByteBuffer)StringOps.GetProperty(record, StringDecoder2.GetString(1581164618), 9342585, true));
            // Each central header has 46 fixed bytes (22 + 24) plus its name and extra field.
            offset = offset + 22 + 24;
            offset = offset + fileNameLength;
            offset = offset + extraFieldLength;

            // A local header has 30 fixed bytes plus name, extra field and the compressed data
            // after it; a first entry with a 5-character name, no extra field and 100 data bytes
            // sits at offset 0 and moves the next entry to 135, while the central directory grows
            // by 51.
            localHeadersSize = localHeadersSize + 30;
            localHeadersSize = localHeadersSize + fileNameLength;
            localHeadersSize = localHeadersSize + extraFieldLength;
            localHeadersSize = localHeadersSize + (Int32)StringOps.GetNumber(record, StringDecoder2.GetString(1579376371), 1103260498, true);
        }
        // End of central directory record: disk numbers 0, the entry count for this disk and in
        // total, the directory's size, its start right after all local data (hence
        // localHeadersSize), and a zero comment length.
        this.writer.WriteInt(0x06054b50);
        this.writer.WriteShort(0);
        this.writer.WriteShort(0);
        this.writer.WriteShort(this.entries.Count);
        this.writer.WriteShort(this.entries.Count);
        this.writer.WriteInt(offset);
        this.writer.WriteInt(localHeadersSize);
        this.writer.WriteShort(0);
    }

    public override object SetMember(string a, Int32 b, object c, Boolean d)
    {
        // Dynamic setter keyed by numeric id: 111 replaces the output stream and 10018423 the
        // record list, each returning the assigned value; other ids go to the base.
        switch (b)
        {
            case 111:
                this.writer = (OutputStream)c;
                return c;
            case 10018423:
                this.entries = (ListenerRegistry<object>)ListenerRegistry<object>.CopyFrom<object>((IContainerAccessor)c);
                return c;
        }

        return base.SetMember(a, b, c, d);
    }

    public override object GetFlags(string a, Int32 b, Boolean c, Boolean d, Boolean e)
    {
        // Dynamic getter: the four method ids return a TargetMethodBinding carrying that id, the
        // same ids Invoke dispatches, while 111 and 10018423 return the writer and the record
        // list.
        switch (b)
        {
            case 602651410:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579372232), 602651410);
            case 390922496:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579370234), 390922496);
            case 1348037855:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580434468), 1348037855);
            case 1006606992:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579376054), 1006606992);
            case 111:
                return writer;
            case 10018423:
                return entries;
        }

        return base.GetFlags(a, b, c, d, e);
    }

    public override object Invoke(string a, Int32 b, object[] c)
    {
        // Calls the method matching the id, passing the first argument where one is taken; handled
        // calls return null and unknown ids fall through to the base.
        switch (b)
        {
            case 390922496:
                WriteLocalHeader(c[0]);
                break;
            case 602651410:
                WriteCentralDirectory();
                break;
            case 1348037855:
                WriteEntries((ListenerRegistry<object>)ListenerRegistry<object>.CopyFrom<object>((IContainerAccessor)c[0]));
                break;
            case 1006606992:
                WriteDosDateTime((DualTimeValue)c[0]);
                break;
            default:
                return base.Invoke(a, b, c);
        }

        return null;
    }

    public override void SetHandler(DynamicArray<string> a)
    {
        // Adds two member names to the list before the base adds its own.
        a.Add(StringDecoder2.GetString(1580461709));
        a.Add(StringDecoder2.GetString(1580717662));
        base.SetHandler(a);
    }

}
