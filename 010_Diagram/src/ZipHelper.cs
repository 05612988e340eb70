/*
 * Static helpers for reading and writing ZIP-style data. They cover file length with permissive
 * sharing, entry name normalization, and string conversion with two encodings chosen at type
 * initialization. They also read little-endian 32-bit values, search a stream for a 4-byte value,
 * pack and unpack MS-DOS date/time values, create uniquely named temporary files, and retry reads
 * that hit a lock violation. The signature helpers share ReadInt32 and its ReaderException2; the
 * Try variants swallow that exception and return 0.
 */
#pragma warning disable 0169, 1591

using System;
using System.IO;
using System.Text;
using Aspose.Diagram;

internal static class ZipHelper
{
    /// <summary>
    /// Compared with the HRESULT from GetHResult in ReadWithRetry; only this code leads to a retry.
    /// </summary>
    private const uint ERROR_LOCK_VIOLATION = 2147942433u;

    /// <summary>
    /// Both encodings are looked up once, when the type initializes, by names from the string
    /// table. bytesEncoding serves GetDefaultBytes and stringEncoding serves GetDefaultString, so a
    /// round trip uses two encodings that may differ.
    /// </summary>
    private static System.Text.Encoding bytesEncoding = System.Text.Encoding.GetEncoding(StringTable.GetString2(-231380376));
    private static System.Text.Encoding stringEncoding = System.Text.Encoding.GetEncoding(StringTable.GetString2(-231380355));

    /// <summary>
    /// Returns the length of the specified file.
    /// </summary>
    public static long GetFileLength(string file)
    {
        // A missing file throws before any open is attempted, with the path as the message.
        if (!File.Exists(file))
        {
            throw new FileNotFoundException(file);
        }

        long s = 0;

        // ReadWrite plus Delete sharing lets the length be read while other handles are writing to
        // or deleting the file.
        var sh = FileShare.ReadWrite;
        sh |= FileShare.Delete;

        using (FileStream tmpStream = File.Open(file, System.IO.FileMode.Open, FileAccess.Read, sh))
        {
            s = tmpStream.Length;
        }

        return s;
    }

    /// <summary>
    /// Because of Conditional, calls to this method, including evaluation of the argument, are
    /// dropped at compile time unless NETCF is defined where the call is compiled.
    /// </summary>
    [System.Diagnostics.Conditional("NETCF")]
    public static void FlushStream(System.IO.Stream tmpStream)
    {
        tmpStream.Flush();
    }

    public static string NormalizeEntryName(string p)
    {
        // Null or empty names come back unchanged. A name like C:\dir\a.txt loses C:\ and becomes
        // dir/a.txt before the prefix loop.
        if (string.IsNullOrEmpty(p))
        {
            return p;
        }

        // trim off volume letter, colon, and leading \
        if (p.Length >= 3 && p[1] == ':' && p[2] == '\\')
        {
            p = p.Substring(3);
        }

        // swap slashes
        p = p.Replace('\\', '/');
        // Strips one leading character per pass for as long as p starts with the table string.
        while (p.StartsWith(StringTable.GetString2(-231419428)))
        {
            p = p.Substring(1);
        }

        return p;
    }

    internal static byte[] GetBytes(string s, System.Text.Encoding e)
    {
        byte[] _b = e.GetBytes(s);
        return _b;
    }

    internal static byte[] GetDefaultBytes(string s)
    {
        return GetBytes(s, bytesEncoding);
    }

    internal static string GetDefaultString(byte[] b)
    {
        return DecodeString(b, stringEncoding);
    }

    internal static string DecodeString(byte[] b, System.Text.Encoding e)
    {
        string s = e.GetString(b, 0, b.Length);
        return s;
    }

    /// <summary>
    /// Returns 0 instead of throwing when the read returns fewer than 4 bytes; the stream has still
    /// advanced past whatever was read.
    /// </summary>
    internal static int TryReadSignature(System.IO.Stream s)
    {
        int n = 0;
        try
        {
            n = ReadInt32(s, StringTable.GetString2(-231380367));
        }
        catch (ReaderException2)
        {
        }

        return n;
    }

