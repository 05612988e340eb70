/// <summary>
/// Keeps XMP packages keyed by namespace URI, each wrapped as a metadata property whose descriptor
/// comes from an optional lookup, and records adds, removals and clears in a diagnostic log so
/// pending changes can be detected and later committed. A static ZIP helper supplies path
/// normalisation, little-endian reads, signature scanning in streams, MS-DOS date and time packing,
/// temporary file creation and a retrying read. A PDF hub creates one inspector per section when
/// first needed, assembles inspection packages from their results and caches the packages per
/// section. Rerunning inspectors empties that cache, so the next request rebuilds from fresh
/// results.
/// </summary>
internal sealed class XmpPackageCollection : System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Standards.Xmp.XmpPackage>, System.Collections.IEnumerable
{
    /// <summary>
    /// Maps a namespace URI to the property that wraps that namespace's package; the key is the
    /// package's NamespaceUri at the moment it was stored.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, GalnoRas.Metadata.Common.MetadataProperty> properties;
    /// <summary>
    /// Gets entries for adds of non-empty packages, for removals and for clears; CommitChanges
    /// resets it and HasPendingChanges falls back on it.
    /// </summary>
    private readonly DiagnosticLog log;
    /// <summary>
    /// May be null, in which case CreateProperty builds properties without a descriptor.
    /// </summary>
    private readonly System.Collections.Generic.IDictionary<string, GalnoRas.Metadata.Common.PropertyDescriptor> descriptors;

    public XmpPackageCollection(System.Collections.Generic.IDictionary<string, GalnoRas.Metadata.Common.PropertyDescriptor> descriptors)
    {
        properties = new System.Collections.Generic.Dictionary<string, GalnoRas.Metadata.Common.MetadataProperty>();
        log = new DiagnosticLog();
        this.descriptors = descriptors;
    }

    /// <summary>
    /// Counts namespaces, one per package, not the entries held inside those packages.
    /// </summary>
    public int CountProperties()
    {
        return properties.Count;
    }

    /// <summary>
    /// Sums the property-entry counts of every stored package, so packages holding 3 and 5 entries
    /// give 8; each call walks all packages again.
    /// </summary>
    internal int CountPackages()
    {
        int count = 0;
        foreach (GalnoRas.Metadata.Common.MetadataProperty property in properties.Values)
        {
            count += ToPackage(property).GetPropertyEntries().Count;
        }
        return count;
    }

