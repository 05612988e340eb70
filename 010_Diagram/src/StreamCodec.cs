using System;
using System.IO;
using System.Text;

using Aspose.Diagram.Vba;

/// <summary>
/// Provides access to Vba utility methods.
/// </summary>
internal sealed class StreamCodec
{
    /// <summary>
    /// Adds module properties to a StringBuilder object.
    /// </summary>
    /// <param name="module">A vba module</param>
    /// <param name="sb">A StringBuilder</param>
    internal static void WriteModule(VbaModule module, StringBuilder sb)
    {
        AppendAttribute(sb, "Name", module.Name);
        sb.Append("\r\n");

        // Designer and Class modules get a fixed GUID prefix followed by freshly generated GUIDs,
        // so the text differs on every call and cannot be compared between runs.
        switch (module.Type)
        {
            case VbaModuleType.Designer:
                StringBuilder sbType = new StringBuilder(@"{794002F1-5BFE-11D1-A345-00AA005D4052}");
                sbType.Append(Guid.NewGuid().ToString());
                sbType.Append(StringTable.GetString2(-231302717));
                sbType.Append(Guid.NewGuid().ToString());
                sbType.Append('}');
                // Guid.ToString gives lowercase hex, and ToUpper raises it, so "ab12" becomes
                // "AB12"; the fixed prefix is already upper case.
                AppendAttribute(sb, "Type", sbType.ToString().ToUpper());
                break;

            case VbaModuleType.Class:
                StringBuilder sbClass = new StringBuilder(@"{794002F1-5BFE-11D1-A345-00AA005D4052}");
                sbClass.Append(Guid.NewGuid().ToString());
                sbClass.Append('}');
                AppendAttribute(sb, "Type", sbClass.ToString().ToUpper());
                break;

            default:
                // Every other module type writes the shared VbaModule.ModuleType value unchanged.
                AppendAttribute(sb, "Type", VbaModule.ModuleType);
                break;
        }

        sb.Append("\r\n");
    }

    /// <summary>
    /// Returns the module text data for writing to the project stream.
    /// </summary>
    /// <param name="module">A source module</param>
    internal static string ModuleText(VbaModule module)
    {
        string source = module.Source;

        // Returning marked text as is keeps a second call from adding a second header. A null
        // source skips this check and yields the header alone.
        if (source != null && source.IndexOf("IX745B6604ED754B82909AFD5256147978") != -1)
        {
            // already prepared, return immediately
            return source;
        }

        StringBuilder sb = new StringBuilder();

        // The order is fixed: Name and Type attributes, then the six string-table lines, each
        // ending in CRLF, then the source.
        StreamCodec.WriteModule(module, sb);

        sb.Append(StringTable.GetString2(-231302742));
        sb.Append("\r\n");
        sb.Append(StringTable.GetString2(-231302755));
        sb.Append("\r\n");
        sb.Append(StringTable.GetString2(-231303046));
        sb.Append("\r\n");
        sb.Append(StringTable.GetString2(-231303086));
        sb.Append("\r\n");
        sb.Append(StringTable.GetString2(-231303156));
        sb.Append("\r\n");
        sb.Append(StringTable.GetString2(-231302937));
        sb.Append("\r\n");

        if (source != null)
        {
            // add the source code after adding the metadata tags...
            sb.Append(source);
        }

        return sb.ToString();
    }

    /// <summary>
    /// No line break is written here; callers append CRLF themselves.
    /// </summary>
    internal static void AppendAttribute(StringBuilder sb, string name, string value)
    {
        sb.Append("Attribute ");
        sb.Append(name);
        sb.Append(" = ");
        sb.Append('"');
        sb.Append(value);
        sb.Append('"');
    }

    /// <summary>
    /// Runs a stream through the Decompress step of the LZ codec.
    /// </summary>
    /// <param name="s">A stream to process.</param>
    /// <param name="numBytes">Number of bytes.</param>
    /// <returns>
    /// The codec's input stream.
    /// </returns>
    internal static Stream CompressStream(Stream s, int numBytes)
    {
        // A new codec is created per call, so no state carries over between streams.
        LzCompressor c = new LzCompressor();
        c.Decompress(s, numBytes);
        return c.InputStream;
    }

    /// <summary>
    /// Runs a stream through the Compress step of the LZ codec.
    /// </summary>
    /// <param name="s">A stream to process.</param>
    /// <param name="numBytes">Number of bytes.</param>
    /// <returns>
    /// The codec's output stream.
    /// </returns>
    internal static Stream DecompressStream(Stream s, int numBytes)
    {
        LzCompressor c = new LzCompressor();
        c.Compress(s, numBytes);
        return c.OutputStream;
    }