    internal static int TryReadLocalHeaderSignature(System.IO.Stream s)
    {
        int n = 0;
        try
        {
            n = ReadInt32(s, StringTable.GetString2(-231380367));
            // If the first value equals 134695760, two later positions are tried for 67324752.
            // Starting at position P, the reads land at P+16 and then P+28; if neither matches,
            // the seek of -24 goes back to P+8 and that value is returned whatever it is.
            if (n == 134695760)
            {
                s.Seek(12, System.IO.SeekOrigin.Current);
                n = ReadInt32(s, StringTable.GetString2(-231380367));
                if (n != 67324752)
                {
                    s.Seek(8, System.IO.SeekOrigin.Current);
                    n = ReadInt32(s, StringTable.GetString2(-231380367));
                    if (n != 67324752)
                    {
                        s.Seek(-24, System.IO.SeekOrigin.Current);
                        n = ReadInt32(s, StringTable.GetString2(-231380367));
                    }
                }
            }
        }
        catch (ReaderException2)
        {
        }

        return n;
    }

    /// <summary>
    /// Unlike TryReadSignature, a short read here throws ReaderException2 to the caller.
    /// </summary>
    internal static int ReadSignature(System.IO.Stream s)
    {
        return ReadInt32(s, StringTable.GetString2(-231380405));
    }

    private static int ReadInt32(System.IO.Stream s, string m)
    {
        int n = 0;
        byte[] buffer = new byte[4];
        n = s.Read(buffer, 0, buffer.Length);
        if (n != buffer.Length)
        {
            // The message is the caller's format string filled in with the stream position after
            // the short read.
            throw new ReaderException2(string.Format(m, s.Position));
        }

        // Little-endian assembly: bytes 01 02 03 04 yield 0x04030201. A last byte of 0x80 or more
        // wraps the int negative in the default unchecked context.
        return (((buffer[3] * 256 + buffer[2]) * 256 + buffer[1]) * 256 + buffer[0]);
    }

    internal static long FindSignature(System.IO.Stream s, int n)
    {
        long offset = s.Position;
        byte[] pattern = new byte[4];
        // Only pattern[3], the low byte of n, is compared in the scan. Because ReadInt32 is
        // little-endian, that byte is the first byte of a match in the stream, and
        // TryReadSignature confirms the full value.
        pattern[0] = (byte)(n >> 24);
        pattern[1] = (byte)((n & 0x00FF0000) >> 16);
        pattern[2] = (byte)((n & 0x0000FF00) >> 8);
        pattern[3] = (byte)(n);
        byte[] targetBytes = new byte[0x10000];
        int bytesRead = 0;
        bool rc = false;
        do
        {
            bytesRead = s.Read(targetBytes, 0, targetBytes.Length);
            if (bytesRead == 0)
            {
                break;
            }

            for (int i = 0; i < bytesRead; i++)
            {
                if (targetBytes[i] == pattern[3])
                {
                    long posn = s.Position;
                    // Seeks back from the chunk end to the candidate byte. The confirming read
                    // goes through the stream, so a match that straddles two 64 KB chunks is still
                    // found; on a mismatch the position returns to the chunk end.
                    s.Seek(i - bytesRead, System.IO.SeekOrigin.Current);
                    int sig = TryReadSignature(s);
                    rc = (sig == n);
                    if (rc)
                    {
                        break;
                    }

                    s.Seek(posn, System.IO.SeekOrigin.Begin);
                }
            }
        }
        while (!rc);

        // When nothing is found, the stream goes back to where the search started and -1 is
        // returned.
        if (!rc)
        {
            s.Seek(offset, System.IO.SeekOrigin.Begin);
            return -1;
        }

        // This is the distance from the starting position to the first byte of the match: a match
        // 10 bytes in leaves the stream at start+14, giving 10. The stream stays just past the
        // signature.
        long retval = s.Position - offset - 4;
        return retval;
    }

    /// <summary>
    /// Shifts a non-UTC DateTime by one hour when its daylight saving state differs from that
    /// of the current time.
    /// </summary>
    internal static System.DateTime AdjustDaylightTime(System.DateTime m)
    {
        // UTC values are returned as is. For other kinds the result depends on the machine's time
        // zone and when the call runs: if now is in daylight time and m is not, an hour is
        // subtracted, and in the reverse case an hour is added.
        if (m.Kind == DateTimeKind.Utc)
        {
            return m;
        }

        DateTime result = m;

        DateTime now = System.DateTime.Now;
        if (now.IsDaylightSavingTime() && !m.IsDaylightSavingTime())
        {
            result = m - new System.TimeSpan(1, 0, 0);
        }
        else if (!System.DateTime.Now.IsDaylightSavingTime() && m.IsDaylightSavingTime())
        {
            result = m + new System.TimeSpan(1, 0, 0);
        }

        return result;
    }

