/*
 * Supplies a font as a resource document in one of two ways: by resolving a named font and style
 * through the font configuration and copying its bytes into the document stream, or by parsing
 * font bytes read from a stream. For stream input, ReadFontFile picks a path by file extension.
 * Two extensions first have their leading 32 bytes XOR-unmasked with a key built from the GUID in
 * the file name. One of those two, and one further extension, are parsed as a font collection
 * whose first face's full name is read from its name table. That name, or an empty string, goes to
 * TrueTypeFontReader.Read3, which yields the ItemSettings kept in fontFile.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class EmbeddedFontSource2 : ResourceDocument {
    private string fontName;
    private FontStyle fontStyle;
    private ItemSettings fontFile;

    /// <summary>
    /// Loads at once, so fontFile and the document stream are filled before construction returns.
    /// </summary>
    private EmbeddedFontSource2(ResourceRegistry4 registry, string name, FontStyle style) : base(registry, true) {
        fontName = name;
        fontStyle = style;
        LoadFromFile();
    }

    /// <summary>
    /// Used by CloneFor; the clone takes the already resolved font object instead of resolving the
    /// font again.
    /// </summary>
    private EmbeddedFontSource2(ResourceRegistry4 registry, EmbeddedFontSource2 source) : base(registry, (ResourceDocument)source) {
        fontName = source.fontName;
        fontStyle = source.fontStyle;
        fontFile = source.fontFile;
    }

    /// <summary>
    /// Only a FileStream exposes a path, so other stream types leave the file path unset while
    /// their bytes are still copied into the document stream.
    /// </summary>
    internal override void LoadFromFile() {
        fontFile = FontConfiguration.GetInstance().ResolveFont(fontName, fontStyle, string.Empty);
        using (Stream stream = fontFile.GetSession().OpenStream()) {
            if (stream is FileStream fileStream) {
                SetFilePath(fileStream.Name);
            }
            SvgParser.CopyStreamPreservingPosition(stream, GetStream());
        }
    }

    internal ItemSettings GetFontFile() {
        return fontFile;
    }

    internal override string GetDescription() {
        return StringDecoder2.GetString(1580697201);
    }

    internal override string GetExtensionName() {
        return StringDecoder2.GetString(1580698058);
    }

    /// <summary>
    /// Returns early once a font file is set. Rewinds before parsing so reading starts at byte 0,
    /// and rewinds again in finally so later readers of the document stream also start at the
    /// beginning, even when parsing throws.
    /// </summary>
    private static void AssignFontFile(EmbeddedFontSource2 source, string fileName) {
        if (source.GetFontFile() != null) {
            return;
        }
        try {
            source.GetStream().Seek(0L, SeekOrigin.Begin);
            source.fontFile = ReadFontFile(source.GetStream(), fileName);
        } finally {
            source.GetStream().Seek(0L, SeekOrigin.Begin);
        }
    }

    /// <summary>
    /// Returns null only on the unmasked collection path when no full name can be read; the masked
    /// collection path throws instead.
    /// </summary>
    private static ItemSettings ReadFontFile(Stream stream, string fileName) {
        // Lowercased so that extension matching ignores case.
        string extension = Path.GetExtension(fileName).ToLower();
        if (extension == StringDecoder2.GetString(1581242192) || extension == StringDecoder2.GetString(1581242215)) {
            using (MemoryStream deobfuscated = new MemoryStream()) {
                Deobfuscate(stream, Path.GetFileName(fileName), deobfuscated);
                StreamSourceBase source = new ByteArrayStream(deobfuscated.ToArray());
                if (extension == StringDecoder2.GetString(1581242192)) {
                    return new TrueTypeFontReader().Read3(source, string.Empty);
                }
                string name;
                // The name is read from the unmasked copy, because TryReadFontName rewinds its
                // stream to position 0.
                if (!TryReadFontName(new ReaderAdapter((Stream)deobfuscated), out name)) {
                    throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
                }
                return new TrueTypeFontReader().Read3(source, name);
            }
        }
        // ToMemoryStream can hand back the input stream itself, so the finally block disposes only
        // a separate copy and leaves the caller's stream open.
        MemoryStream memory = UtilityHelpers.ToMemoryStream(stream);
        try {
            StreamSourceBase source = new ByteArrayStream(memory.ToArray());
            if (extension != StringDecoder2.GetString(1581224645)) {
                return new TrueTypeFontReader().Read3(source, string.Empty);
            }
            string name;
            if (TryReadFontName(new ReaderAdapter((Stream)memory), out name)) {
                return new TrueTypeFontReader().Read3(source, name);
            }
        } finally {
            if ((object)memory != (object)stream) {
                memory.Dispose();
            }
        }
        return null;
    }

    /// <summary>
    /// Reads the whole input and takes the part of the file name before its first dot as a GUID,
    /// which must parse or the Guid constructor throws. Two hex characters at a time of its
    /// formatted string become 16 key bytes. Only bytes 0 to 31 are XORed, with the key applied in
    /// reverse: byte 0 uses key[15], byte 15 uses key[0] and byte 16 uses key[15] again. All later
    /// bytes pass through unchanged.
    /// </summary>
    private static void Deobfuscate(Stream input, string fileName, Stream output) {
        byte[] data = new byte[input.Length];
        input.Read(data, 0, data.Length);
        string guid = new Guid(fileName.Split('.', StringSplitOptions.None)[0]).ToString(StringDecoder2.GetString(1580565994));
        byte[] key = new byte[16];
        for (int i = 0; i < key.Length; i++) {
            key[i] = Convert.ToByte(guid.Substring(i * 2, 2), 16);
        }
        for (int i = 0; i < 32; i++) {
            data[i] ^= key[key.Length - i % key.Length - 1];
        }
        output.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Checks a 4-character tag and one of two version values, reads the face count, and then
    /// follows only the first face's offset. At that face it checks the sfnt version, reads the
    /// table count, skips three 16-bit fields and scans the table records for the name table. Any
    /// mismatch gives false; a count of zero or less throws.
    /// </summary>
    private static bool TryReadFontName(ReaderAdapter reader, out string fontName) {
        fontName = string.Empty;
        reader.GetBaseStream().Position = 0L;
        string tag = new string(reader.ReadAsciiChars(4));
        if (tag != StringDecoder2.GetString(1580594577)) {
            return false;
        }
        int version = reader.ReadBigEndianInt32();
        if (version != 65536 && version != 131072) {
            return false;
        }
        int fontCount = reader.ReadBigEndianInt32();
        if (fontCount <= 0) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364637));
        }
        uint fontOffset = reader.ReadBigEndianUInt32();
        reader.GetBaseStream().Position = (long)fontOffset;
        int sfntVersion = reader.ReadBigEndianInt32();
        if (sfntVersion != 65536 && sfntVersion != 1330926671) {
            return false;
        }
        int tableCount = reader.ReadBigEndianUInt16();
        reader.ReadBigEndianUInt16();
        reader.ReadBigEndianUInt16();
        reader.ReadBigEndianUInt16();
        for (int i = 0; i < tableCount; i++) {
            HeaderRecord3 record = new HeaderRecord3(reader);
            if (record.Signature == StringDecoder2.GetString(1580696750)) {
                int tableOffset = record.SecondValue;
                reader.GetBaseStream().Position = (long)tableOffset;
                StringCatalog names = ReadNameTable(tableOffset, reader);
                string[] fullNames = names.GetAllStrings(FieldKey.FullName);
                // Takes the first entry GetAllStrings returns, whatever its platform or language.
                fontName = fullNames[0];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Expects the reader to sit at the start of the name table and accepts only format 0.
    /// </summary>
    private static StringCatalog ReadNameTable(int tableOffset, ReaderAdapter reader) {
        ushort format = reader.ReadBigEndianUInt16();
        if (format != 0) {
            throw new InvalidOperationException(StringDecoder2.GetString(1580364641));
        }
        ushort count = reader.ReadBigEndianUInt16();
        ushort stringOffset = reader.ReadBigEndianUInt16();
        StringCatalog catalog = new StringCatalog();
        for (int i = 0; i < count; i++) {
            int platformId = reader.ReadBigEndianUInt16();
            int encodingId = reader.ReadBigEndianUInt16();
            int languageId = reader.ReadBigEndianUInt16();
            int nameId = reader.ReadBigEndianUInt16();
            int length = reader.ReadBigEndianUInt16();
            int offset = reader.ReadBigEndianUInt16();
            Encoding encoding = null;
            // Platform 0 and platform 3 with encoding 0, 1 or 10 are decoded as big-endian UTF-16,
            // and platform 1 with the listed encodings as code page 1252. Records with any other
            // combination are skipped.
            switch (platformId) {
            case 0:
                encoding = Encoding.BigEndianUnicode;
                break;
            case 1:
                if (encodingId == 0 || encodingId == 1 || encodingId == 2 || encodingId == 3 || encodingId == 25) {
                    encoding = Encoding.GetEncoding(1252);
                }
                break;
            case 3:
                if (encodingId == 0 || encodingId == 1 || encodingId == 10) {
                    encoding = Encoding.BigEndianUnicode;
                }
                break;
            }
            if (encoding != null) {
                // Saves the record position so the loop can resume at the next record after
                // jumping to the string data.
                int position = (int)reader.GetBaseStream().Position;
                // For example, a table at 400 with string storage offset 78 and record offset 12
                // is read from byte 490.
                reader.GetBaseStream().Position = (long)(tableOffset + stringOffset + offset);
                byte[] bytes = reader.ReadBytes(length);
                string text = encoding.GetString(bytes);
                catalog.AddString((FieldKey)nameId, languageId, text);
                reader.GetBaseStream().Position = (long)position;
            }
        }
        return catalog;
    }

    /// <summary>
    /// EnsureNotClosed runs before the copy constructor builds the clone for the given registry.
    /// </summary>
    internal override ResourceDocument CloneFor(ResourceRegistry4 registry) {
        EnsureNotClosed();
        ResourceDocument clone = new EmbeddedFontSource2(registry, this);
        return clone;
    }
}
