/*
 * Reads ZIP local entries sequentially from a ykp stream. ReadEntries calls ReadLocalHeader until
 * it meets a central directory or end record, then reads each entry's data. For entries whose
 * flags say a data descriptor follows, it inflates the data at once and reads the checksum and
 * lengths that come after it. ReadLocalHeader returns a yhp record keyed by integer hashes, and
 * ReadValue later inflates any entry still marked compressed and stores the result back in place.
 * GetMember, SetMember and InvokeMember expose the reader and the read methods by hash.
 */
using System;

internal sealed class ZipEntryReader : LayoutBase
{
    /// <summary>
    /// Shared by all read methods; each call advances this stream, so headers, data and descriptors
    /// must be read in the order ReadEntries uses.
    /// </summary>
    public ykp Reader;

    public ZipEntryReader(ykp stream)
    {
        SetReader(this, stream);
    }

    protected static void SetReader(ZipEntryReader target, ykp reader)
    {
        target.Reader = reader;
    }

    public static ecu<object> Read(ykp input)
    {
        ZipEntryReader reader = new ZipEntryReader(input);
        return reader.ReadEntries();
    }

    /// <summary>
    /// Returns the stored data as is when the entry's member keyed 1742359681 (isCompressed) is
    /// false. Otherwise it inflates that data into a buffer sized by the length keyed 1704429917
    /// and checks that all input was consumed and exactly that many bytes were produced. It then
    /// rewrites the entry as uncompressed with both lengths equal, so a second call returns the
    /// cached bytes.
    /// </summary>
    public static aaif ReadValue(object entry)
    {
        if (!Formatter.dwhx(Formatter.dwgx(entry, StringDecoder.cnxq(-1297015891), 1742359681, true)))
        {
            return (aaif)Formatter.dwgx(entry, StringDecoder.cnxq(-1297775334), 1113806378, true);
        }

        alr inflater = new alr(new rph<int>(-15, true));
        aaif output = aaif.gseh((int)Formatter.dwgy(entry, StringDecoder.cnxq(-1297016563), 1704429917, true));
        object result = inflater.__n9522131012695115ec3878fb(
            (aaif)Formatter.dwgx(entry, StringDecoder.cnxq(-1297775334), 1113806378, true), 0, output, 0);
        inflater.__n26683e93ce57b4ca8f775252();
        // Fails, naming the entry's file name (key 1648581351), when the result's flag is false or
        // either count disagrees with the input length or the expected output length.
        if (!Formatter.dwhx(Formatter.dwgx(result, StringDecoder.cnxq(-1296762960), 1114501250, true)) ||
            (int)Formatter.dwgy(result, StringDecoder.cnxq(-1297978566), 1269254998, true) !=
            ((aaif)Formatter.dwgx(entry, StringDecoder.cnxq(-1297775334), 1113806378, true)).gsee ||
            (int)Formatter.dwgy(result, StringDecoder.cnxq(-1298030803), 1348037855, true) !=
            (int)Formatter.dwgy(entry, StringDecoder.cnxq(-1297016563), 1704429917, true))
        {
            throw (Exception)ryt.ewyy(Formatter.dwhw(StringDecoder.cnxq(-1297013615),
                Formatter.dwhs(Formatter.dwgx(entry, StringDecoder.cnxq(-1297764613), 1648581351, true))));
        }

        Formatter.dwhx(Formatter.dwgz(entry, StringDecoder.cnxq(-1297015891), 1742359681, false));
        Formatter.dwha(entry, StringDecoder.cnxq(-1296963967), 197623819,
            (double)(int)Formatter.dwgy(entry, StringDecoder.cnxq(-1297016563), 1704429917, true));
        _ = (aaif)Formatter.dwgz(entry, StringDecoder.cnxq(-1297775334), 1113806378, output);
        return (aaif)Formatter.dwgx(entry, StringDecoder.cnxq(-1297775334), 1113806378, true);
    }

