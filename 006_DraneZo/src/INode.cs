/*
 * Decodes '&' character references in scanned text and reads font tables from streams or byte
 * arrays. EntityReferenceParser first checks for '&', then scans a hexadecimal, decimal or named
 * reference. It adds a text element with the decoded characters, or rewinds the cursor when
 * nothing valid is found. ResourceSerializer tells a collection from a single table by its first
 * four bytes and gives each table's start offset to a reader that builds it.
 */
using System.Collections.Generic;
using System.Text;

#nullable enable
internal sealed class EntityReferenceParser : RenderNode {
    /// <summary>
    /// Entry test for the scanner: ScanNewLine runs only when a '&amp;' is at the cursor.
    /// </summary>
    public override bool IsNewLine(ParseContext2 a) {
        return '&' == a.GetCursor().PeekChar();
    }

    /// <summary>
    /// Expects the cursor on '&amp;'. The start position c lets every failure path Seek back, so an
    /// Empty result leaves the cursor where it began; on success the cursor stays past the
    /// reference.
    /// </summary>
    public override StatusKey ScanNewLine(ParseContext2 a) {
        TextCursor b = a.GetCursor();
        int c = b.GetPosition();
        string d = null;
        b.Advance();
        if (a.GetCursor().PeekChar() == '#') {
            b.Advance();
            char g = a.GetCursor().PeekChar();
            if (g == 'x' || g == 'X') {
                b.Advance();
                IndexRange h = ReaderExtensions.ReadWhile(b, q => q != ';');
                // If no ';' follows the digits, or TryParse fails, d stays null and control
                // reaches the rewind at the end.
                if (b.NextChar() == ';') {
                    if (h.GetLength() < 1 || h.GetLength() > 6) {
                        b.Seek(c);
                        return StatusKey.Empty;
                    }
                    int e;
                    if (int.TryParse(b.GetSource().Substring(h), System.Globalization.NumberStyles.HexNumber, null, out e)) {
                        // Zero, values above the Unicode maximum 0x10FFFF, and surrogate code
                        // points, which ConvertFromUtf32 rejects, become U+FFFD. Example: '&#x41;'
                        // reads '41', parses to 65 and yields "A".
                        if (e == 0 || e > 1114111 || (e >= 0xD800 && e <= 0xDFFF)) {
                            e = 65533;
                        }
                        d = char.ConvertFromUtf32(e);
                    }
                }
            } else {
                IndexRange i = ReaderExtensions.ReadWhile(b, w => w != ';');
                if (b.NextChar() == ';') {
                    // Seven decimal digits are enough to reach 1114111, just as six hex digits
                    // reach 0x10FFFF.
                    if (i.GetLength() < 1 || i.GetLength() > 7) {
                        b.Seek(c);
                        return StatusKey.Empty;
                    }
                    int f;
                    if (int.TryParse(b.GetSource().Substring(i), out f)) {
                        // Unlike the hex branch, this also maps negatives: TryParse with default
                        // styles accepts a leading sign, so '&#-5;' parses to -5 and becomes
                        // U+FFFD.
                        if (f <= 0 || f > 1114111 || (f >= 0xD800 && f <= 0xDFFF)) {
                            f = 65533;
                        }
                        d = char.ConvertFromUtf32(f);
                    }
                }
            }
        } else {
            IndexRange k = ReaderExtensions.ReadWhile(b, ch => ch != ';');
            char[] l;
            // The lookup key is the name with its ';' but without '&'. For '&amp;' the range
            // covers 'amp', and the extra character adds the semicolon to give 'amp;'.
            if (b.NextChar() == ';' && GlyphLookup.TryGetChars(b.GetSource().Substring(k.GetStart(), k.GetLength() + 1), out l)) {
                d = new string(l);
            }
        }
        if (d != null) {
            // The range runs from the '&' at c to the cursor's current position, spanning the
            // whole consumed reference, while the element's text is the decoded string.
            TextElement j = a.GetFactory().CreateTextElement(a.GetContainer(), new IndexRange(c, b.GetPosition() - c), d);
            a.AddElement((RenderProcessorBase)j);
            return StatusKey.Matched;
        }
        b.Seek(c);
        return StatusKey.Empty;
    }
}

internal sealed class ResourceSerializer {
    /// <summary>
    /// When set, opening a single table from a stream throws IOException.
    /// </summary>
    private bool dirty;

    private System.Collections.Generic.List<int> offsets;

    public static ResourceSerializer Create() {
        return new ResourceSerializer();
    }

    public void SetDirty(bool a) {
        dirty = a;
    }

    public bool IsDirty() {
        return dirty;
    }

    public FontTable[] ReadDocuments(System.IO.StreamReader a) {
        if (IsCollection(a)) {
            return ReadTables(a);
        }

        return new FontTable[]{ReadSingleTable(a)};
    }

    /// <summary>
    /// Unlike ReadDocuments, which builds every table, this returns unbuilt readers so the caller
    /// chooses when to call Build.
    /// </summary>
    public FontTable.FontTableReader[] ReadDocumentItems(System.IO.StreamReader a) {
        if (IsCollection(a)) {
            return ReadReaders(a);
        }

        return new FontTable.FontTableReader[]{CreateReader(a)};
    }

