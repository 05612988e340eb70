/*
 * Detects a text encoding from a byte order mark at the start of a buffer, and maps charset
 * numbers to code pages. DetectEncoding tries the marks in a fixed order, so the four-byte UTF-32
 * little-endian mark is tested before the two-byte UTF-16 little-endian mark that begins it. All
 * state is static and set once by the static constructor.
 */
using System.Text;
using System.Collections;

/// <summary>
/// Represents helper static methods for for work with encodings.
/// </summary>
internal sealed class EncodingDetector
{
    private static readonly Hashtable codePages;
    private static readonly byte[] utf7Bom = new byte[] { 0x2B, 0x2F, 0x76, 0x38, 0x2D };
    private static readonly byte[] utf8Bom = new byte[] { 0xEF, 0xBB, 0xBF };
    private static readonly byte[] utf32LeBom = new byte[] { 0xFF, 0xFE, 0x00, 0x00 };
    private static readonly byte[] utf32BeBom = new byte[] { 0x00, 0x00, 0xFE, 0xFF };
    private static readonly byte[] utf16LeBom = new byte[] { 0xFF, 0xFE };
    private static readonly byte[] utf16BeBom = new byte[] { 0xFE, 0xFF };
    private static readonly byte[][] boms;
    private static readonly Encoding[] encodings;

    private EncodingDetector()
    {
    }

    static EncodingDetector()
    {
        boms = new byte[][] { utf8Bom, utf7Bom, utf32LeBom, utf32BeBom, utf16LeBom, utf16BeBom };
        // Entry i of encodings belongs to mark i of boms, so both arrays must keep the same order
        // and length.
        encodings = new Encoding[] { Encoding.UTF8, Encoding.UTF7, Encoding.UTF32, Encoding.GetEncoding(12001), Encoding.Unicode, Encoding.BigEndianUnicode };

        codePages = new Hashtable();
        // Keys 0 and 1 both give 1252; any charset not listed falls back to the caller's default.
        codePages.Add(0, 1252);
        codePages.Add(1, 1252);
        codePages.Add(77, 10000);
        codePages.Add(78, 10001);
        codePages.Add(79, 10003);
        codePages.Add(80, 10008);
        codePages.Add(81, 10002);
        codePages.Add(83, 10005);
        codePages.Add(84, 10004);
        codePages.Add(85, 10006);
        codePages.Add(86, 10081);
        codePages.Add(87, 10021);
        codePages.Add(88, 10029);
        codePages.Add(89, 10007);
        codePages.Add(128, 932);
        codePages.Add(129, 949);
        codePages.Add(130, 1361);
        codePages.Add(134, 936);
        codePages.Add(136, 950);
        codePages.Add(161, 1253);
        codePages.Add(162, 1254);
        codePages.Add(163, 1258);
        codePages.Add(177, 1255);
        codePages.Add(178, 1256);
        codePages.Add(186, 1257);
        codePages.Add(204, 1251);
        codePages.Add(222, 874);
        codePages.Add(238, 1250);
        codePages.Add(254, 437);
        codePages.Add(255, 850);
    }

    public static int GetCodePage(int charset, int def)
    {
        // A missing key makes the Hashtable return null. For example, GetCodePage(204, 1252) gives
        // 1251, while GetCodePage(2, 1252) gives the default 1252.
        object res1 = codePages[charset];
        if (res1 == null)
            return def;
        return (int)res1;
    }

    /// <summary>
    /// Returns null with bytesCount 0 when no mark matches; otherwise bytesCount is the mark
    /// length, so the caller can skip it.
    /// </summary>
    public static Encoding DetectEncoding(byte[] unicodeBuffer, int length, out int bytesCount)
    {
        Encoding encoding = null;
        bytesCount = 0;
        for (int i = 0; i < boms.Length && encoding == null; i++)
        {
            byte[] bom = boms[i];
            int cur = bom.Length;
            // A mark longer than length is skipped, so a two-byte buffer FF FE still matches
            // UTF-16 little-endian; only the first length bytes are read.
            if (cur > length)
                continue;
            bool ok = true;

            for (int j = 0; j < cur; j++)
            {
                if (bom[j] == unicodeBuffer[j])
                    continue;

                ok = false;
                break;
            }
            if (ok)
            {
                encoding = encodings[i];
                bytesCount = cur;
            }
        }
        return encoding;
    }

    public static byte[] GetUtf7Bom()
    {
        // Returns the shared static array itself, not a copy.
        return utf7Bom;
    }
}