    /// <summary>
    /// Encrypts data with the given key and returns it as a hex string
    /// </summary>
    /// <param name="data">The data</param>
    /// <param name="key">The key</param>
    /// <returns>
    /// Hex text of the encrypted data.
    /// </returns>
    internal static string ToHexCipher(byte[] data, string key)
    {
        // Output size follows Encrypt: 3 seed bytes, 2 or 3 filler bytes, 4 length bytes, then the
        // data. A 10-byte input gives 19 or 20 bytes before hex.
        byte[] hash = Encrypt(data, key);
        // The capacity assumes two characters per byte.
        StringBuilder hashStr = new StringBuilder(hash.Length * 2);
        for (int i = 0; i < hash.Length; ++i)
        {
            hashStr.Append(ValueFormatter.FormatIntStyleThree(hash[i]));
        }

        return hashStr.ToString();
    }

    /// <summary>
    /// Returns a byte[] given a hex string. Each pair of characters is converted to one byte, then the result is decrypted.
    /// </summary>
    /// <param name="hexString">Hex string to convert</param>
    /// <returns>
    /// A byte[] created from the input hexString.
    /// </returns>
    internal static byte[] FromHexCipher(string hexString)
    {
        // Each pair of characters becomes one byte, high nibble first, so "3F" gives 0x3F. An
        // odd-length string throws IndexOutOfRangeException when the loop reads past the last
        // character.
        byte[] d = new byte[hexString.Length / 2];
        for (int i = 0; i < hexString.Length; i += 2)
        {
            d[i / 2] = (byte)(HexDigitValue(hexString[i]) << 4 | HexDigitValue(hexString[i + 1]));
        }

        // No key is passed, because Decrypt recovers the key sum from the seed bytes.
        return Decrypt(d);
    }

