/// <summary>
/// Saves a character map builder to bytes, XORs the leading bytes with a key taken from the entry
/// name, and stores the result in a new resource entry.
/// </summary>
internal static class PackageExporter {
    public static ResourceEntry5 ExportPackage(CharMapBuilder builder, string name, bool keepTables) {
        byte[] data;
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            builder.Save(stream, true, !keepTables);
            data = UtilityHelpers.ReadAllBytes(stream);
        }
        return CreateEntry(data, name);
    }
    private static ResourceEntry5 CreateEntry(byte[] data, string name) {
        byte[] content = ObfuscateFont(data, name);
        ResourceEntry5 entry = new ResourceEntry5(name, StringDecoder2.GetString(1580713723));
        entry.OpenStream().Write(content, 0, content.Length);
        return entry;
    }
    /// <summary>
    /// Changes the data in place for its first 32 bytes, so data shorter than 32 bytes throws
    /// IndexOutOfRangeException. Key bytes are read backwards and wrap around: with the 16-byte
    /// key, byte 0 uses key[15], byte 15 uses key[0] and byte 16 uses key[15] again.
    /// </summary>
    private static byte[] ObfuscateFont(byte[] data, string name) {
        byte[] key = GetKeyFromName(name);
        int i = 0;
        while (i < 32) {
            int keyIndex = key.Length - i % key.Length - 1;
            data[i] ^= key[keyIndex];
            i++;
        }
        return data;
    }
    /// <summary>
    /// The name without its extension must parse as a Guid, or the Guid constructor throws a
    /// FormatException.
    /// </summary>
    private static byte[] GetKeyFromName(string name) {
        return UtilityHelpers.GuidToBigEndianBytes(new System.Guid(System.IO.Path.GetFileNameWithoutExtension(name)));
    }
}