    internal static System.DateTime DosToDateTime(int p)
    {
        // Both 0 and 65535 map to a fixed fallback value, returned before SpecifyKind, so it keeps
        // Unspecified kind unlike the other results.
        if (p == 65535 || p == 0)
        {
            return new System.DateTime(1995, 1, 1, 0, 0, 0, 0);
        }

        int month, day, year, hour, min, sec;

        // The date sits in the high 16 bits (a 7-bit year offset from 1980, a 4-bit month and a
        // 5-bit day). The time sits in the low 16 bits (a 5-bit hour, a 6-bit minute and a 5-bit
        // count of two-second steps).
        short lastread = (short)p;
        short firstread = (short)((p & 0xffff0000) >> 16);
        year = (short)(1980 + ((firstread & 0xfe00) >> 9));
        month = (short)((firstread & 0x01e0) >> 5);
        day = (short)((firstread & 0x001f) >> 0);
        hour = (short)((lastread & 0xF800) >> 11);
        min = (short)((lastread & 0x07E0) >> 5);
        sec = (short)((lastread & 0x001F) * 2);

        // Fields can exceed their ranges: a seconds field of 30 gives 60, which rolls to 0 seconds
        // and adds a minute. Minute and hour roll over the same way, and since the hour field is
        // at most 31 it ends below 24.
        if (sec >= 60)
        {
            min++;
            sec = 0;
        }

        if (min >= 60)
        {
            hour++;
            min = 0;
        }

        if (hour >= 24)
        {
            day++;
            hour = 0;
        }

        System.DateTime msdosEpoch = System.DateTime.Now;
        bool success = false;
        try
        {
            // The first attempt uses the decoded fields as they are; an out-of-range year, month
            // or day falls into the catch.
            msdosEpoch = new System.DateTime(year, month, day, hour, min, sec, 0);
            success = true;
        }
        catch (System.ArgumentOutOfRangeException)
        {
            // A year field of 0 with a zero month or day falls back to month 1, day 1 of the base
            // year with the decoded time, then to midnight if that still fails.
            if (year == 1980 && (month == 0 || day == 0))
            {
                try
                {
                    msdosEpoch = new System.DateTime(1980, 1, 1, hour, min, sec, 0);
                    success = true;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    try
                    {
                        msdosEpoch = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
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
                    // Other failures are clamped field by field into ranges valid for every month:
                    // year 1980 to 2030, month 1 to 12, day 1 to 28, minute and second 0 to 59. A
                    // day of 31 in a 30-day month therefore becomes 28.
                    while (year < 1980)
                    {
                        year += 1;
                    }

                    while (year > 2030)
                    {
                        year -= 1;
                    }

                    while (month < 1)
                    {
                        month += 1;
                    }

                    while (month > 12)
                    {
                        month -= 1;
                    }

                    while (day < 1)
                    {
                        day += 1;
                    }

                    while (day > 28)
                    {
                        day -= 1;
                    }

                    while (min < 0)
                    {
                        min += 1;
                    }

                    while (min > 59)
                    {
                        min -= 1;
                    }

                    while (sec < 0)
                    {
                        sec += 1;
                    }

                    while (sec > 59)
                    {
                        sec -= 1;
                    }

                    msdosEpoch = new System.DateTime(year, month, day, hour, min, sec, 0);
                    success = true;
                }
                catch (System.ArgumentOutOfRangeException)
                {
                }
            }
        }

        if (!success)
        {
            // If every attempt fails, the exception message lists the decoded year, month, day,
            // hour, minute and second.
            var m = string.Format(StringTable.GetString2(-231380466), year, month, day, hour, min, sec);
            throw new DiagramException4(string.Format(StringTable.GetString2(-231380226), m));
        }

        // Decoded values are marked Local, which matches DateTimeToDos converting to local time
        // before packing.
        msdosEpoch = System.DateTime.SpecifyKind(msdosEpoch, System.DateTimeKind.Local);
        return msdosEpoch;
    }

    internal static int DateTimeToDos(System.DateTime d)
    {
        // Only even seconds survive: 59 seconds packs as 29 and decodes as 58. The year offset is
        // masked to 7 bits, and an offset of 64 or more sets the top bit of the result, making the
        // int negative.
        d = d.ToLocalTime();
        ushort d1 = (ushort)((d.Day & 0x1f) | ((d.Month << 5) & 0x1e0) | ((d.Year - 1980 << 9) & 0xfe00));

        // time
        ushort d2 = (ushort)(((d.Second / 2) & 0x1f) | ((d.Minute << 5) & 0x7e0) | ((d.Hour << 11) & 0xF800));
        return ((d1 << 16) | d2);
    }

    /// <summary>Given a directory, will create a file with an arbitrary name in it.</summary>
    ///
    /// <remarks>
    /// <para>
    /// This method allows an application to open a file for temporary use without
    /// knowing what name is unique in the filesystem. It will create a tentative
    /// file name, open the file for Create, and return the stream and the randomly
    /// selected name.
    /// </para>
    ///
    /// <para>
    /// This method is race-free; it will either discover a unique filename or
    /// throw an exception. There is no window of time during which two threads or
    /// processes could compete for the same filename.
    /// </para>
    /// </remarks>
    public static void CreateTempFile(string df, out System.IO.Stream ts, out string rp)
    {
        int tryCount = 0;
        // Makes up to three attempts, each with a new random name. CreateNew fails if the name
        // exists, and the when filter retries the first two IOExceptions of any cause, while the
        // third reaches the caller.
        while (tryCount < 3)
        {
            try
            {
                rp = System.IO.Path.Combine(df, GenerateTempFileName());
                ts = new System.IO.FileStream(rp, System.IO.FileMode.CreateNew);
                return;
            }
            catch (System.IO.IOException) when (tryCount != 2)
            {
                // This can occur if there is a hash collision.
                tryCount++;
            }
        }

        throw new System.IO.IOException();
    }

    public static string GenerateTempFileName()
    {
        // Path.GetRandomFileName returns eight random characters, a dot and a three-character
        // extension; only the first eight are kept, between the two table strings.
        return StringTable.GetString2(-231380312) + System.IO.Path.GetRandomFileName().Substring(0, 8) + StringTable.GetString2(-231380295);
    }

    internal static int ReadWithRetry(System.IO.Stream s, byte[] b, int o, int c, string f)
    {
        int r = 0;
        bool done = false;
        int n = 0;
        do
        {
            try
            {
                r = s.Read(b, o, c);
                done = true;
            }
            catch (System.IO.IOException exc)
            {
                // When p.IsUnrestricted() is false, the original exception is rethrown unchanged.
                // Otherwise only an HRESULT equal to ERROR_LOCK_VIOLATION is retried, and any
                // other is wrapped in an exception whose message names f.
                var p = new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
                if (p.IsUnrestricted())
                {
                    var m = GetHResult(exc);
                    if (m != ERROR_LOCK_VIOLATION)
                    {
                        throw new System.IO.IOException(string.Format(StringTable.GetString2(-231380340), f), (Exception)exc);
                    }

                    // Waits grow with each retry: 800 ms, then 1350 ms, up to 5750 ms on the
                    // tenth. The eleventh failure throws with f and the offset o in the message.
                    n++;
                    if (n > 10)
                    {
                        throw new System.IO.IOException(string.Format(StringTable.GetString2(-231380329), f, o), (Exception)exc);
                    }

                    System.Threading.Thread.Sleep(250 + ( n * 550 ));
                }
                else
                {
                    throw;
                }
            }
        }
        while (!done);
        // Returns the count from the single successful Read, which may be less than c.
        return r;
    }

    [System.Security.SecuritySafeCritical]
    private static uint GetHResult(System.Exception e)
    {
        // GetHRForException yields an int HRESULT, and the unchecked cast keeps its bits, so
        // failure codes with the top bit set can equal the uint constant.
        return unchecked((uint)System.Runtime.InteropServices.Marshal.GetHRForException(e));
    }
}
