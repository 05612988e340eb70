using System;
using System.IO;
using System.Text;

/// <summary>
/// Encodes dotted object identifiers into their BER content bytes and maps identifier strings
/// through a fixed lookup table.
/// </summary>
internal static class AsnEncoding
{
    /// <summary>
    /// Returns the number of significant bits in value by binary search over shift amounts, e.g.
    /// 300 gives 9. The upper bound of 32 means values of 2^32 or more are not sized correctly.
    /// </summary>
    private static int BitLength(ulong value)
    {
        if(value == 0) return 0;

        int num1 = 0;
        int num2 = 32;
        while(num2 - num1 > 1)
        {
            int num3 = (num1 + num2) / 2;
            if((value >> num3) != 0)
                num1 = num3;
            else
                num2 = num3;
        }
        return num2;
    }

    /// <summary>
    /// Writes value as base-128 groups, most significant first, with the high bit set on every byte
    /// except the last. For example, 300 needs 9 bits, so it becomes two bytes: 0x82 then 0x2C.
    /// </summary>
    public static void WriteVarint(System.IO.MemoryStream writeStream, ulong value)
    {
        // (bits - 1) / 7 is the number of continuation bytes. Zero and values under 128 give no
        // iterations, so only the final byte is written.
        for(int index = (AsnEncoding.BitLength(value) - 1) / 7; index > 0; --index)
            writeStream.WriteByte((byte)(128UL | value >> index * 7 & (ulong)sbyte.MaxValue));
        writeStream.WriteByte((byte)(value & (ulong)sbyte.MaxValue));
    }