    /// <summary>
    /// Rejects null and any namespace URI already present, adds a log entry only when the package
    /// already holds items, resets the package's store when the log is enabled, and then stores the
    /// package wrapped as a property.
    /// </summary>
    public void AddPackage(GalnoRas.Metadata.Standards.Xmp.XmpPackage package)
    {
        ArgumentGuard.ThrowIfNull(package, StringTable.GetTagName(-510290532));
        // Duplicates are refused here; UpdatePackage is the route for replacing the package of an
        // existing namespace.
        if (properties.ContainsKey(package.NamespaceUri))
        {
            throw new GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510154821));
        }
        if (package.Count > 0)
        {
            log.AppendLine(package.NamespaceUri, StringTable.GetTagName(-510266285));
        }
        if (log.IsEnabled())
        {
            package.ResetStore();
        }
        properties.Add(package.NamespaceUri, CreateProperty(package.NamespaceUri, new GalnoRas.Metadata.Common.PropertyValue(package)));
    }

    /// <summary>
    /// Removes only when the package stored under that namespace Equals the given one; a different
    /// package under the same URI, or an unknown URI, leaves the collection unchanged without any
    /// error.
    /// </summary>
    public void RemovePackage(GalnoRas.Metadata.Standards.Xmp.XmpPackage package)
    {
        ArgumentGuard.ThrowIfNull(package, StringTable.GetTagName(-510290532));
        if (properties.ContainsKey(package.NamespaceUri))
        {
            if (package.Equals(ToPackage(properties[package.NamespaceUri])))
            {
                RemoveNamespace(package.NamespaceUri);
            }
        }
    }

    /// <summary>
    /// Fills a new array in the dictionary's enumeration order, so changing the array does not
    /// change the collection.
    /// </summary>
    public GalnoRas.Metadata.Standards.Xmp.XmpPackage[] GetPackages()
    {
        GalnoRas.Metadata.Standards.Xmp.XmpPackage[] packages = new GalnoRas.Metadata.Standards.Xmp.XmpPackage[properties.Count];
        int index = 0;
        foreach (GalnoRas.Metadata.Common.MetadataProperty property in properties.Values)
        {
            packages[index] = ToPackage(property);
            index++;
        }
        return packages;
    }

    /// <summary>
    /// Returns null when the namespace is absent; a null URI makes the dictionary's ContainsKey
    /// throw.
    /// </summary>
    public GalnoRas.Metadata.Standards.Xmp.XmpPackage FindPackage(string namespaceUri)
    {
        if (properties.ContainsKey(namespaceUri))
        {
            return ToPackage(properties[namespaceUri]);
        }
        return null;
    }

    /// <summary>
    /// Logs one entry with no namespace before emptying the map, so HasPendingChanges still reports
    /// true after a clear until CommitChanges runs.
    /// </summary>
    public void Clear()
    {
        log.AppendLine(null, StringTable.GetTagName(-510277419));
        properties.Clear();
    }

    /// <summary>
    /// Yields packages lazily; changing the map during enumeration makes the dictionary enumerator
    /// throw.
    /// </summary>
    System.Collections.Generic.IEnumerator<GalnoRas.Metadata.Standards.Xmp.XmpPackage> System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Standards.Xmp.XmpPackage>.GetEnumerator()
    {
        foreach (GalnoRas.Metadata.Common.MetadataProperty property in properties.Values)
        {
            yield return ToPackage(property);
        }
    }

    /// <summary>
    /// The non-generic entry point forwards to the generic enumerator, so both see the same
    /// sequence.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator()
    {
        return ((System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Standards.Xmp.XmpPackage>)this).GetEnumerator();
    }

    /// <summary>
    /// For a known namespace, the wrapper is replaced by a fresh property around the given package,
    /// and the package's store is reset when the log is enabled; this replacement writes no log
    /// entry. An unknown namespace goes through AddPackage, with its duplicate check and logging.
    /// </summary>
    internal void UpdatePackage(GalnoRas.Metadata.Standards.Xmp.XmpPackage package)
    {
        ArgumentGuard.ThrowIfNull(package, StringTable.GetTagName(-510290532));
        if (properties.ContainsKey(package.NamespaceUri))
        {
            properties[package.NamespaceUri] = CreateProperty(package.NamespaceUri, new GalnoRas.Metadata.Common.PropertyValue(package));
            if (log.IsEnabled())
            {
                package.ResetStore();
                return;
            }
        }
        else
        {
            AddPackage(package);
        }
    }

    /// <summary>
    /// Logs only when something was actually removed, so removing an absent URI leaves the log
    /// unchanged.
    /// </summary>
    internal void RemoveNamespace(string namespaceUri)
    {
        if (properties.ContainsKey(namespaceUri))
        {
            properties.Remove(namespaceUri);
            log.AppendLine(namespaceUri, StringTable.GetTagName(-510277377));
        }
    }

    /// <summary>
    /// Resets the store of every package and then empties the log; this is the step that clears
    /// what HasPendingChanges checks.
    /// </summary>
    internal void CommitChanges()
    {
        foreach (GalnoRas.Metadata.Common.MetadataProperty property in properties.Values)
        {
            ToPackage(property).ResetStore();
        }
        log.Reset();
    }

    /// <summary>
    /// Returns true as soon as any package reports changes; otherwise it depends on the log, so an
    /// empty collection whose clear was logged still counts as changed.
    /// </summary>
    internal bool HasPendingChanges()
    {
        foreach (GalnoRas.Metadata.Common.MetadataProperty property in properties.Values)
        {
            if (ToPackage(property).HasChanges())
            {
                return true;
            }
        }
        return log.HasEntries();
    }

    /// <summary>
    /// Hands out the internal dictionary itself, so edits made through it bypass the duplicate
    /// check and the log.
    /// </summary>
    internal System.Collections.Generic.IDictionary<string, GalnoRas.Metadata.Common.MetadataProperty> GetPropertyMap()
    {
        return properties;
    }

    /// <summary>
    /// Unwraps a stored property's value as a package; every property this class stores is built
    /// around one.
    /// </summary>
    private GalnoRas.Metadata.Standards.Xmp.XmpPackage ToPackage(GalnoRas.Metadata.Common.MetadataProperty property)
    {
        return property.Value.ToClass<GalnoRas.Metadata.Standards.Xmp.XmpPackage>();
    }

    /// <summary>
    /// Attaches the descriptor registered under the name when the lookup exists and has that key;
    /// otherwise the property gets no descriptor.
    /// </summary>
    private GalnoRas.Metadata.Common.MetadataProperty CreateProperty(string name, GalnoRas.Metadata.Common.PropertyValue value)
    {
        if (descriptors != null && descriptors.ContainsKey(name))
        {
            return new GalnoRas.Metadata.Common.MetadataProperty(name, value, descriptors[name]);
        }
        return new GalnoRas.Metadata.Common.MetadataProperty(name, value);
    }
}

