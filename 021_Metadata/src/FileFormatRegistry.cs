/*
 * Maps file extensions to format codes through a fixed table built once in the static constructor,
 * and supplies stream helpers used around format loading. FindFormat lowercases an extension with
 * the invariant culture and looks it up, returning -1 when it is absent. ReadAllBytes turns any
 * stream into a byte array, copying memory-backed streams directly and reading other streams in
 * chunks from the start; WrapStream wraps that array in a BytePackage. CopyToBuffer rewinds a
 * stream and copies it into a CopyOnCloseStream, while CloseAll and CloseQuietly close streams and
 * ignore errors. The table is only read after the static constructor, so lookups share no changing
 * state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal static class FileFormatRegistry
{
    /// <summary>
    /// Keys are compared with the default case-sensitive ordinal comparer, so every key must be
    /// stored in lower case: FindFormat lowercases its input, and an upper-case key would never
    /// match.
    /// </summary>
    private static readonly Dictionary<string, FormatCode> fileExtensions;

    /// <summary>
    /// Runs once, before the first use of any member. Dictionary.Add throws on a duplicate key, so
    /// adding a name already in the table would fail this constructor and make every later use of
    /// the class throw TypeInitializationException.
    /// </summary>
    static FileFormatRegistry()
    {
        fileExtensions = new Dictionary<string, FormatCode>();
        // Each name comes from StringTable by tag number and is paired with a numeric code cast to
        // FormatCode; lookups depend only on these pairs, not on the order in which they are
        // added.
        fileExtensions.Add(StringTable.GetTagName(-510274003), (FormatCode)0);
        fileExtensions.Add(StringTable.GetTagName(-510273989), (FormatCode)1);
        fileExtensions.Add(StringTable.GetTagName(-510274048), (FormatCode)2);
        fileExtensions.Add(StringTable.GetTagName(-510274035), (FormatCode)3);
        fileExtensions.Add(StringTable.GetTagName(-510274021), (FormatCode)4);
        fileExtensions.Add(StringTable.GetTagName(-510274080), (FormatCode)5);
        fileExtensions.Add(StringTable.GetTagName(-510274067), (FormatCode)6);
        fileExtensions.Add(StringTable.GetTagName(-510274053), (FormatCode)7);
        fileExtensions.Add(StringTable.GetTagName(-510274111), (FormatCode)8);
        // Codes do not run in numeric order or without gaps: 9 is skipped here and registered
        // further down, and the values jump from 10 to 64 and then to 104.
        fileExtensions.Add(StringTable.GetTagName(-510274097), (FormatCode)10);
        fileExtensions.Add(StringTable.GetTagName(-510274091), (FormatCode)64);
        fileExtensions.Add(StringTable.GetTagName(-510274142), (FormatCode)104);
        fileExtensions.Add(StringTable.GetTagName(-510274135), (FormatCode)105);
        fileExtensions.Add(StringTable.GetTagName(-510274128), (FormatCode)111);
        fileExtensions.Add(StringTable.GetTagName(-510274114), (FormatCode)112);
        fileExtensions.Add(StringTable.GetTagName(-510274171), (FormatCode)113);
        fileExtensions.Add(StringTable.GetTagName(-510274157), (FormatCode)114);
        fileExtensions.Add(StringTable.GetTagName(-510274151), (FormatCode)115);
        fileExtensions.Add(StringTable.GetTagName(-510274207), (FormatCode)116);
        // 120 is added before 117; order has no effect on lookups, only that each name key is
        // distinct.
        fileExtensions.Add(StringTable.GetTagName(-510274200), (FormatCode)120);
        fileExtensions.Add(StringTable.GetTagName(-510274186), (FormatCode)117);
        fileExtensions.Add(StringTable.GetTagName(-510274238), (FormatCode)118);
        fileExtensions.Add(StringTable.GetTagName(-510274232), (FormatCode)119);
        fileExtensions.Add(StringTable.GetTagName(-510274218), (FormatCode)121);
        fileExtensions.Add(StringTable.GetTagName(-510274269), (FormatCode)122);
        fileExtensions.Add(StringTable.GetTagName(-510274263), (FormatCode)123);
        fileExtensions.Add(StringTable.GetTagName(-510274252), (FormatCode)124);
        fileExtensions.Add(StringTable.GetTagName(-510274244), (FormatCode)125);
        fileExtensions.Add(StringTable.GetTagName(-510274295), (FormatCode)126);
        fileExtensions.Add(StringTable.GetTagName(-510274288), (FormatCode)127);
        fileExtensions.Add(StringTable.GetTagName(-510274275), (FormatCode)128);
        fileExtensions.Add(StringTable.GetTagName(-510274326), (FormatCode)129);
        fileExtensions.Add(StringTable.GetTagName(-510274313), (FormatCode)130);
        fileExtensions.Add(StringTable.GetTagName(-510274307), (FormatCode)131);
        fileExtensions.Add(StringTable.GetTagName(-510274363), (FormatCode)132);
        fileExtensions.Add(StringTable.GetTagName(-510274350), (FormatCode)134);
        fileExtensions.Add(StringTable.GetTagName(-510274343), (FormatCode)133);
        fileExtensions.Add(StringTable.GetTagName(-510274400), (FormatCode)135);
        fileExtensions.Add(StringTable.GetTagName(-510274385), (FormatCode)136);
        fileExtensions.Add(StringTable.GetTagName(-510274379), (FormatCode)137);
        fileExtensions.Add(StringTable.GetTagName(-510274372), (FormatCode)138);
        fileExtensions.Add(StringTable.GetTagName(-510274413), (FormatCode)139);
        fileExtensions.Add(StringTable.GetTagName(-510274406), (FormatCode)140);
        fileExtensions.Add(StringTable.GetTagName(-510274463), (FormatCode)141);
        fileExtensions.Add(StringTable.GetTagName(-510274449), (FormatCode)142);
        fileExtensions.Add(StringTable.GetTagName(-510274444), (FormatCode)143);
        fileExtensions.Add(StringTable.GetTagName(-510274496), (FormatCode)144);
        fileExtensions.Add(StringTable.GetTagName(-510274482), (FormatCode)145);
        fileExtensions.Add(StringTable.GetTagName(-510274471), (FormatCode)146);
        fileExtensions.Add(StringTable.GetTagName(-510274528), (FormatCode)147);
        fileExtensions.Add(StringTable.GetTagName(-510274514), (FormatCode)148);
        fileExtensions.Add(StringTable.GetTagName(-510274508), (FormatCode)149);
        fileExtensions.Add(StringTable.GetTagName(-510274558), (FormatCode)150);
        fileExtensions.Add(StringTable.GetTagName(-510274545), (FormatCode)11);
        fileExtensions.Add(StringTable.GetTagName(-510274539), (FormatCode)12);
        fileExtensions.Add(StringTable.GetTagName(-510272542), (FormatCode)13);
        fileExtensions.Add(StringTable.GetTagName(-510272529), (FormatCode)14);
        fileExtensions.Add(StringTable.GetTagName(-510272524), (FormatCode)15);
        fileExtensions.Add(StringTable.GetTagName(-510272574), (FormatCode)16);
        // Code 9, skipped in the first run of entries, is registered here.
        fileExtensions.Add(StringTable.GetTagName(-510272564), (FormatCode)9);
        fileExtensions.Add(StringTable.GetTagName(-510272550), (FormatCode)158);
        fileExtensions.Add(StringTable.GetTagName(-510272601), (FormatCode)66);
        fileExtensions.Add(StringTable.GetTagName(-510272595), (FormatCode)83);
        fileExtensions.Add(StringTable.GetTagName(-510272582), (FormatCode)110);
        fileExtensions.Add(StringTable.GetTagName(-510272640), (FormatCode)84);
        fileExtensions.Add(StringTable.GetTagName(-510272627), (FormatCode)100);
        fileExtensions.Add(StringTable.GetTagName(-510272613), (FormatCode)151);
        fileExtensions.Add(StringTable.GetTagName(-510272672), (FormatCode)17);
        fileExtensions.Add(StringTable.GetTagName(-510272658), (FormatCode)18);
        fileExtensions.Add(StringTable.GetTagName(-510272652), (FormatCode)19);
        fileExtensions.Add(StringTable.GetTagName(-510272703), (FormatCode)20);
        fileExtensions.Add(StringTable.GetTagName(-510272690), (FormatCode)21);
        fileExtensions.Add(StringTable.GetTagName(-510272684), (FormatCode)63);
        fileExtensions.Add(StringTable.GetTagName(-510272734), (FormatCode)108);
        fileExtensions.Add(StringTable.GetTagName(-510272728), (FormatCode)79);
        fileExtensions.Add(StringTable.GetTagName(-510272715), (FormatCode)80);
        fileExtensions.Add(StringTable.GetTagName(-510272766), (FormatCode)81);
        fileExtensions.Add(StringTable.GetTagName(-510272753), (FormatCode)82);
        fileExtensions.Add(StringTable.GetTagName(-510272748), (FormatCode)22);
        fileExtensions.Add(StringTable.GetTagName(-510272798), (FormatCode)27);
        fileExtensions.Add(StringTable.GetTagName(-510272785), (FormatCode)67);
        fileExtensions.Add(StringTable.GetTagName(-510272779), (FormatCode)92);
        fileExtensions.Add(StringTable.GetTagName(-510272772), (FormatCode)93);
        fileExtensions.Add(StringTable.GetTagName(-510272822), (FormatCode)99);
        fileExtensions.Add(StringTable.GetTagName(-510272816), (FormatCode)23);
        fileExtensions.Add(StringTable.GetTagName(-510272802), (FormatCode)24);
        fileExtensions.Add(StringTable.GetTagName(-510272860), (FormatCode)25);
        fileExtensions.Add(StringTable.GetTagName(-510272847), (FormatCode)26);
        fileExtensions.Add(StringTable.GetTagName(-510272835), (FormatCode)28);
        fileExtensions.Add(StringTable.GetTagName(-510272885), (FormatCode)157);
        fileExtensions.Add(StringTable.GetTagName(-510272880), (FormatCode)29);
        fileExtensions.Add(StringTable.GetTagName(-510272867), (FormatCode)30);
        fileExtensions.Add(StringTable.GetTagName(-510272917), (FormatCode)31);
        fileExtensions.Add(StringTable.GetTagName(-510272912), (FormatCode)32);
        fileExtensions.Add(StringTable.GetTagName(-510272898), (FormatCode)33);
        fileExtensions.Add(StringTable.GetTagName(-510272956), (FormatCode)34);
        fileExtensions.Add(StringTable.GetTagName(-510272942), (FormatCode)35);
        fileExtensions.Add(StringTable.GetTagName(-510272936), (FormatCode)36);
        fileExtensions.Add(StringTable.GetTagName(-510272986), (FormatCode)37);
        fileExtensions.Add(StringTable.GetTagName(-510272980), (FormatCode)59);
        fileExtensions.Add(StringTable.GetTagName(-510272967), (FormatCode)60);
        fileExtensions.Add(StringTable.GetTagName(-510273017), (FormatCode)61);
        fileExtensions.Add(StringTable.GetTagName(-510273011), (FormatCode)62);
        fileExtensions.Add(StringTable.GetTagName(-510272997), (FormatCode)65);
        fileExtensions.Add(StringTable.GetTagName(-510273056), (FormatCode)68);
        fileExtensions.Add(StringTable.GetTagName(-510273042), (FormatCode)55);
        fileExtensions.Add(StringTable.GetTagName(-510273036), (FormatCode)85);
        fileExtensions.Add(StringTable.GetTagName(-510273086), (FormatCode)86);
        fileExtensions.Add(StringTable.GetTagName(-510273080), (FormatCode)87);
        fileExtensions.Add(StringTable.GetTagName(-510273066), (FormatCode)88);
        fileExtensions.Add(StringTable.GetTagName(-510273060), (FormatCode)152);
        fileExtensions.Add(StringTable.GetTagName(-510273110), (FormatCode)89);
        fileExtensions.Add(StringTable.GetTagName(-510273104), (FormatCode)90);
        fileExtensions.Add(StringTable.GetTagName(-510273090), (FormatCode)91);
        fileExtensions.Add(StringTable.GetTagName(-510273148), (FormatCode)96);
        fileExtensions.Add(StringTable.GetTagName(-510273134), (FormatCode)103);
        fileExtensions.Add(StringTable.GetTagName(-510273128), (FormatCode)106);
        fileExtensions.Add(StringTable.GetTagName(-510273178), (FormatCode)107);
        fileExtensions.Add(StringTable.GetTagName(-510273172), (FormatCode)156);
        fileExtensions.Add(StringTable.GetTagName(-510273158), (FormatCode)39);
        fileExtensions.Add(StringTable.GetTagName(-510273216), (FormatCode)38);
        fileExtensions.Add(StringTable.GetTagName(-510273202), (FormatCode)109);
        fileExtensions.Add(StringTable.GetTagName(-510273196), (FormatCode)40);
        fileExtensions.Add(StringTable.GetTagName(-510273246), (FormatCode)154);
        fileExtensions.Add(StringTable.GetTagName(-510273233), (FormatCode)41);
        fileExtensions.Add(StringTable.GetTagName(-510273227), (FormatCode)42);
        fileExtensions.Add(StringTable.GetTagName(-510273277), (FormatCode)153);
        fileExtensions.Add(StringTable.GetTagName(-510273271), (FormatCode)43);
        fileExtensions.Add(StringTable.GetTagName(-510273257), (FormatCode)44);
        fileExtensions.Add(StringTable.GetTagName(-510273251), (FormatCode)45);
        fileExtensions.Add(StringTable.GetTagName(-510273302), (FormatCode)94);
        fileExtensions.Add(StringTable.GetTagName(-510273296), (FormatCode)95);
        fileExtensions.Add(StringTable.GetTagName(-510273282), (FormatCode)101);
        fileExtensions.Add(StringTable.GetTagName(-510273340), (FormatCode)102);
        fileExtensions.Add(StringTable.GetTagName(-510273328), (FormatCode)46);
        fileExtensions.Add(StringTable.GetTagName(-510273314), (FormatCode)47);
        fileExtensions.Add(StringTable.GetTagName(-510273372), (FormatCode)48);
        fileExtensions.Add(StringTable.GetTagName(-510273359), (FormatCode)49);
        fileExtensions.Add(StringTable.GetTagName(-510273345), (FormatCode)50);
        fileExtensions.Add(StringTable.GetTagName(-510273403), (FormatCode)51);
        fileExtensions.Add(StringTable.GetTagName(-510273389), (FormatCode)52);
        fileExtensions.Add(StringTable.GetTagName(-510273383), (FormatCode)53);
        fileExtensions.Add(StringTable.GetTagName(-510273433), (FormatCode)54);
        fileExtensions.Add(StringTable.GetTagName(-510273427), (FormatCode)70);
        fileExtensions.Add(StringTable.GetTagName(-510273414), (FormatCode)71);
        fileExtensions.Add(StringTable.GetTagName(-510273465), (FormatCode)73);
        fileExtensions.Add(StringTable.GetTagName(-510273460), (FormatCode)74);
        fileExtensions.Add(StringTable.GetTagName(-510273447), (FormatCode)75);
        fileExtensions.Add(StringTable.GetTagName(-510273498), (FormatCode)56);
        fileExtensions.Add(StringTable.GetTagName(-510273491), (FormatCode)57);
        fileExtensions.Add(StringTable.GetTagName(-510273477), (FormatCode)58);
        fileExtensions.Add(StringTable.GetTagName(-510273535), (FormatCode)69);
        fileExtensions.Add(StringTable.GetTagName(-510273521), (FormatCode)76);
        fileExtensions.Add(StringTable.GetTagName(-510273515), (FormatCode)77);
        fileExtensions.Add(StringTable.GetTagName(-510271517), (FormatCode)78);
        fileExtensions.Add(StringTable.GetTagName(-510271511), (FormatCode)97);
        fileExtensions.Add(StringTable.GetTagName(-510271497), (FormatCode)98);
        fileExtensions.Add(StringTable.GetTagName(-510271491), (FormatCode)155);
        // A new extension belongs in this constructor, with a lower-case name and a code other
        // than -1, because FindFormat returns -1 to mean not found.
        fileExtensions.Add(StringTable.GetTagName(-510271541), (FormatCode)72);
    }

    /// <summary>
    /// Reads the whole stream through ReadAllBytes, so the same rewinding rules apply, and hands
    /// the resulting array to a BytePackage.
    /// </summary>
    public static BytePackage WrapStream(Stream value)
    {
        return new BytePackage(ReadAllBytes(value));
    }

    /// <summary>
    /// Copies the full content from offset 0, whatever the current position, into a new
    /// CopyOnCloseStream, 16 KB at a time. The source must support Seek or this throws, and it is
    /// left positioned at its end.
    /// </summary>
    public static CopyOnCloseStream CopyToBuffer(Stream stream)
    {
        byte[] buffer = new byte[16384];
        CopyOnCloseStream result = new CopyOnCloseStream();
        // Rewinding makes the copy include bytes that the caller may already have read.
        stream.Seek(0L, SeekOrigin.Begin);
        int count;
        // A Read result of 0 marks the end; a short read of fewer than 16384 bytes writes just
        // that many bytes and the loop continues.
        while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
            result.Write(buffer, 0, count);
        return result;
    }

    /// <summary>
    /// Returns the entire content as a new array. Memory-backed streams are copied directly with
    /// ToArray, which ignores the current position and needs no seek; any other stream is rewound
    /// to 0 and read in 16 KB chunks, so it must be seekable. Example: a 40000-byte file stream is
    /// read as 16384 + 16384 + 7232 bytes.
    /// </summary>
    public static byte[] ReadAllBytes(Stream stream)
    {
        if (stream is MemoryStream)
            return ((MemoryStream)stream).ToArray();
        else if (stream is CopyOnCloseStream)
            return ((CopyOnCloseStream)stream).ToArray();
        byte[] buffer = new byte[16384];
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            stream.Seek(0L, SeekOrigin.Begin);
            int count;
            while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                memoryStream.Write(buffer, 0, count);
            return memoryStream.ToArray();
        }
        finally
        {
            // The temporary MemoryStream is disposed even when Seek or Read throws; ToArray has
            // already produced a separate array, so disposing does not affect the result.
            memoryStream.Dispose();
        }
    }

    /// <summary>
    /// Closes the items in order; a failure on one item does not stop the rest, because each goes
    /// through CloseQuietly. A null array still throws from the foreach.
    /// </summary>
    public static void CloseAll(CloseableStream[] items)
    {
        foreach (CloseableStream item in items)
            CloseQuietly(item);
    }

    /// <summary>
    /// Swallows any exception from Close, including the NullReferenceException raised for a null
    /// item, so callers get no sign that closing failed.
    /// </summary>
    public static void CloseQuietly(CloseableStream item)
    {
        try
        {
            item.Close();
        }
        catch
        {
        }
    }

    /// <summary>
    /// True for both null and the empty string.
    /// </summary>
    public static bool IsEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// Looks up an extension without regard to case by lowercasing it with the invariant culture,
    /// so the result does not depend on the current culture; "ABC" is looked up as "abc". A missing
    /// name yields (FormatCode)(-1), and a null extension throws from ToLower.
    /// </summary>
    public static FormatCode FindFormat(string extension)
    {
        // The key is lowercased twice, once for the check and once for the indexer; both calls
        // must use the same culture so that the key checked is the key read.
        if (!fileExtensions.ContainsKey(extension.ToLower(CultureInfo.InvariantCulture)))
            return (FormatCode)(-1);
        return fileExtensions[extension.ToLower(CultureInfo.InvariantCulture)];
    }
}
