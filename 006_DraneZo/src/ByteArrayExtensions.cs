/*
 * Byte-array helpers for generic mapping and splitting, concatenation, dropping zero bytes at the
 * end an endianness flag chooses, and converting between bytes and hex text through static lookup
 * tables. Trimming relies on GetSignificantLength and IsLittleEndianOrDefault, which falls back to
 * the machine's byte order when the flag is null.
 */
using System;
using System.Linq;

internal static class ByteArrayExtensions {
    private static readonly byte[] hexValues;
    private static readonly char[][] primaryHexPairs;
    private static readonly char[][] secondaryHexPairs;
    public static TOutput[] SelectArray<TInput, TOutput>(this TInput[] a, Func<TInput, TOutput> b) {
        if (a == null) throw new ArgumentNullException(StringDecoder2.GetString(1579563441));
        if (b == null) throw new ArgumentNullException(StringDecoder2.GetString(1579563082));
        var c = new TOutput[a.Length];
        for (int d = 0; d < a.Length; d++)
            c[d] = b(a[d]);
        return c;
    }
    /// <summary>
    /// In little-endian mode it counts up to the last nonzero byte; in big-endian mode it counts
    /// from the first nonzero byte to the end. An all-zero array still counts 1, so {0,0,7}
    /// big-endian gives 1, and so does {5,0,0} little-endian.
    /// </summary>
    public static int GetSignificantLength(this byte[] a, bool? b) {
        if (IsLittleEndianOrDefault(b)) {
            int c;
            for (c = a.Length - 1; c >= 0 && a[c] == 0; c--)
                ;
            int e = c < 0 ? 0 : c;
            c = e;
            int f = c + 1;
            return f;
        }
        else {
            int d;
            for (d = 0; d < a.Length && a[d] == 0; d++)
                ;
            d = d >= a.Length ? a.Length - 1 : d;
            return a.Length - d;
        }
    }
    public static byte[] ToTrimmedArray(this byte[] a, bool? b) {
        var fb = IsLittleEndianOrDefault(b);
        int rd = a.GetSignificantLength(fb);
        var fr = new byte[rd];
        // Little-endian keeps the leading bytes and big-endian keeps the trailing ones, which is
        // where the significant bytes sit.
        System.Buffer.BlockCopy(a, fb ? 0 : a.Length - rd, fr, 0, rd);
        return fr;
    }
    public static byte[] Concat(byte[] a, byte[] b) {
        var rs = new byte[a.Length + b.Length];
        System.Buffer.BlockCopy(a, 0, rs, 0, a.Length);
        System.Buffer.BlockCopy(b, 0, rs, a.Length, b.Length);
        return rs;
    }
    public static byte[] Concat(byte[] a, byte[] b, byte[] c) {
        var rs = new byte[a.Length + b.Length + c.Length];
        System.Buffer.BlockCopy(a, 0, rs, 0, a.Length);
        System.Buffer.BlockCopy(b, 0, rs, a.Length, b.Length);
        System.Buffer.BlockCopy(c, 0, rs, a.Length + b.Length, c.Length);
        return rs;
    }
    public static byte[] Concat(byte[][] a) {
        var rs = new byte[a.Sum((b) => b.Length)];
        int c = 0;
        foreach (var b in a) {
            System.Buffer.BlockCopy(b, 0, rs, c, b.Length);
            c += b.Length;
        }
        return rs;
    }
    public static void SplitAt<T>(this T[] a, int b, out T[] c, out T[] d) { var fs = a; var fd = b; c = fs.Take(fd).ToArray(); d = a.Skip(b).ToArray(); }
    /// <summary>
    /// With an odd length the second part gets the extra element, so 5 items split into 2 and 3.
    /// </summary>
    public static void SplitInHalf<T>(this T[] a, out T[] b, out T[] c) { a.SplitAt(a.Length / 2, out b, out c); }
    /// <summary>
    /// Returns a modified clone and leaves the input untouched. For example, FillRange(x, 0, 2, 3)
    /// on a 4-byte array throws because 2 + 3 exceeds 4.
    /// </summary>
    public static byte[] FillRange(this byte[] a, byte b, int c, int d) {
        if (c + d > a.Length)
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579563103));
        var e = (byte[])a.Clone();
        for (int f = c; f < c + d; f++)
            e[f] = b;
        return e;
    }
    /// <summary>
    /// b picks which pair table is used and c is the minimum width. d puts a space between byte
    /// pairs. e skips leading zero bytes and then strips leading '0' and space characters, but only
    /// when the final width exceeds c.
    /// </summary>
    public static string ToHexString(this byte[] a, bool b, int c, bool d, bool e) {
        if (a.Length == 0)
            return string.Empty;
        int f = c;
        int g = 0;
        if (e) {
            g = a.Length - 1;
            for (int h = 0; h < a.Length; h++)
                if (a[h] > 0) {
                    g = h;
                    int i = (a.Length - h) * 2;
                    f = i <= c ? c : i;
                    break;
                }
        }
        else {
            f = a.Length * 2;
            f = f < c ? c : f;
        }
        if (f == 0)
            return StringDecoder2.GetString(1580706923);
        var j = 0;
        if (d) {
            // Spacing adds one slot between each pair. Three bytes need 6 digits plus 2 spaces, so
            // f becomes 6 + 3 - 1 = 8.
            f += f / 2 - 1;
            j = 1;
        }
        var k = new char[f];
        for (int l = 0; l < k.Length; l++)
            k[l] = '0';
        if (d)
            for (int l = 2; l < k.Length; l += 3)
                k[l] = ' ';
        char[][] m = b ? primaryHexPairs : secondaryHexPairs;
        // Bytes are written from the last one backwards and right-aligned, so unused slots on the
        // left stay '0' as padding up to width c.
        int n = a.Length - 1, o = f - 1;
        while (n >= g) {
            var p = m[a[n--]];
            k[o--] = p[1];
            k[o--] = p[0];
            o -= j;
        }
        int q = 0;
        if (e && f > c)
            for (int l = 0; l < k.Length; l++) {
                char r = k[l];
                if (r != '0' && r != ' ') {
                    q = l;
                    break;
                }
            }
        return new string(k).Substring(q);
    }
    public static byte[] ParseHexString(this string g) {
        if (string.IsNullOrWhiteSpace(g)) {
            return new byte[0];
        }
        else {
            byte[] a;
            int h, i = 0;
            int b = g.Length;
            // When the string starts with the two-character prefix, that prefix is skipped before
            // the digits are counted.
            int c = g.StartsWith(StringDecoder2.GetString(1580464499), StringComparison.Ordinal) ? 2 : 0;
            i = c;
            int j, d = b - i;
            bool e = false;
            // An odd digit count makes the first digit a byte on its own. Three digits give two
            // bytes: the first from one digit, the second from the next two.
            if (d % 2 != 0) {
                e = true;
                d += 1;
            }
            a = new byte[d / 2];
            j = 0;
            if (e) {
                a[j++] = ByteArrayExtensions.hexValues[g[i]];
                i += 1;
            }
            while (i < g.Length) {
                h = ByteArrayExtensions.hexValues[g[i++]];
                int f = ByteArrayExtensions.hexValues[g[i++]];
                a[j++] = (byte)((h << 4) | f);
            }
            return a;
        }
    }
    static bool IsLittleEndianOrDefault(bool? a) {
        if (!a.HasValue) {
            return BitConverter.IsLittleEndian;
        }
        return a.Value; }
}