    private FontTable ReadSingleTable(System.IO.StreamReader a) {
        return CreateReader(a).Build();
    }

    private FontTable[] ReadTables(System.IO.StreamReader a) {
        FontTable.FontTableReader[] b = ReadReaders(a);
        FontTable[] c = new FontTable[b.Length];
        for (int d = 0; d < c.Length; d++) {
            c[d] = b[d].Build();
        }

        return c;
    }

    /// <summary>
    /// Only the single-table stream path reaches this check. Collection streams are copied into a
    /// buffer and use the offset-based overload, as do all byte-array reads.
    /// </summary>
    private FontTable.FontTableReader CreateReader(System.IO.StreamReader a) {
        if (IsDirty()) {
            throw new System.IO.IOException(StringDecoder2.GetString(1580482637));
        }

        return FontTable.FontTableReader.Create(this, a);
    }

    private FontTable.FontTableReader[] ReadReaders(System.IO.StreamReader a) {
        // Copies the whole stream into a buffer sized by BaseStream.Length so tables can be read
        // at absolute offsets.
        ByteStreamWriter2 b = ByteStreamWriter2.Create((int)a.BaseStream.Length);
        b.ReadFrom(a);
        return ReadReaders(b);
    }

    /// <summary>
    /// Peeks at the first four bytes, then moves the stream back by four so the next read starts at
    /// the beginning again; this needs a seekable base stream.
    /// </summary>
    private static bool IsCollection(System.IO.StreamReader a) {
        byte[] b = new byte[4];
        a.BaseStream.Read(b, 0, b.Length);
        a.BaseStream.Position -= 4L;
        return FontTableTags.CollectionTag == FontTableTags.PackTagFromBytes(b);
    }

    public FontTable[] ReadDocuments(byte[] a) {
        ByteStreamWriter2 b = ByteStreamWriter2.Create(a);
        if (IsCollection((BigEndianTable)b)) {
            return ReadTables(b);
        }

        return new FontTable[]{ReadSingleTable(b)};
    }

    public FontTable.FontTableReader[] ReadDocumentItems(byte[] a) {
        ByteStreamWriter2 b = ByteStreamWriter2.Create(a);
        if (IsCollection((BigEndianTable)b)) {
            return ReadReaders(b);
        }

        return new FontTable.FontTableReader[]{CreateReader(b, 0)};
    }

    private FontTable ReadSingleTable(ByteStreamWriter2 a) {
        return CreateReader(a, 0).Build();
    }

    private FontTable[] ReadTables(ByteStreamWriter2 a) {
        FontTable.FontTableReader[] b = ReadReaders(a);
        FontTable[] c = new FontTable[b.Length];
        for (int d = 0; d < c.Length; d++) {
            c[d] = b[d].Build();
        }

        return c;
    }

    private FontTable.FontTableReader CreateReader(ByteStreamWriter2 a, int b) {
        return FontTable.FontTableReader.Create(this, a, b);
    }

    /// <summary>
    /// Header layout: a tag at 0 and a fixed value at 4, both read but not kept; the table count at
    /// 8; then one 32-bit offset per table from 12. Example: a count of 2 reads offsets at 12 and
    /// 16 and creates two readers over the same buffer. A count of 0 yields an empty array.
    /// </summary>
    private FontTable.FontTableReader[] ReadReaders(ByteStreamWriter2 a) {
        a.ReadInt32Checked(0);
        a.ReadFixedInt32(4);
        int b = a.ReadInt32Checked(8);
        if (b < 0) {
            throw new System.IO.IOException("Invalid font collection table count.");
        }

        System.Collections.Generic.List<int> g = new System.Collections.Generic.List<int>();
        int d = 12;
        int e = 0;
        while (e < b) {
            g.Add(a.ReadInt32Checked(d));
            e++;
            d += 4;
        }

        FontTable.FontTableReader[] c = new FontTable.FontTableReader[g.Count];
        for (int h = 0; h < c.Length; h++) {
            c[h] = CreateReader(a, g[h]);
        }

        return c;
    }

    private static bool IsCollection(BigEndianTable a) {
        byte[] b = new byte[4];
        a.ReadBytes(0, b, 0, b.Length);
        return FontTableTags.CollectionTag == FontTableTags.PackTagFromBytes(b);
    }

    /// <summary>
    /// Passes the list stored by SetOffsets to Save, or null if SetOffsets was never called.
    /// </summary>
    public void WriteDocument(FontTable a, System.IO.StreamWriter b) {
        a.Save(b, offsets);
    }

    /// <summary>
    /// Copies the list, so later changes by the caller don't alter what WriteDocument uses.
    /// </summary>
    public void SetOffsets(System.Collections.Generic.List<int> a) {
        offsets = new System.Collections.Generic.List<int>((System.Collections.Generic.IEnumerable<int>)a);
    }

    public FontTable.FontTableReader CreateDefaultItem() {
        return FontTable.FontTableReader.Create(this);
    }
}