    /// <summary>
    /// Decodes MS-DOS packed time, then date: hour in bits 11-15, minute in bits 5-10, seconds/2 in
    /// bits 0-4; year since 1980 in bits 9-15, month in 5-8, day in 0-4. Time 27178 gives 13:17:20,
    /// and the month is passed minus one, so a month field of 1 becomes 0.
    /// </summary>
    public vki ReadDosDateTime()
    {
        int time = Reader.__n6dae48b75bd732ba62da025e();
        int hour = (time >> 11) & 0x1F;
        int minute = (time >> 5) & 0x3F;
        int halfSeconds = time & 0x1F;
        int date = Reader.__n6dae48b75bd732ba62da025e();
        int year = date >> 9;
        int month = (date >> 5) & 0xF;
        int day = date & 0x1F;
        return new vki(year + 1980, month - 1, day, hour, minute, halfSeconds << 1);
    }

    /// <summary>
    /// Parses extraLength bytes of extra-field records, each a 4-byte key/size header plus size
    /// bytes, into dmp entries; the byte count drives the loop, so it ends exactly at zero or
    /// throws.
    /// </summary>
    public ecu<object> ReadExtraFields(int extraLength)
    {
        ecu<object> fields = new ecu<object>();
        while (extraLength > 0)
        {
            // A remainder too short for a header, or a size running past the remainder, throws the
            // same error.
            if (extraLength < 4)
            {
                throw (Exception)ryt.ewyy(StringDecoder.cnxq(-1297013644));
            }

            int key = Reader.__n6dae48b75bd732ba62da025e();
            int size = Reader.__n6dae48b75bd732ba62da025e();
            if (extraLength < 4 + size)
            {
                throw (Exception)ryt.ewyy(StringDecoder.cnxq(-1297013644));
            }

            // Key 28789 with version 1 is split into a 4-byte checksum and a path string of size -
            // 5 bytes; other versions are rebuilt as the version byte plus the remaining size - 1
            // bytes and kept raw.
            if (key == 28789)
            {
                int version = Reader.__nad5a2832af90578a2700e52d();
                if (version != 1)
                {
                    ruh output = new ruh();
                    output.evzq.WriteByte((byte)version);
                    aaif data = Reader.__ne2ba90d06899fff8d86888b0(size - 1);
                    output.evzq.Write(data.gsef, 0, data.gsee);
                    fields.__n533e88281f7f697c7be52da1(dmp.bgar(key, output.__n6f2998487b65411d5eac5938()));
                }
                else
                {
                    int checksum = Reader.__nd97d2e976b3db68e4d826105();
                    string path = Reader.__ne2ba90d06899fff8d86888b0(size - 5)
                        .__n28de4457f4bae74d580aa98c();
                    fields.__n533e88281f7f697c7be52da1(dmp.bgas(path, checksum));
                }
            }
            else
            {
                fields.__n533e88281f7f697c7be52da1(dmp.bgar(key, Reader.__ne2ba90d06899fff8d86888b0(size)));
            }

            extraLength -= 4 + size;
        }

        return fields;
    }