/// <summary>
/// Stateless helpers for ZIP reading and writing; the cleanup pattern and both encodings are built
/// from table strings once, when the class is first used.
/// </summary>
internal static class ZipUtils
{
    private static System.Text.RegularExpressions.Regex PathCleanupRegex = new System.Text.RegularExpressions.Regex(StringTable.GetTagName(-510160768));
    /// <summary>
    /// GetDefaultBytes encodes with this encoding, while GetDefaultString decodes with the next
    /// one.
    /// </summary>
    private static System.Text.Encoding WriteEncoding = System.Text.Encoding.GetEncoding(StringTable.GetTagName(-510160789));
    private static System.Text.Encoding ReadEncoding = System.Text.Encoding.GetEncoding(StringTable.GetTagName(-510160778));

    /// <summary>
    /// Measures the length through a handle that lets other handles read, write or delete the file
    /// meanwhile; a missing file throws FileNotFoundException with the path as its message.
    /// </summary>
    public static long GetFileLength(string path)
    {
        if (!System.IO.File.Exists(path))
        {
            throw new System.IO.FileNotFoundException(path);
        }
        long length = 0L;
        System.IO.FileShare share = System.IO.FileShare.ReadWrite;
        share |= System.IO.FileShare.Delete;
        using (System.IO.FileStream stream = System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, share))
        {
            length = stream.Length;
        }
        return length;
    }

    /// <summary>
    /// Calls to this method, including evaluation of their arguments, are left out at compile time
    /// unless the NETCF symbol is defined for the calling code.
    /// </summary>
    [System.Diagnostics.Conditional("NETCF")]
    public static void FlushStream(System.IO.Stream stream)
    {
        stream.Flush();
    }

    /// <summary>
    /// When the path starts with the first table string, the first two characters are dropped; then
    /// one table string is substituted for another and the cleanup pattern runs, in that order, so
    /// the pattern sees the substituted text.
    /// </summary>
    private static string SimplifyPath(string path)
    {
        if (path.StartsWith(StringTable.GetTagName(-510160830)))
        {
            path = path.Substring(2);
        }
        path = path.Replace(StringTable.GetTagName(-510160823), StringTable.GetTagName(-510298116));
        path = PathCleanupRegex.Replace(path, StringTable.GetTagName(-510160809));
        return path;
    }

    /// <summary>
    /// Null or empty input comes back unchanged. Otherwise a drive prefix is cut off, backslashes
    /// become forward slashes, leading occurrences of a table string are removed one character per
    /// pass, and SimplifyPath finishes the job; for example C:\dir\file.txt reaches SimplifyPath as
    /// dir/file.txt.
    /// </summary>
    public static string ToZipPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }
        // Checks only for ':' and '\' in the second and third places, so any first character
        // counts as a drive letter.
        if (path.Length >= 3 && path[1] == ':' && path[2] == '\\')
        {
            path = path.Substring(3);
        }
        path = path.Replace('\\', '/');
        while (path.StartsWith(StringTable.GetTagName(-510298116)))
        {
            path = path.Substring(1);
        }
        return SimplifyPath(path);
    }

    internal static byte[] GetBytes(string text, System.Text.Encoding encoding)
    {
        return encoding.GetBytes(text);
    }

    internal static byte[] GetDefaultBytes(string text)
    {
        return GetBytes(text, WriteEncoding);
    }

    internal static string GetDefaultString(byte[] bytes)
    {
        return DecodeBytes(bytes, ReadEncoding);
    }

    internal static string DecodeBytes(byte[] bytes, System.Text.Encoding encoding)
    {
        return encoding.GetString(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Returns 0 when fewer than four bytes can be read, so a real zero and a short read look the
    /// same; the stream has still moved past whatever was read.
    /// </summary>
    internal static int TryReadInt32(System.IO.Stream stream)
    {
        int value = 0;
        try
        {
            value = ReadLittleEndianInt32(stream, StringTable.GetTagName(-510310068));
        }
        catch (StreamReadException)
        {
        }
        return value;
    }

    /// <summary>
    /// Reads a signature; if it equals the first constant, the method looks ahead for the second
    /// constant. Starting at p, the first read ends at p+4 and a seek to p+16 reads there; on a
    /// mismatch it seeks to p+28 and reads; on a further mismatch it seeks back 24 to p+8 and
    /// returns the value read there. A short read keeps the last value read, or 0 if none was read.
    /// </summary>
    internal static int ReadNextSignature(System.IO.Stream stream)
    {
        int signature = 0;
        try
        {
            signature = ReadLittleEndianInt32(stream, StringTable.GetTagName(-510310068));
            if (signature == 134695760)
            {
                stream.Seek(12L, System.IO.SeekOrigin.Current);
                signature = ReadLittleEndianInt32(stream, StringTable.GetTagName(-510310068));
                if (signature != 67324752)
                {
                    stream.Seek(8L, System.IO.SeekOrigin.Current);
                    signature = ReadLittleEndianInt32(stream, StringTable.GetTagName(-510310068));
                    if (signature != 67324752)
                    {
                        stream.Seek(-24L, System.IO.SeekOrigin.Current);
                        signature = ReadLittleEndianInt32(stream, StringTable.GetTagName(-510310068));
                    }
                }
            }
        }
        catch (StreamReadException)
        {
        }
        return signature;
    }

    /// <summary>
    /// Unlike TryReadInt32, a short read here surfaces as StreamReadException, with a different
    /// message format.
    /// </summary>
    internal static int ReadInt32(System.IO.Stream stream)
    {
        return ReadLittleEndianInt32(stream, StringTable.GetTagName(-510160804));
    }

    /// <summary>
    /// Builds the value least significant byte first: bytes 01 02 03 04 give
    /// ((4*256+3)*256+2)*256+1 = 67305985. A Read that returns fewer than four bytes throws, with
    /// the stream position formatted into the message.
    /// </summary>
    private static int ReadLittleEndianInt32(System.IO.Stream stream, string errorFormat)
    {
        byte[] buffer = new byte[4];
        if (stream.Read(buffer, 0, buffer.Length) != buffer.Length)
        {
            throw new StreamReadException(string.Format(errorFormat, stream.Position));
        }
        return ((buffer[3] * 256 + buffer[2]) * 256 + buffer[1]) * 256 + buffer[0];
    }

    /// <summary>
    /// Scans forward from the current position in 64 KiB chunks for the little-endian form of the
    /// signature. On a match it returns the offset from the start and leaves the stream just past
    /// the match; otherwise it rewinds to the start and returns -1.
    /// </summary>
    internal static long FindSignatureOffset(System.IO.Stream stream, int signature)
    {
        long start = stream.Position;
        int bufferSize = 65536;
        // Index 3 holds the low byte, which comes first in little-endian order, so it serves as
        // the quick first test for each buffered byte.
        byte[] signatureBytes = new byte[4];
        signatureBytes[0] = (byte)(signature >> 24);
        signatureBytes[1] = (byte)((signature & 16711680) >> 16);
        signatureBytes[2] = (byte)((signature & 65280) >> 8);
        signatureBytes[3] = (byte)signature;
        byte[] buffer = new byte[bufferSize];
        int read = 0;
        bool found = false;
        do
        {
            read = stream.Read(buffer, 0, buffer.Length);
            if (read == 0)
            {
                break;
            }
            for (int index = 0; index < read; index++)
            {
                if (buffer[index] == signatureBytes[3])
                {
                    long position = stream.Position;
                    // Moves back from the end of the chunk to the candidate byte; a candidate near
                    // the chunk's end is still checked, because TryReadInt32 simply reads on past
                    // the chunk.
                    stream.Seek(index - read, System.IO.SeekOrigin.Current);
                    found = TryReadInt32(stream) == signature;
                    if (found)
                    {
                        break;
                    }
                    // Restores the position after the chunk, so the next Read continues where the
                    // previous one stopped.
                    stream.Seek(position, System.IO.SeekOrigin.Begin);
                }
            }
        }
        while (!found);
        if (!found)
        {
            stream.Seek(start, System.IO.SeekOrigin.Begin);
            return -1L;
        }
        // For example, starting at 100 with a match at index 10 of the first chunk, the check read
        // ends at 114, and 114-100-4 gives 10.
        return stream.Position - start - 4L;
    }

    /// <summary>
    /// UTC values come back unchanged; other values shift by one hour when the current moment and
    /// the given time differ in daylight-saving state, so during summer a winter time loses an
    /// hour.
    /// </summary>
    internal static System.DateTime AdjustDaylightTime(System.DateTime time)
    {
        if (time.Kind == System.DateTimeKind.Utc)
        {
            return time;
        }
        System.DateTime adjusted = time;
        if (System.DateTime.Now.IsDaylightSavingTime() && !time.IsDaylightSavingTime())
        {
            adjusted = time - new System.TimeSpan(1, 0, 0);
        }
        else if (!System.DateTime.Now.IsDaylightSavingTime() && time.IsDaylightSavingTime())
        {
            adjusted = time + new System.TimeSpan(1, 0, 0);
        }
        return adjusted;
    }

    /// <summary>
    /// Unpacks the MS-DOS layout, with the date in the high 16 bits and the time in the low 16: the
    /// year is 1980 plus bits 9-15, month is bits 5-8, day bits 0-4, hour bits 11-15, minute bits
    /// 5-10, and seconds are bits 0-4 doubled. Zero and 65535 yield a fixed default, and any
    /// successful result has Local kind.
    /// </summary>
    internal static System.DateTime FromDosTimestamp(int timestamp)
    {
        if (timestamp == 65535 || timestamp == 0)
        {
            return new System.DateTime(1995, 1, 1, 0, 0, 0, 0);
        }
        // Each short keeps sixteen bits, and the masks below pick only bits 0-15, so sign
        // extension of a negative short never reaches a field.
        short time = (short)timestamp;
        short date = (short)((timestamp & 4294901760L) >> 16);
        int year = 1980 + ((date & 65024) >> 9);
        int month = (date & 480) >> 5;
        int day = date & 31;
        int hour = (time & 63488) >> 11;
        int minute = (time & 2016) >> 5;
        // A seconds field of 29 gives 58; 30 or 31 give 60 or 62, which the carry below turns into
        // the next minute at zero seconds.
        int second = (time & 31) * 2;
        if (second >= 60)
        {
            minute++;
            second = 0;
        }
        if (minute >= 60)
        {
            hour++;
            minute = 0;
        }
        // Each carry happens at most once and stops at the day, so an hour field of 31 becomes the
        // next day at hour 0; a day pushed past the month's end is left to the fallback below.
        if (hour >= 24)
        {
            day++;
            hour = 0;
        }
        System.DateTime result = System.DateTime.Now;
        bool success = false;
        try
        {
            result = new System.DateTime(year, month, day, hour, minute, second, 0);
            success = true;
        }
        catch (System.ArgumentOutOfRangeException)
        {
            // A 1980 stamp with a zero month or day maps to the first of January 1980, keeping the
            // time of day if valid and otherwise using midnight.
            if (year == 1980 && (month == 0 || day == 0))
            {
                try
                {
                    result = new System.DateTime(1980, 1, 1, hour, minute, second, 0);
                    success = true;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    try
                    {
                        result = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
                        success = true;
                    }
                    catch (System.ArgumentOutOfRangeException)
                    {
                    }
                }
            }
            else
            {
                try
                {
                    // Clamps year to 1980-2030, month to 1-12, day to 1-28 so that every month
                    // accepts it, and minute and second to 0-59; the year clamp only matters here,
                    // after the first attempt failed for another field.
                    while (year < 1980)
                    {
                        year++;
                    }
                    while (year > 2030)
                    {
                        year--;
                    }
                    while (month < 1)
                    {
                        month++;
                    }
                    while (month > 12)
                    {
                        month--;
                    }
                    while (day < 1)
                    {
                        day++;
                    }
                    while (day > 28)
                    {
                        day--;
                    }
                    while (minute < 0)
                    {
                        minute++;
                    }
                    while (minute > 59)
                    {
                        minute--;
                    }
                    while (second < 0)
                    {
                        second++;
                    }
                    while (second > 59)
                    {
                        second--;
                    }
                    result = new System.DateTime(year, month, day, hour, minute, second, 0);
                    success = true;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                }
            }
        }
        // When every attempt has failed, the partly adjusted fields go into the message of a
        // DateConversionException.
        if (!success)
        {
            string details = string.Format(StringTable.GetTagName(-510160871), year, month, day, hour, minute, second);
            throw new DateConversionException(string.Format(StringTable.GetTagName(-510158903), details));
        }
        result = System.DateTime.SpecifyKind(result, System.DateTimeKind.Local);
        return result;
    }

    /// <summary>
    /// Packs the reverse layout after converting to local time, where ToLocalTime treats an
    /// Unspecified value as UTC. Seconds are halved, so 59 is stored as 29 and read back as 58, and
    /// the year offset is masked to seven bits.
    /// </summary>
    internal static int ToDosTimestamp(System.DateTime time)
    {
        time = time.ToLocalTime();
        ushort date = (ushort)(time.Day & 31 | time.Month << 5 & 480 | time.Year - 1980 << 9 & 65024);
        ushort clock = (ushort)(time.Second / 2 & 31 | time.Minute << 5 & 2016 | time.Hour << 11 & 63488);
        return date << 16 | clock;
    }

    /// <summary>
    /// Makes up to three attempts, each with a fresh random name; CreateNew fails on an existing
    /// file, and the third IOException goes to the caller. On success both out values refer to the
    /// new file, and the caller must dispose the stream.
    /// </summary>
    public static void CreateTempFile(string directory, out System.IO.Stream stream, out string path)
    {
        for (int attempt = 0; attempt < 3; attempt++)
        {
            try
            {
                path = System.IO.Path.Combine(directory, GenerateTempFileName());
                stream = new System.IO.FileStream(path, System.IO.FileMode.CreateNew);
                return;
            }
            catch (System.IO.IOException)
            {
                if (attempt == 2)
                {
                    throw;
                }
            }
        }
        throw new System.IO.IOException();
    }

    /// <summary>
    /// Takes the first eight characters of a name from Path.GetRandomFileName and wraps them in a
    /// table prefix and suffix.
    /// </summary>
    public static string GenerateTempFileName()
    {
        return StringTable.GetTagName(-510158913) + System.IO.Path.GetRandomFileName().Substring(0, 8) + StringTable.GetTagName(-510158962);
    }

    /// <summary>
    /// Retries only on an IOException with one particular HRESULT, and only when the permission
    /// check reports unrestricted; other HRESULTs are wrapped with the name, and a failed check
    /// rethrows. Waits are 250 + retries*550 ms, from 800 ms on the first retry to 5750 ms on the
    /// tenth; an eleventh failure throws with the name and offset.
    /// </summary>
    internal static int ReadWithRetry(System.IO.Stream stream, byte[] buffer, int offset, int count, string name)
    {
        int read = 0;
        bool done = false;
        int retries = 0;
        do
        {
            try
            {
                read = stream.Read(buffer, offset, count);
                done = true;
            }
            catch (System.IO.IOException exception)
            {
                System.Security.Permissions.SecurityPermission permission = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                if (permission.IsUnrestricted())
                {
                    if (GetHResult(exception) != 2147942433u)
                    {
                        throw new System.IO.IOException(string.Format(StringTable.GetTagName(-510158949), name), exception);
                    }
                    retries++;
                    if (retries > 10)
                    {
                        throw new System.IO.IOException(string.Format(StringTable.GetTagName(-510158992), name, offset), exception);
                    }
                    System.Threading.Thread.Sleep(250 + retries * 550);
                }
                else
                {
                    throw;
                }
            }
        }
        while (!done);
        return read;
    }

    /// <summary>
    /// Casting to uint lets the result be compared against the unsigned constant in ReadWithRetry.
    /// </summary>
    private static uint GetHResult(System.Exception exception)
    {
        return (uint)System.Runtime.InteropServices.Marshal.GetHRForException(exception);
    }
}

/// <summary>
/// Inspectors are created on first need and then kept. Packages stay cached until RunInspectors
/// processes inspectors and empties the cache, so a GetPackage call after RunInspectors reflects
/// the new results.
/// </summary>
internal sealed class PdfInspectionHub
{
    private readonly DocumentContainer document;
    /// <summary>
    /// All has its own cache entry, separate from the entries of individual sections.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<InspectionSection, GalnoRas.Metadata.Formats.Document.PdfInspectionPackage> packages;
    /// <summary>
    /// Null until EnsureInspectors builds it; both public methods call EnsureInspectors before
    /// reading it.
    /// </summary>
    private System.Collections.Generic.Dictionary<InspectionSection, PackageHolderBase> inspectors;

    public PdfInspectionHub(DocumentContainer document)
    {
        this.document = document;
        packages = new System.Collections.Generic.Dictionary<InspectionSection, GalnoRas.Metadata.Formats.Document.PdfInspectionPackage>();
    }

    /// <summary>
    /// Returns the cached package, or builds one: All fills a single package from every inspector,
    /// each named section fills it from its own inspector, and any other value throws before
    /// anything is cached. Building never calls Process; it reads whatever state the inspectors
    /// currently hold.
    /// </summary>
    public GalnoRas.Metadata.Formats.Document.PdfInspectionPackage GetPackage(InspectionSection section)
    {
        if (!packages.ContainsKey(section))
        {
            EnsureInspectors();
            GalnoRas.Metadata.Formats.Document.PdfInspectionPackage package = new GalnoRas.Metadata.Formats.Document.PdfInspectionPackage(this);
            switch (section)
            {
                case InspectionSection.All:
                    foreach (PackageHolderBase inspector in inspectors.Values)
                    {
                        FillPackage(package, inspector);
                    }
                    break;
                case InspectionSection.Annotations:
                case InspectionSection.Attachments:
                case InspectionSection.Bookmarks:
                case InspectionSection.FormFields:
                case InspectionSection.DigitalSignatures:
                    FillPackage(package, inspectors[section]);
                    break;
                default:
                    throw new System.InvalidOperationException();
            }
            packages.Add(section, package);
        }
        return packages[section];
    }

    /// <summary>
    /// Processes the chosen inspectors and then drops every cached package, including those of
    /// other sections; an unsupported section throws before the cache is touched.
    /// </summary>
    public void RunInspectors(InspectionSection section)
    {
        EnsureInspectors();
        switch (section)
        {
            case InspectionSection.All:
                foreach (PackageHolderBase inspector in inspectors.Values)
                {
                    inspector.Process();
                }
                break;
            case InspectionSection.Annotations:
            case InspectionSection.Attachments:
            case InspectionSection.Bookmarks:
            case InspectionSection.FormFields:
            case InspectionSection.DigitalSignatures:
                inspectors[section].Process();
                break;
            default:
                throw new System.InvalidOperationException();
        }
        ClearPackages();
    }

    /// <summary>
    /// Creates all five inspectors at once over the same document on the first call only; later
    /// calls return at once.
    /// </summary>
    private void EnsureInspectors()
    {
        if (inspectors != null)
        {
            return;
        }
        inspectors = new System.Collections.Generic.Dictionary<InspectionSection, PackageHolderBase>
        {
            {
                InspectionSection.Annotations,
                new AnnotationPageCache(document)
            },
            {
                InspectionSection.Attachments,
                new PdfAttachments(document)
            },
            {
                InspectionSection.Bookmarks,
                new BookmarkExtractor(document)
            },
            {
                InspectionSection.FormFields,
                new PdfFormFieldReader(document)
            },
            {
                InspectionSection.DigitalSignatures,
                new DigitalSignatureExtractor(document)
            }
        };
    }

    /// <summary>
    /// Tests the inspector against each inspector type and calls the setter that matches; the tests
    /// are independent, so an inspector fills only the parts its type matches.
    /// </summary>
    private void FillPackage(GalnoRas.Metadata.Formats.Document.PdfInspectionPackage package, PackageHolderBase inspector)
    {
        AnnotationPageCache annotations = inspector as AnnotationPageCache;
        if (annotations != null)
        {
            package.SetAnnotations(annotations.GetAnnotations());
        }
        PdfAttachments attachments = inspector as PdfAttachments;
        if (attachments != null)
        {
            package.SetAttachments(attachments.ExtractAttachments());
        }
        BookmarkExtractor bookmarks = inspector as BookmarkExtractor;
        if (bookmarks != null)
        {
            package.SetBookmarks(bookmarks.GetBookmarks());
        }
        PdfFormFieldReader fields = inspector as PdfFormFieldReader;
        if (fields != null)
        {
            package.SetFields(fields.GetFormFields());
        }
        DigitalSignatureExtractor signatures = inspector as DigitalSignatureExtractor;
        if (signatures != null)
        {
            package.SetDigitalSignatures(signatures.GetDigitalSignatures());
        }
    }

    private void ClearPackages()
    {
        packages.Clear();
    }
}
