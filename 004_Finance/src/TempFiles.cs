/*
 * Static helpers for streams whose records are marked by 4-byte little-endian signatures. They
 * read such signatures and scan streams for them, convert between DateTime and the packed 16-bit
 * date plus 16-bit time layout used by DOS, and normalize entry paths to forward slashes. They
 * also encode and decode strings with two encodings resolved by name once, and handle files:
 * measuring them while others hold them open, creating temporary files under random names, and
 * retrying reads that hit a lock violation. Short signature reads throw ProcessingException2,
 * which the Try and header readers catch and turn into 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;

internal static class TempFiles
{
    /// <summary>
    /// Both encodings are looked up by name from the table once, when the type initializes. If a
    /// name is unknown, GetEncoding throws at that point.
    /// </summary>
    static Encoding defaultEncoding = Encoding.GetEncoding(StringTable2.GetString(1901445752));
    static Encoding archiveEncoding = Encoding.GetEncoding(StringTable2.GetString(1901445735));

    public static long GetFileLength(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException(path);
        }

        long length = 0;
        // Sharing ReadWrite and Delete lets the length be read even while another handle has the
        // file open for writing or deletion.
        FileShare share = FileShare.ReadWrite;
        share |= FileShare.Delete;
        using (var s = File.Open(path, FileMode.Open, FileAccess.Read, share))
        {
            length = s.Length;
        }

        return length;
    }

    /// <summary>
    /// Calls to this method are compiled away unless NETCF is defined where they are compiled, so
    /// on other builds nothing is flushed here.
    /// </summary>
    [Conditional("NETCF")]
    public static void FlushStream(Stream s)
    {
        s.Flush();
    }

    public static string NormalizeEntryName(string path)
    {
        if (String.IsNullOrEmpty(path))
        {
            return path;
        }

        // Strips a drive prefix only when a backslash follows the colon, so "C:/dir" is left as
        // is. Together with the replace below, "C:\dir\a.txt" becomes "dir/a.txt".
        if (path.Length > 2 &&
            path[1] == ':' && path[2] == '\\')
        {
            path = path.Substring(3);
        }

        path = path.Replace('\\', '/');
        // Removes one leading character at a time for as long as the path still starts with the
        // table string.
        while (path.StartsWith(StringTable2.GetString(1901544241)))
        {
            path = path.Substring(1);
        }

        return path;
    }

    internal static byte[] EncodeString(string s, Encoding defaultEncoding)
    {
        byte[] result = defaultEncoding.GetBytes(s);
        return result;
    }

    internal static byte[] EncodeDefault(string s)
    {
        return EncodeString(s, defaultEncoding);
    }

    internal static string DecodeArchive(byte[] a)
    {
        return DecodeBytes(a, archiveEncoding);
    }

    internal static string DecodeBytes(byte[] a, Encoding defaultEncoding)
    {
        string result = defaultEncoding.GetString(a, 0, a.Length);
        return result;
    }

    internal static int TryReadInt32(Stream s)
    {
        int signature = 0;
        try
        {
            // A short read yields 0 instead of an exception, and this cannot be told apart from a
            // stream that really held four zero bytes.
            signature = ReadSignature(s, StringTable2.GetString(1901445651));
        }
        catch (ProcessingException2)
        {
        } // return 0, and let the caller figure out what to do.
        return signature;
    }

    internal static int ReadLocalHeaderSignature(Stream s)
    {
        int signature = 0;

        try
        {
            signature = ReadSignature(s, StringTable2.GetString(1901445651));

            // Tracing from start position P: the first read leaves the stream at P+4. The skip and
            // read leave it at P+20, and a second skip and read at P+32. The final step back of 24
            // rereads the four bytes at P+8. Each later step is taken only while the value just
            // read is not 0x04034B50.
            if (signature == 0x08074B50)
            {
                s.Seek(12, SeekOrigin.Current);

                signature = ReadSignature(s, StringTable2.GetString(1901445651));
                if (signature != 0x04034B50)
                {
                    s.Seek(8, SeekOrigin.Current);

                    signature = ReadSignature(s, StringTable2.GetString(1901445651));
                    if (signature != 0x04034B50)
                    {
                        s.Seek(-24, SeekOrigin.Current);
                        signature = ReadSignature(s, StringTable2.GetString(1901445651));
                    }
                }
            }
        }
        catch (ProcessingException2)
        {
        } // return 0, and let the caller figure out what to do.
        return signature;
    }

    internal static int ReadSignature(Stream s)
    {
        return ReadSignature(s, StringTable2.GetString(1901445661));
    }

    private static int ReadSignature(Stream s, string message)
    {
        int n = 0;
        byte[] block = new byte[4];
        n = s.Read(block, 0, block.Length);
        if (n != block.Length)
        {
            // Fewer than four bytes counts as failure, and the stream position is passed as the
            // message's format argument.
            throw new ProcessingException2(String.Format(message, s.Position));
        }

        // Assembles the bytes little-endian with block[0] lowest, so bytes 50 4B 03 04 give
        // 0x04034B50. When block[3] is 128 or more, the value wraps to a negative int under
        // default unchecked arithmetic.
        int data = (((((block[3] * 256) + block[2]) * 256) + block[1]) * 256) + block[0];
        return data;
    }

    internal static long FindSignature(Stream s, int SignatureToFind)
    {
        long startingPosition = s.Position;

        // signature is 4 bytes
        byte[] targetBytes = new byte[4];
        // targetBytes holds the signature big-endian, so targetBytes[3] is its lowest byte. That
        // is the first byte of the signature as it is stored little-endian in the stream.
        targetBytes[0] = (byte)(SignatureToFind >> 24);
        targetBytes[1] = (byte)((SignatureToFind & 0x00FF0000) >> 16);
        targetBytes[2] = (byte)((SignatureToFind & 0x0000FF00) >> 8);
        targetBytes[3] = (byte)(SignatureToFind & 0x000000FF);

        byte[] batch = new byte[65536];
        int n = 0;
        bool success = false;
        do
        {
            n = s.Read(batch, 0, batch.Length);
            if (n == 0)
            {
                break;
            }

            for (int i = 0; i < n; i++)
            {
                if (batch[i] == targetBytes[3])
                {
                    long curPosition = s.Position;
                    // After Read, the position sits at the end of the batch, so moving by i - n
                    // lands on byte i. TryReadInt32 then reads four bytes from there, possibly
                    // past the batch end.
                    s.Seek(i - n, SeekOrigin.Current);
                    int sig = TryReadInt32(s);
                    success = (sig == SignatureToFind);
                    if (success)
                    {
                        break;
                    }

                    // On a mismatch, the position goes back to the batch end so the next Read
                    // continues where this batch stopped.
                    s.Seek(curPosition, SeekOrigin.Begin);
                }
            }
        }
        while (!success);

        if (!success)
        {
            // When no match is found, the stream is rewound to where the search began.
            s.Seek(startingPosition, SeekOrigin.Begin);
            return -1;
        }

        // The position now sits just past the signature, so the result is the signature's offset
        // from the start. For example, a signature 10 bytes in leaves the stream at start+14 and
        // returns 10.
        long bytesRead = s.Position - startingPosition - 4;
        return bytesRead;
    }

    internal static DateTime AdjustForDaylightSaving(DateTime time)
    {
        // UTC values come back unchanged. Otherwise the time shifts by one hour when the current
        // daylight saving state differs from the value's: an hour earlier when now is in DST and
        // the value is not, and an hour later in the reverse case.
        if (time.Kind == DateTimeKind.Utc)
        {
            return time;
        }

        DateTime adjusted = time;
        DateTime current = DateTime.Now;
        if (current.IsDaylightSavingTime() && (!time.IsDaylightSavingTime()))
        {
            adjusted = time - new TimeSpan(1, 0, 0);
        }
        else if ((!DateTime.Now.IsDaylightSavingTime()) && (time.IsDaylightSavingTime()))
        {
            adjusted = time + new TimeSpan(1, 0, 0);
        }
        return adjusted;
    }

    internal static DateTime FromDosDateTime(int packedDateTime)
    {
        // Both 0 and 0xFFFF map to the fixed default set below instead of being decoded.
        if (packedDateTime == 0xFFFF || packedDateTime == 0)
        {
            return new DateTime(1995, 1, 1, 0, 0, 0, 0);
        }

        // The low 16 bits hold the time and the high 16 bits the date.
        short packedTime = (short)(packedDateTime & 0x0000ffff);
        short packedDate = (short)((packedDateTime & 0xffff0000) >> 16);

        // The date uses 7 bits for the year offset from 1980, 4 for the month and 5 for the day,
        // so date 0x2988 gives offset 20, month 12, day 8.
        int year = 1980 + ((packedDate & 0xFE00) >> 9);
        int month = (packedDate & 0x01E0) >> 5;
        int day = packedDate & 0x001F;

        // The time uses 5 bits for the hour, 6 for the minute and 5 for two-second units, so time
        // 0x6000 gives hour 12 with zero minutes and seconds.
        int hour = (packedTime & 0xF800) >> 11;
        int minute = (packedTime & 0x07E0) >> 5;
        int second = (packedTime & 0x001F) * 2;

        // validation and error checking.
        // this is not foolproof but will handle most bad inputs.
        if (second >= 60)
        {
            // The bit fields allow seconds up to 62 and minutes up to 63. Each overflow bumps the
            // next unit once and resets to zero, and an hour of 24 or more moves to the next day.
            // That day may itself be invalid and rejected below.
            minute++;
            second = 0;
        }

        if (minute >= 60)
        {
            hour++;
            minute = 0;
        }

        if (hour >= 24)
        {
            day++;
            hour = 0;
        }

        DateTime d = System.DateTime.Now;
        bool success = false;
        try
        {
            d = new System.DateTime(year, month, day, hour, minute, second, 0);
            success = true;
        }
        catch (System.ArgumentOutOfRangeException)
        {
            // A zero month or day in year 1980 is replaced by January 1. The decoded time is kept
            // if valid, otherwise midnight is used.
            if (year == 1980)
            {
                if (month == 0 || day == 0)
                {
                    try { d = new System.DateTime(1980, 1, 1, hour, minute, second, 0); success = true; }
                    catch (System.ArgumentOutOfRangeException)
                    {
                        try { d = new System.DateTime(1980, 1, 1, 0, 0, 0, 0); success = true; }
                        catch (System.ArgumentOutOfRangeException) { }
                    }
                }
            }

            if (!success)
            {
                // fallback
                try
                {
                    // Clamps the year to 1980..2030, the month to 1..12, the day to 1..28, and
                    // minutes and seconds to 0..59, leaving the hour as is. A year offset of 70
                    // with month 2 and day 30 fails above and becomes year 2030, month 2, day 28.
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

                    d = new System.DateTime(year, month, day, hour, minute, second, 0);
                    success = true;
                }
                catch (System.ArgumentOutOfRangeException) { }
            }
        }

        if (!success)
        {
            // Reached only when every construction has failed; the message lists the decoded
            // components.
            string msg = String.Format(
                StringTable2.GetString(1901445590),
                year, month, day, hour, minute, second);

            throw new ReportProcessingException(String.Format(StringTable2.GetString(1901445606), msg));
        }

        d = DateTime.SpecifyKind(d, DateTimeKind.Local);
        return d;
    }

    internal static int ToDosDateTime(DateTime time)
    {
        time = time.ToLocalTime();
        // Reverses the decoding. The masks keep only the low 7 bits of the year offset, so years
        // outside 1980..2107 wrap. Seconds are halved, so an odd second loses one on a round trip:
        // 59 stores 29 and decodes as 58.
        ushort packedDate = (ushort)((time.Day & 0x0000001F) | ((time.Month << 5) & 0x000001E0) | (((time.Year - 1980) << 9) & 0x0000FE00));
        ushort packedTime = (ushort)((time.Second / 2 & 0x0000001F) | ((time.Minute << 5) & 0x000007E0) | ((time.Hour << 11) & 0x0000F800));
        // The date goes in the high half and the time in the low half, mirroring FromDosDateTime.
        int result = (int)(((uint)(packedDate << 16)) | packedTime);
        return result;
    }

    public static void CreateTempFile(string dir, out Stream fs, out string filename)
    {
        // Makes up to three attempts. CreateNew fails instead of overwriting when the random name
        // already exists, and the third IOException is rethrown to the caller.
        for (int i = 0; i < 3; i++)
        {
            try
            {
                filename = Path.Combine(dir, GenerateTempFileName());
                fs = new FileStream(filename, FileMode.CreateNew);
            }
            catch (IOException)
            {
                if (i == 2)
                {
                    throw;
                }
                continue;
            }

            return;
        }
        throw new IOException();
    }

    public static string GenerateTempFileName()
    {
        // The name is a table prefix, then the first 8 characters of a random file name, then a
        // table suffix.
        return
            StringTable2.GetString(1901445560) +
            Path.GetRandomFileName().Substring(0, 8) +
            StringTable2.GetString(1901445547);
    }

    internal static int ReadWithRetry(Stream s, byte[] buffer,
        int offset, int count, string FileName)
    {
        int n = 0;
        bool done = false;
        int retries = 0;
        do
        {
            try
            {
                n = s.Read(buffer, offset, count);
                done = true;
            }
            catch (IOException ioexc1)
            {
                // The lock-retry path runs only when this SecurityPermission reports
                // IsUnrestricted; otherwise the original IOException is rethrown unchanged.
                SecurityPermission p = new SecurityPermission(
                    SecurityPermissionFlag.UnmanagedCode);

                if (p.IsUnrestricted())
                {
                    uint hresult = _HRForException(ioexc1);
                    // Any other HRESULT is wrapped in a new IOException that names the file.
                    if (hresult != 0x80070021)   // ERROR_LOCK_VIOLATION
                    {
                        throw new IOException(
                            String.Format(StringTable2.GetString(1901445460), FileName),
                            ioexc1);
                    }
                    retries++;
                    // When the tenth retry also fails, the read gives up with an IOException
                    // naming the file and offset. The wait before each retry grows by 550 ms,
                    // starting at 800 ms for the first.
                    if (retries > 10)
                    {
                        throw new IOException(
                            String.Format(StringTable2.GetString(1901445489), FileName, offset),
                            ioexc1);
                    }

                    // max time waited on last retry = 250 + 10*550 = 5.75s,
                    // cum time = 32750ms over 10 retries
                    System.Threading.Thread.Sleep(250 + retries * 550);
                }
                else
                {
                    throw;
                }
            }
        }
        while (!done);

        return n;
    }

    private static uint _HRForException(Exception ex1)
    {
        // The cast to uint lets the HRESULT compare against the unsigned constant above. Failure
        // codes have the high bit set and would be negative as an int.
        return (uint)Marshal.GetHRForException(ex1);
    }
}
