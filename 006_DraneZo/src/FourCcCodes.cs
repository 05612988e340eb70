/// <summary>
/// Converts between four-character ASCII codes and 32-bit unsigned integers, and keeps a table of
/// 47 decoded code strings. ParseFourCc packs the first character into the highest byte and the
/// last into the lowest. FormatFourCc reverses that packing and then passes the result to
/// IsKnownCode, which scans the table. The LookupKey fields are public, so other code can compare
/// against the same strings, and the private knownCodes array collects every one of them in
/// declaration order.
/// </summary>
internal sealed class FourCcCodes
{
    public static readonly string LookupKey01 = StringDecoder2.GetString(1580594577);

    public static readonly string LookupKey02 = StringDecoder2.GetString(1580594602);

    public static readonly string LookupKey03 = StringDecoder2.GetString(1580594623);

    public static readonly string LookupKey04 = StringDecoder2.GetString(1580594608);

    public static readonly string LookupKey05 = StringDecoder2.GetString(1580594245);

    public static readonly string LookupKey06 = StringDecoder2.GetString(1580594270);

    public static readonly string LookupKey07 = StringDecoder2.GetString(1580696750);

    public static readonly string LookupKey08 = StringDecoder2.GetString(1580594259);

    public static readonly string LookupKey09 = StringDecoder2.GetString(1580594276);

    public static readonly string LookupKey10 = StringDecoder2.GetString(1580594297);

    public static readonly string LookupKey11 = StringDecoder2.GetString(1580594290);

    public static readonly string LookupKey12 = StringDecoder2.GetString(1580594183);

    public static readonly string LookupKey13 = StringDecoder2.GetString(1580594200);

    public static readonly string LookupKey14 = StringDecoder2.GetString(1580594221);

    public static readonly string LookupKey15 = StringDecoder2.GetString(1580594214);

    public static readonly string LookupKey16 = StringDecoder2.GetString(1580594235);

    public static readonly string LookupKey17 = StringDecoder2.GetString(1580594380);

    public static readonly string LookupKey18 = StringDecoder2.GetString(1580594369);

    public static readonly string LookupKey19 = StringDecoder2.GetString(1580594394);

    public static readonly string LookupKey20 = StringDecoder2.GetString(1580594415);

    public static readonly string LookupKey21 = StringDecoder2.GetString(1580594400);

    public static readonly string LookupKey22 = StringDecoder2.GetString(1580594421);

    public static readonly string LookupKey23 = StringDecoder2.GetString(1580594318);

    public static readonly string LookupKey24 = StringDecoder2.GetString(1580594307);

    public static readonly string LookupKey25 = StringDecoder2.GetString(1580594324);

    public static readonly string LookupKey26 = StringDecoder2.GetString(1580594345);

    public static readonly string LookupKey27 = StringDecoder2.GetString(1580594338);

    public static readonly string LookupKey28 = StringDecoder2.GetString(1580674452);

    public static readonly string LookupKey29 = StringDecoder2.GetString(1580594359);

    public static readonly string LookupKey30 = StringDecoder2.GetString(1580595016);

    public static readonly string LookupKey31 = StringDecoder2.GetString(1580595037);

    public static readonly string LookupKey32 = StringDecoder2.GetString(1580595030);

    public static readonly string LookupKey33 = StringDecoder2.GetString(1580595051);

    public static readonly string LookupKey34 = StringDecoder2.GetString(1580595068);

    public static readonly string LookupKey35 = StringDecoder2.GetString(1580595057);

    public static readonly string LookupKey36 = StringDecoder2.GetString(1580594954);

    public static readonly string LookupKey37 = StringDecoder2.GetString(1580594975);

    public static readonly string LookupKey38 = StringDecoder2.GetString(1580594960);

    public static readonly string LookupKey39 = StringDecoder2.GetString(1580594981);

    public static readonly string LookupKey40 = StringDecoder2.GetString(1580595006);

    public static readonly string LookupKey41 = StringDecoder2.GetString(1580594995);

    public static readonly string LookupKey42 = StringDecoder2.GetString(1580595140);

    public static readonly string LookupKey43 = StringDecoder2.GetString(1580595161);

    public static readonly string LookupKey44 = StringDecoder2.GetString(1580595154);

    public static readonly string LookupKey45 = StringDecoder2.GetString(1580595175);

    public static readonly string LookupKey46 = StringDecoder2.GetString(1580595192);

    public static readonly string LookupKey47 = StringDecoder2.GetString(1580595085);

    /// <summary>
    /// Static initializers run in textual order, so this array must stay below the LookupKey
    /// fields; if it were moved above them, it would capture 47 nulls.
    /// </summary>
    private static readonly string[]
        knownCodes = new string[]{LookupKey01, LookupKey02, LookupKey03, LookupKey04, LookupKey05, LookupKey06, LookupKey07,
                                  LookupKey08, LookupKey09, LookupKey10, LookupKey11, LookupKey12, LookupKey13, LookupKey14,
                                  LookupKey15, LookupKey16, LookupKey17, LookupKey18, LookupKey19, LookupKey20, LookupKey21,
                                  LookupKey22, LookupKey23, LookupKey24, LookupKey25, LookupKey26, LookupKey27, LookupKey28,
                                  LookupKey29, LookupKey30, LookupKey31, LookupKey32, LookupKey33, LookupKey34, LookupKey35,
                                  LookupKey36, LookupKey37, LookupKey38, LookupKey39, LookupKey40, LookupKey41, LookupKey42,
                                  LookupKey43, LookupKey44, LookupKey45, LookupKey46, LookupKey47};

    public static uint
    ParseFourCc (string code)
    {
        // Length counts UTF-16 characters, so the check demands exactly four characters rather
        // than four bytes; the two strings passed to ArgumentException are its message and
        // parameter name.
        if (code.Length != 4)
        {
            throw new System.ArgumentException (StringDecoder2.GetString (1580595078),
                                                 StringDecoder2.GetString (1580595108));
        }

        // Encoding.ASCII replaces each character outside 0–127 with '?', so every byte is at most
        // 0x7F and the packed value never sets the top bit.
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes (code);
        // Packs big-endian: "ABCD" gives bytes 0x41, 0x42, 0x43 and 0x44, and the result
        // 0x41424344.
        return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
    }

    public static string
    FormatFourCc (uint value)
    {
        // Extracts the bytes from the highest down, the inverse of ParseFourCc: 0x41424344 gives
        // "ABCD", and 0 gives four NUL characters.
        byte[] bytes = new byte[4];
        // Masking with 255u after each shift keeps only the wanted byte before the narrowing cast.
        bytes[0] = (byte)(255u & value >> 24);
        bytes[1] = (byte)(255u & value >> 16);
        bytes[2] = (byte)(255u & value >> 8);
        bytes[3] = (byte)(255u & value);
        // Bytes above 0x7F decode to '?', so values built from non-ASCII bytes do not round-trip
        // through ParseFourCc.
        string code = System.Text.Encoding.ASCII.GetString (bytes);
        IsKnownCode (code);
        return code;
    }

    private static bool
    IsKnownCode (string code)
    {
        // Performs a linear scan over all 47 entries with ordinal string equality, and the first
        // match ends the loop.
        bool found = false;
        foreach (string known in knownCodes)
        {
            if (code == known)
            {
                found = true;
                break;
            }
        }

        if (!found)
        {
            return false;
        }

        return true;
    }
}
