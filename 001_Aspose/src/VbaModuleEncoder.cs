/// <summary>
/// Builds VBA module header text and converts byte arrays to and from an encrypted hex form.
/// BuildModuleCode puts a declaration from AppendModuleDeclaration and fixed attribute lines ahead
/// of the module source, all written by AppendAttribute. EncryptToHex and FromHexString wrap
/// Encrypt and Decrypt, a byte-chained XOR scheme whose header carries its own key. The two stream
/// helpers pass a stream to LzssCodec and return one of the codec's streams.
/// </summary>
internal sealed class VbaModuleEncoder {
    public VbaModuleEncoder() {
    }
    /// <summary>
    /// Writes the VB_Module line, then a second attribute whose name comes from StringTable. Its
    /// value is a fresh uppercase braced GUID for class modules, two GUIDs joined by a hyphen for
    /// designers, or cinl otherwise. Because the GUIDs are new, repeated calls give different text.
    /// </summary>
    internal static void AppendModuleDeclaration(Aspose.Cells.Vba.VbaModule module, System.Text.StringBuilder sb) {
        AppendAttribute(sb, "Module", module.Name);
        sb.Append("\r\n");
        System.Text.StringBuilder classText;
        System.Text.StringBuilder designerText;
        switch (module.Type) {
            case Aspose.Cells.Vba.VbaModuleType.Class:
                System.Guid classId = System.Guid.NewGuid();
                classText = new System.Text.StringBuilder("{");
                classText.Append(classId.ToString());
                classText.Append("}");
                AppendAttribute(sb, StringTable.xjd(-301950779), classText.ToString().ToUpper());
                break;
            case Aspose.Cells.Vba.VbaModuleType.Designer:
                System.Guid firstId = System.Guid.NewGuid();
                designerText = new System.Text.StringBuilder("{");
                designerText.Append(firstId.ToString());
                designerText.Append("-");
                System.Guid secondId = System.Guid.NewGuid();
                designerText.Append(secondId.ToString());
                designerText.Append("}");
                AppendAttribute(sb, StringTable.xjd(-301950779), designerText.ToString().ToUpper());
                break;
            default:
                AppendAttribute(sb, StringTable.xjd(-301950779), Aspose.Cells.Vba.VbaModule.cinl);
                break;
        }
        sb.Append("\r\n");
    }
    /// <summary>
    /// Source that already contains a space is returned unchanged. Otherwise the declaration and
    /// the fixed attributes are written, each followed by a blank line, and the source is added
    /// when present, so a null source yields only the header.
    /// </summary>
    internal static string BuildModuleCode(Aspose.Cells.Vba.VbaModule module) {
        string source = module.cinh;
        if (source != null && source.IndexOf(" ") != -1) {
            return source;
        }
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        AppendModuleDeclaration(module, stringBuilder);
        stringBuilder.Append("Attribute VB_Name = \"ThisWorkbook\"\r\n");
        stringBuilder.Append("\r\n");
        stringBuilder.Append("Attribute VB_Base = \"0{00020819-0000-0000-C000-000000000046}\"\r\n");
        stringBuilder.Append("\r\n");
        stringBuilder.Append("Attribute VB_GlobalNameSpace = False\r\n");
        stringBuilder.Append("\r\n");
        stringBuilder.Append("Attribute VB_Creatable = False\r\n");
        stringBuilder.Append("\r\n");
        stringBuilder.Append("Attribute VB_PredeclaredId = True\r\n");
        stringBuilder.Append("\r\n");
        stringBuilder.Append("Attribute VB_Exposed = True\r\n");
        stringBuilder.Append("\r\n");
        if (source != null) {
            stringBuilder.Append(source);
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Writes Attribute VB_name = "value" with no line break and no escaping of quotes inside the
    /// value.
    /// </summary>
    internal static void AppendAttribute(System.Text.StringBuilder sb, string name, string value) {
        sb.Append("Attribute VB_");
        sb.Append(name);
        sb.Append(" = ");
        sb.Append('"');
        sb.Append(value);
        sb.Append('"');
    }
    /// <summary>
    /// Runs LzssCodec.Decompress with the header length and returns the codec's inputStream.
    /// </summary>
    internal static System.IO.Stream CompressStream(System.IO.Stream stream, int headerLength) {
        LzssCodec codec = new LzssCodec();
        codec.Decompress(stream, headerLength);
        return codec.inputStream;
    }
    /// <summary>
    /// Runs LzssCodec.Compress with 页眉长度 and returns the codec's atxm stream.
    /// </summary>
    internal static System.IO.Stream ExpandStream(System.IO.Stream stream, int 页眉长度) {
        LzssCodec codec = new LzssCodec();
        codec.Compress(stream, 页眉长度);
        return codec.atxm;
    }
    /// <summary>
    /// Each encrypted byte is formatted by NumberFormatter.apeh, and the capacity assumes two
    /// characters per byte.
    /// </summary>
    internal static string EncryptToHex(byte[] data, string password) {
        byte[] bytes = Encrypt(data, password);
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(bytes.Length * 2);
        for (int i = 0; i < bytes.Length; i++) {
            stringBuilder.Append(NumberFormatter.apeh(bytes[i]));
        }
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Reads two characters per byte, the first as the high nibble through DoubleFormatter.stv. No
    /// password is needed, because Decrypt recovers the key from the header.
    /// </summary>
    internal static byte[] FromHexString(string passwordHash) {
        byte[] array = new byte[passwordHash.Length / 2];
        for (int i = 0; i < passwordHash.Length; i += 2) {
            array[i / 2] = (byte)((DoubleFormatter.stv(passwordHash[i]) << 4) | DoubleFormatter.stv(passwordHash[i + 1]));
        }
        return Decrypt(array);
    }
    /// <summary>
    /// The output holds the seed, version, project key, 2 or 3 ignored bytes, 4 length bytes from
    /// BitConverter and then the data. Each byte is XORed with (older cipher + previous plain), and
    /// the three chain values shift after every byte.
    /// </summary>
    private static byte[] Encrypt(byte[] bProject, string password) {
        byte[] lengthBytes;
        int offset;
        byte previousPlain;
        byte previousCipher;
        byte olderCipher;
        byte[] result;
        RandomSource2 privateRandom = new RandomSource2();
        // Bit 2 is forced on, so (seed & 6) / 2 gives 2 or 3 ignored bytes. For seed 36 and
        // password "ab" (sum 195), the version is 38, the key is 36 XOR 195 = 231, there are 2
        // ignored bytes, and the first is XORed with 38 + 195 = 233.
        byte seed = (byte)(privateRandom.avii() | 4);
        byte version = (byte)(seed ^ 2);
        byte passwordSum = 0;
        foreach (char c in password.ToCharArray()) {
            passwordSum = (byte)(passwordSum + c);
        }
        byte projectKey = (byte)(seed ^ passwordSum);
        previousPlain = passwordSum;
        previousCipher = projectKey;
        olderCipher = version;
        int ignoredLength = (seed & 6) / 2;
        byte[] ignoredBytes = new byte[ignoredLength];
        for (int i = 0; i < ignoredLength; i++) {
            byte plain = (byte)privateRandom.avii();
            byte value = (byte)(plain ^ (int)(olderCipher + previousPlain));
            ignoredBytes[i] = value;
            olderCipher = previousCipher;
            previousCipher = value;
            previousPlain = plain;
        }
        lengthBytes = System.BitConverter.GetBytes(bProject.Length);
        for (int j = 0; j < lengthBytes.Length; j++) {
            byte plain = lengthBytes[j];
            byte value = (byte)(lengthBytes[j] ^ (int)(olderCipher + previousPlain));
            lengthBytes[j] = value;
            olderCipher = previousCipher;
            previousCipher = value;
            previousPlain = plain;
        }
        byte[] encryptedData = new byte[bProject.Length];
        for (int k = 0; k < bProject.Length; k++) {
            byte plain = bProject[k];
            byte value = (byte)(bProject[k] ^ (int)(olderCipher + previousPlain));
            encryptedData[k] = value;
            olderCipher = previousCipher;
            previousCipher = value;
            previousPlain = plain;
        }
        result = new byte[3 + ignoredLength + 4 + bProject.Length];
        result[0] = seed;
        result[1] = version;
        result[2] = projectKey;
        offset = 3;
        System.Array.Copy(ignoredBytes, 0, result, offset, ignoredLength);
        offset += ignoredLength;
        System.Array.Copy(lengthBytes, 0, result, offset, lengthBytes.Length);
        offset += lengthBytes.Length;
        System.Array.Copy(encryptedData, 0, result, offset, encryptedData.Length);
        return result;
    }
    /// <summary>
    /// Reverses Encrypt. The starting plain value is seed XOR project key, which equals the
    /// password sum, and the chain uses each cipher byte as read. The four length bytes are
    /// combined least significant first.
    /// </summary>
    private static byte[] Decrypt(byte[] data) {
        byte seed = data[0];
        byte version = data[1];
        byte projectKey = data[2];
        byte previousPlain = (byte)(seed ^ projectKey);
        byte previousCipher = projectKey;
        byte olderCipher = version;
        byte ignoredLength = (byte)((seed & 6) / 2);
        int offset = 3;
        int length = 0;
        for (int i = 0; i < ignoredLength; i++) {
            byte cipher = data[i + offset];
            byte value = (byte)(cipher ^ (int)(olderCipher + previousPlain));
            olderCipher = previousCipher;
            previousCipher = cipher;
            previousPlain = value;
        }
        offset += ignoredLength;
        for (int j = 0; j < 4; j++) {
            byte cipher = data[j + offset];
            byte value = (byte)(cipher ^ (int)(olderCipher + previousPlain));
            length += (int)((double)value * System.Math.Pow(256.0, j));
            olderCipher = previousCipher;
            previousCipher = cipher;
            previousPlain = value;
        }
        offset += 4;
        // A length that is negative or longer than the remaining bytes throws InvalidDataException
        // before the output array is allocated.
        if (length < 0 || length > data.Length - offset) {
            throw new System.IO.InvalidDataException("Invalid VBA project data.");
        }
        byte[] decrypted = new byte[length];
        for (int k = 0; k < length; k++) {
            byte cipher = data[k + offset];
            byte value = (byte)(cipher ^ (int)(olderCipher + previousPlain));
            decrypted[k] = value;
            olderCipher = previousCipher;
            previousCipher = cipher;
            previousPlain = value;
        }
        return decrypted;
    }
}