    /// <summary>
    /// Returns null at a central directory header (33639248) or end-of-central-directory record
    /// (101010256), which ends ReadEntries, and throws on any signature other than the local
    /// header's (67324752). The returned record holds fileData as null; ReadEntries fills it.
    /// </summary>
    public object ReadLocalHeader()
    {
        ykp input = Reader;
        int signature = input.__nd97d2e976b3db68e4d826105();
        switch (signature)
        {
            case 33639248:
            case 101010256:
                return null;
            case 67324752:
            {
                // The field before the flags is read and discarded.
                input.__n6dae48b75bd732ba62da025e();
                int flags = input.__n6dae48b75bd732ba62da025e();
                bool isUtf8 = (flags & 0x800) != 0;
                // Only the bits in 0x080E may be set (bits 1-3 and the UTF-8 bit 11); e.g. flags
                // 0x0001 throws.
                if ((flags & 0xF7F1) != 0)
                {
                    throw (Exception)ryt.ewyy(Formatter.dwhw(StringDecoder.cnxq(-1297013713), Formatter.dwhs(flags)));
                }

                int method = input.__n6dae48b75bd732ba62da025e();
                // Method 0 is stored and 8 is deflate; any other method throws.
                bool isCompressed = method != 0;
                if (isCompressed && method != 8)
                {
                    throw (Exception)ryt.ewyy(Formatter.dwhw(StringDecoder.cnxq(-1297013756), Formatter.dwhs(method)));
                }

                vki modified = ReadDosDateTime();
                rph<int> checksum = new rph<int>(input.__nd97d2e976b3db68e4d826105(), true);
                int compressedLength = input.__nd97d2e976b3db68e4d826105();
                int originalLength = input.__nd97d2e976b3db68e4d826105();
                int nameLength = input.__n87472854c0c7cf5bc1abe071();
                int extraLength = input.__n87472854c0c7cf5bc1abe071();
                string fileName = input.__n23dc613f29ebc4ea52afeefa(nameLength, null);
                ecu<object> extraFields = ReadExtraFields(extraLength);
                if (isUtf8)
                {
                    // The UTF-8 marker is added after the parsed extra fields.
                    extraFields.__ne27fd5ee8cf7e13912592a2f(dmp.bgap);
                }

                aaif fileData = null;
                // Bit 3 means the checksum and sizes follow the data, so the checksum is cleared;
                // ReadEntries uses its emptiness to choose the descriptor path.
                if ((flags & 8) != 0)
                {
                    checksum = default(rph<int>);
                }

                // Keys and values are parallel arrays, so key order must match value order; the
                // two numeric keys hold compressedLength and originalLength as doubles.
                int[] keys = new int[6] { 1113806378, 1280380019, 1648581351, 1715516585, 1742359681, 2135419177 };
                object[] values = new object[6] { fileData, checksum.evaa(), fileName, modified, isCompressed, extraFields };
                int[] numberKeys = new int[2] { 197623819, 1704429917 };
                return new yhp(keys, values, numberKeys, new double[2] { compressedLength, originalLength });
            }
            default:
                throw (Exception)ryt.ewyy(StringDecoder.cnxq(-1297013676));
        }
    }

    public ecu<object> ReadEntries()
    {
        ecu<object> entries = new ecu<object>();
        aaif buffer = null;
        while (true)
        {
            object entry = ReadLocalHeader();
            if (entry == null)
            {
                break;
            }

            // With a header checksum present, exactly compressedLength bytes are read raw, and the
            // entry keeps its compressed flag for ReadValue.
            if (rph<object>.euzz<int>(Formatter.dwgx(entry, StringDecoder.cnxq(-1297020937), 1280380019, true)).euzx)
            {
                _ = (aaif)Formatter.dwgz(entry, StringDecoder.cnxq(-1297775334), 1113806378,
                    Reader.__ne2ba90d06899fff8d86888b0(
                        (int)Formatter.dwgy(entry, StringDecoder.cnxq(-1296963967), 197623819, true)));
            }
            else
            {
                if (Formatter.dwhx(Formatter.dwgx(entry, StringDecoder.cnxq(-1297015891), 1742359681, true)))
                {
                    // Without header sizes the compressed length is unknown, so the data is
                    // inflated straight from the stream in 64 KiB chunks; the buffer is allocated
                    // once and reused for later entries.
                    int bufferSize = 65536;
                    if (buffer == null)
                    {
                        buffer = aaif.gseh(bufferSize);
                    }

                    ruh output = new ruh();
                    dho inflater = new dho(Reader, new rph<bool>(false, true), new rph<bool>(false, true));
                    int read;
                    do
                    {
                        // A read shorter than the buffer ends the loop; a count below 0 or above
                        // the buffer length throws.
                        read = inflater.__na1374dfc702f407e93c4822c(buffer, 0, bufferSize);
                        if (read < 0 || read > buffer.gsee)
                        {
                            throw (Exception)ryt.ewyy(wfz.fvhe);
                        }

                        output.evzq.Write(buffer.gsef, 0, read);
                    } while (read >= bufferSize);

                    _ = (aaif)Formatter.dwgz(entry, StringDecoder.cnxq(-1297775334), 1113806378,
                        output.__n6f2998487b65411d5eac5938());
                }
                else
                {
                    _ = (aaif)Formatter.dwgz(entry, StringDecoder.cnxq(-1297775334), 1113806378,
                        Reader.__ne2ba90d06899fff8d86888b0(
                            (int)Formatter.dwgy(entry, StringDecoder.cnxq(-1296963967), 197623819, true)));
                }

                rph<object>.euzz<int>(Formatter.dwgz(entry, StringDecoder.cnxq(-1297020937), 1280380019,
                    Reader.__nd97d2e976b3db68e4d826105()));
                // 134695760 is the optional data-descriptor signature; when it was read in place
                // of the checksum, the next 4 bytes are the checksum.
                if (Formatter.dwhd(Formatter.dwgx(entry, StringDecoder.cnxq(-1297020937), 1280380019, true), 134695760))
                {
                    rph<object>.euzz<int>(Formatter.dwgz(entry, StringDecoder.cnxq(-1297020937), 1280380019,
                        Reader.__nd97d2e976b3db68e4d826105()));
                }

                // Next the two descriptor lengths are read. Afterwards both length members hold
                // the second value and the entry is marked uncompressed, since its data was
                // already expanded or stored.
                Formatter.dwha(entry, StringDecoder.cnxq(-1296963967), 197623819, (double)Reader.__nd97d2e976b3db68e4d826105());
                Formatter.dwha(entry, StringDecoder.cnxq(-1297016563), 1704429917, (double)Reader.__nd97d2e976b3db68e4d826105());
                Formatter.dwha(entry, StringDecoder.cnxq(-1296963967), 197623819,
                    (double)(int)Formatter.dwgy(entry, StringDecoder.cnxq(-1297016563), 1704429917, true));
                Formatter.dwhx(Formatter.dwgz(entry, StringDecoder.cnxq(-1297015891), 1742359681, false));
            }

            entries.__n533e88281f7f697c7be52da1(entry);
        }

        return entries;
    }

