/*
 * Serializes a font into memory and stores the bytes as a new archive entry after XOR-ing their
 * first 32 bytes with a key built from the entry's file name, which must parse as a GUID.
 */
using System;
static class ArchiveExtractor
{
    public static ArchiveEntry2 ExtractArchive(CharacterMap4 font, string entryName, bool keepLayout)
    {
        byte[] data;
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            font.Save(stream, true, !keepLayout);
            data = StreamCopier.ToArray(stream);
        }
        return CreateEntry(data, entryName);
    }
    private static ArchiveEntry2 CreateEntry(byte[] data, string entryName)
    {
        var obfuscated = Obfuscate(data, entryName);
        ArchiveEntry2 entry = new ArchiveEntry2(entryName, StringTable5.Lookup(-844732454));
        entry.GetStream().Write(obfuscated, 0, obfuscated.Length);
        return entry;
    }
    private static byte[] Obfuscate(byte[] data, string entryName)
    {
        byte[] key = GetKey(entryName);
        // Only the first 32 bytes change, in place, so data shorter than 32 bytes throws. Key
        // bytes are used from the end backwards, so index 0 takes the last key byte.
        for (int index = 0; index < 32; index++)
        {
            int keyIndex = key.Length - index % key.Length - 1;
            data[index] ^= key[keyIndex];
        }
        return data;
    }
    private static byte[] GetKey(string entryName)
    {
        // A base name that is not a GUID string makes new Guid throw.
        string baseName = System.IO.Path.GetFileNameWithoutExtension(entryName);
        return StreamCopier.GuidToBytes(new Guid(baseName));
    }
}