    public static byte[] EncodeObjectIdentifier(string oid)
    {
        ulong[] numArray;
        int index;
        int index1;
        using(MemoryStream memoryStream = new MemoryStream())
        {
            // Every component must parse as an unsigned decimal. An identifier with fewer than two
            // components throws when the first two are read.
            string[] strArray = oid.Split('.');
            numArray = new ulong[strArray.Length];
            for(index = 0; index < strArray.Length; ++index)
                numArray[index] = ulong.Parse(strArray[index]);
            // The first two arcs share one byte as first*40 + second, so "1.2" becomes 42. The sum
            // is cast to a byte without a range check, so large arcs wrap around.
            memoryStream.WriteByte((byte)(numArray[0] * 40UL + numArray[1]));
            for(index1 = 2; index1 < numArray.Length; ++index1)
                AsnEncoding.WriteVarint(memoryStream, numArray[index1]);
            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// Maps each recognised input string to its paired output. Any input not listed falls through
    /// to the final default string.
    /// </summary>
    public static string ResolveOidName(string hash)
    {
        if(hash == StringDecoder2.GetString(1581120186)) return StringDecoder2.GetString(1581105406);
        if(hash == StringDecoder2.GetString(1581106386)) return StringDecoder2.GetString(1581105290);
        if(hash == StringDecoder2.GetString(1581119509)) return StringDecoder2.GetString(1580704294);
        if(hash == StringDecoder2.GetString(1581106328)) return StringDecoder2.GetString(1581105326);
        if(hash == StringDecoder2.GetString(1581106365)) return StringDecoder2.GetString(1581105337);
        if(hash == StringDecoder2.GetString(1581107168)) return StringDecoder2.GetString(1581105989);
        if(hash == StringDecoder2.GetString(1581107125)) return StringDecoder2.GetString(1581106015);
        if(hash == StringDecoder2.GetString(1581106753)) return StringDecoder2.GetString(1581106001);
        if(hash == StringDecoder2.GetString(1581106788)) return StringDecoder2.GetString(1581106020);
        if(hash == StringDecoder2.GetString(1581106699)) return StringDecoder2.GetString(1581106043);
        if(hash == StringDecoder2.GetString(1581106896)) return StringDecoder2.GetString(1581105934);
        if(hash == StringDecoder2.GetString(1581106931)) return StringDecoder2.GetString(1581105947);
        if(hash == StringDecoder2.GetString(1581106834)) return StringDecoder2.GetString(1581105979);
        if(hash == StringDecoder2.GetString(1581105516)) return StringDecoder2.GetString(1581106119);
        if(hash == StringDecoder2.GetString(1581120870)) return StringDecoder2.GetString(1581106157);
        if(hash == StringDecoder2.GetString(1581120914)) return StringDecoder2.GetString(1581106059);
        if(hash == StringDecoder2.GetString(1581120951)) return StringDecoder2.GetString(1581106093);
        if(hash == StringDecoder2.GetString(1581120600)) return StringDecoder2.GetString(1581106103);
        if(hash == StringDecoder2.GetString(1581120637)) return StringDecoder2.GetString(1581105753);
        if(hash == StringDecoder2.GetString(1581120518)) return StringDecoder2.GetString(1581105763);
        if(hash == StringDecoder2.GetString(1581120554)) return StringDecoder2.GetString(1581105669);
        if(hash == StringDecoder2.GetString(1581120810)) return StringDecoder2.GetString(1581105710);
        if(hash == StringDecoder2.GetString(1581120968)) return StringDecoder2.GetString(1581105869);
        if(hash == StringDecoder2.GetString(1581121006)) return StringDecoder2.GetString(1581105873);
        if(hash == StringDecoder2.GetString(1581120908)) return StringDecoder2.GetString(1581105807);
        if(hash == StringDecoder2.GetString(1581120772)) return StringDecoder2.GetString(1581105838);
        if(hash == StringDecoder2.GetString(1581107051)) return StringDecoder2.GetString(1581108558);
        if(hash == StringDecoder2.GetString(1581105564)) return StringDecoder2.GetString(1581108570);
        if(hash == StringDecoder2.GetString(1581107083)) return StringDecoder2.GetString(1581108600);
        if(hash == StringDecoder2.GetString(1581106377)) return StringDecoder2.GetString(1581108489);
        if(hash == StringDecoder2.GetString(1581107090)) return StringDecoder2.GetString(1581108501);
        if(hash == StringDecoder2.GetString(1581105236)) return StringDecoder2.GetString(1581108521);
        if(hash == StringDecoder2.GetString(1581105485)) return StringDecoder2.GetString(1581108537);
        if(hash == StringDecoder2.GetString(1581106961)) return StringDecoder2.GetString(1581108699);
        if(hash == StringDecoder2.GetString(1581105572)) return StringDecoder2.GetString(1581108730);
        if(hash == StringDecoder2.GetString(1581105228)) return StringDecoder2.GetString(1581108639);
        if(hash == StringDecoder2.GetString(1581119550)) return StringDecoder2.GetString(1581108644);
        if(hash == StringDecoder2.GetString(1581106956)) return StringDecoder2.GetString(1581108303);
        if(hash == StringDecoder2.GetString(1581106423)) return StringDecoder2.GetString(1581108329);
        if(hash == StringDecoder2.GetString(1581107002)) return StringDecoder2.GetString(1581108337);
        if(hash == StringDecoder2.GetString(1581105268)) return StringDecoder2.GetString(1581108248);
        if(hash == StringDecoder2.GetString(1581105172)) return StringDecoder2.GetString(1581108287);
        if(hash == StringDecoder2.GetString(1581105214)) return StringDecoder2.GetString(1581108428);
        if(hash == StringDecoder2.GetString(1581105344)) return StringDecoder2.GetString(1581108445);
        if(hash == StringDecoder2.GetString(1581105389)) return StringDecoder2.GetString(1581108434);
        if(hash == StringDecoder2.GetString(1581107014)) return StringDecoder2.GetString(1581108451);
        if(hash == StringDecoder2.GetString(1581107167)) return StringDecoder2.GetString(1581108361);
        if(hash == StringDecoder2.GetString(1581105620)) return StringDecoder2.GetString(1581108375);
        if(hash == StringDecoder2.GetString(1581105656)) return StringDecoder2.GetString(1581108413);
        if(hash == StringDecoder2.GetString(1581106734)) return StringDecoder2.GetString(1581109067);
        if(hash == StringDecoder2.GetString(1581106893)) return StringDecoder2.GetString(1581109080);
        if(hash == StringDecoder2.GetString(1581105462)) return StringDecoder2.GetString(1581109097);
        if(hash == StringDecoder2.GetString(1581105522)) return StringDecoder2.GetString(1581109118);
        if(hash == StringDecoder2.GetString(1581105424)) return StringDecoder2.GetString(1581109007);
        return StringDecoder2.GetString(1581109020);
    }

    /// <summary>
    /// True only for the six listed strings. The comparison is ordinal and case-sensitive.
    /// </summary>
    internal static bool IsTrueLiteral(string hash)
    {
        return hash == StringDecoder2.GetString(1581109052) || hash == StringDecoder2.GetString(1581109190) || hash == StringDecoder2.GetString(1581109224) || hash == StringDecoder2.GetString(1581109234) || hash == StringDecoder2.GetString(1581109136) || hash == StringDecoder2.GetString(1581109174);
    }

    /// <summary>
    /// The first two strings tested here are the same ones ResolveOidName checks first.
    /// </summary>
    public static bool IsFalseLiteral(string hash)
    {
        return hash == StringDecoder2.GetString(1581120186) || hash == StringDecoder2.GetString(1581106386) || hash == StringDecoder2.GetString(1581108820) || hash == StringDecoder2.GetString(1581108856) || hash == StringDecoder2.GetString(1581108764) || hash == StringDecoder2.GetString(1581108768);
    }

    public static bool IsEmptyLiteral(string hash) => hash == StringDecoder2.GetString(1581108940);
}