    /// <summary>
    /// Hash 105 is the Reader member; any other hash goes to the base class.
    /// </summary>
    public override object SetMember(string identifier, int hash, object value, bool throwOnError)
    {
        if (hash == 105)
        {
            this.Reader = (ykp)value;
            return value;
        }

        return base.SetMember(identifier, hash, value, throwOnError);
    }

    /// <summary>
    /// Method hashes return a zcf bound to this reader with the decoded name and hash, which
    /// InvokeMember later dispatches; hash 105 returns the stream itself.
    /// </summary>
    public override object GetMember(string ident, int hash, bool getValue, bool setValue,
        bool isCaseSensitive)
    {
        switch (hash)
        {
            case 103536617:
                return new zcf(this, StringDecoder.cnxq(-1296962789), 103536617);
            case 648014195:
                return new zcf(this, StringDecoder.cnxq(-1296958553), 648014195);
            case 1237092601:
                return new zcf(this, StringDecoder.cnxq(-1297021546), 1237092601);
            case 105:
                return this.Reader;
            case 1269254998:
                return new zcf(this, StringDecoder.cnxq(-1297978566), 1269254998);
            default:
                return base.GetMember(ident, hash, getValue, setValue, isCaseSensitive);
        }
    }

    /// <summary>
    /// Dispatches on hash; ReadExtraFields takes its length from the first argument via
    /// Formatter.dwhg.
    /// </summary>
    public override object InvokeMember(string name, int hash, object[] args)
    {
        switch (hash)
        {
            case 1269254998:
                return ReadEntries();
            case 103536617:
                return ReadLocalHeader();
            case 648014195:
                return ReadExtraFields(Formatter.dwhg(args[0]));
            case 1237092601:
                return ReadDosDateTime();
            default:
                return base.InvokeMember(name, hash, args);
        }
    }

    /// <summary>
    /// Adds one decoded member name before the base class adds its own.
    /// </summary>
    public override void WriteMembers(ObjectList<string> props)
    {
        props.dwnh(StringDecoder.cnxq(-1297808159));
        base.WriteMembers(props);
    }
}