    /// <summary>
    /// Returns an integer based on the hexadecimal digit passed. (0 - 9, a - f, A - F)
    /// </summary>
    /// <param name="hexDigit">A character from 0 - 9, a - f, or A - F</param>
    /// <returns>
    /// -1 if the digit is an unrecognized character, i.e. not in the valid hex digit set. The corresponding integer from 0 - 15 if it is. In the case of letters (case insensitive.)
    /// </returns>
    internal static int HexDigitValue(char hexDigit)
    {
        char digit = hexDigit;
        switch (digit)
        {
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                return hexDigit - '0';
            case 'A':
            case 'B':
            case 'C':
            case 'D':
            case 'E':
            case 'F':
            case 'a':
            case 'b':
            case 'c':
            case 'd':
            case 'e':
            case 'f':
                // ORing with 0x20 maps ASCII A-F onto a-f, so 'C' and 'c' both give 12.
                return (hexDigit | 0x20) - 'a' + 10;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Encrypts data with a key: three seed bytes, random ignored bytes, the length (4B) and the data.
    /// </summary>
    /// <param name="data">Data to encrypt.</param>
    /// <param name="key">Key for encrypting.</param>
    /// <returns>Encrypted data.</returns>
    private static byte[] Encrypt(byte[] data, string key)
    {
        Random rand = new Random();
        byte seed1 = (byte)(rand.Next() | 0x04);  // bit[2] must be equal to 1
        byte seed2 = (byte)(seed1 ^ 0x02);

        // add the characters of the key together
        byte numBytes = 0;
        // Each char is truncated to a byte, and the sum wraps modulo 256. For example, "AB" gives
        // 0x41 + 0x42 = 0x83.
        foreach (char c in key.ToCharArray())
        {
            numBytes += (byte)c;
        }

        // seed3 carries the key sum: seed1 ^ seed3 gives it back, and Decrypt uses it to restart
        // the chain.
        byte seed3 = (byte)(seed1 ^ numBytes);
        // Chain state: prev1 is the last plain byte, prev3 the last cipher byte and prev2 the
        // cipher byte before it. Each byte is XORed with the low 8 bits of prev2 + prev1.
        byte newByte, prev1 = numBytes, prev2 = seed2, prev3 = seed3;

        // Bit 2 is always set, so bits 1-2 give a filler count of 2 or 3. A seed1 of 0x05 gives 2
        // and 0x07 gives 3, and Decrypt recomputes the same count.
        byte[] initials = new byte[(seed1 & 0x06) >> 1];

        // write random ignored bytes
        for (int i = 0; i < initials.Length; i++)
        {
            byte current = (byte)rand.Next();
            // Filler bytes still advance the chain, so Decrypt must walk them even though it
            // discards them.
            newByte = (byte)(current ^ (prev2 + prev1));
            initials[i] = newByte;
            prev2 = prev3;
            prev3 = newByte;
            prev1 = current;
        }

        // write length to blob first (4B)
        byte[] lenArr = BitConverter.GetBytes(data.Length);
        // BitConverter uses machine byte order. Decrypt reads the least significant byte first,
        // which matches on little-endian hosts.
        for (int i = 0; i < lenArr.Length; i++)
        {
            byte current = lenArr[i];
            newByte = (byte)(current ^ (prev2 + prev1));
            lenArr[i] = newByte;
            prev2 = prev3;
            prev3 = newByte;
            prev1 = current;
        }

        // write the data to the encrypted stream
        byte[] d = new byte[data.Length];
        for (int i = 0; i < data.Length; ++i)
        {
            byte current = data[i];
            newByte = (byte)(current ^ (prev2 + prev1));
            d[i] = newByte;
            prev2 = prev3;
            prev3 = newByte;
            prev1 = current;
        }

        // write encrypted byte stream
        int offset = 3 + initials.Length + 4 + data.Length;
        // Layout: seed1, seed2, seed3, then the filler bytes, then 4 length bytes, then the data.
        byte[] encData = new byte[offset];

        // assign seeds
        encData[0] = seed1;
        encData[1] = seed2;
        encData[2] = seed3;

        // assign initials
        int mark1 = 3;
        Array.Copy(initials, 0, encData, mark1, initials.Length);

        // assign total count
        mark1 = mark1 + initials.Length;
        Array.Copy(lenArr, 0, encData, mark1, lenArr.Length);

        mark1 = mark1 + lenArr.Length;
        Array.Copy(d, 0, encData, mark1, d.Length);

        return encData;
    }

    /// <summary>
    /// This function reverses the encrypt algorithm. The first 3 bytes are the seeds, followed by the ignored bytes, the length (4B) and the data.
    /// </summary>
    /// <param name="data">Decoding data.</param>
    /// <returns>The payload.</returns>
    private static byte[] Decrypt(byte[] data)
    {
        // Each fixed-size read is checked first, so a truncated blob raises InvalidDataException
        // instead of an index error.
        if (data.Length < 3)
        {
            throw new InvalidDataException("Encrypted data is too short.");
        }

        byte seed1 = data[0], seed2 = data[1], encryptedSeed3 = data[2], numInitBytes = (byte)((seed1 & 0x06) >> 1);

        int mark = 3;

        if (data.Length < mark + numInitBytes + 4)
        {
            throw new InvalidDataException("Encrypted data is too short.");
        }

        int nByte, prev1, prev2, prev3, encArrMark;
        byte newByte;
        // This restores the key sum that Encrypt used as the first prev1.
        prev1 = (byte)(seed1 ^ encryptedSeed3);
        prev2 = seed2;
        prev3 = encryptedSeed3;

        for (int i = 0; i < numInitBytes; i++)
        {
            nByte = data[i + mark];
            // + binds tighter than ^, so this is nByte ^ (prev2 + prev1), matching Encrypt. prev3
            // takes the cipher byte and prev1 the plain byte, as in Encrypt.
            newByte = (byte)(nByte ^ prev2 + prev1);
            prev2 = prev3;
            prev3 = nByte;
            prev1 = newByte;
        }

        // payload byte count
        int byteCount = 0;
        mark = mark + numInitBytes;
        for (int i = 0; i < 4; i++)
        {
            nByte = data[i + mark];
            newByte = (byte)(nByte ^ prev2 + prev1);

            // LSB is on the far left
            encArrMark = (int)Math.Pow(256, i);
            // Bytes 0x10, 0, 0, 0 give 16. A top byte of 0x80 or more makes the unchecked int wrap
            // negative, which the check below rejects.
            encArrMark = encArrMark * newByte;

            // this is exactly the number of bytes we want to return
            byteCount = byteCount + encArrMark;
            prev2 = prev3;
            prev3 = nByte;
            prev1 = newByte;
        }

        mark = mark + 4;

        // A length larger than the remaining bytes is rejected; bytes after byteCount are ignored.
        if (byteCount < 0 || byteCount > data.Length - mark)
        {
            throw new InvalidDataException("Encrypted data length does not match its content.");
        }

        byte[] byteStr = new byte[byteCount];
        for (int i = 0; i < byteCount; i++)
        {
            nByte = data[i + mark];
            newByte = (byte)(nByte ^ prev2 + prev1);
            byteStr[i] = newByte;
            prev2 = prev3;
            prev3 = nByte;
            prev1 = newByte;
        }

        return byteStr;
    }
}
