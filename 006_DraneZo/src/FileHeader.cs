/*
 * Holds one font table's fields, filled by reading values from GlyphReader in a fixed sequence.
 * ReadFields takes 16-bit values into the short fields and a different reader into the int fields.
 * It fills the byte arrays in place and reads the long arrays one element at a time. ToString
 * joins the base text, the version and the four vendor bytes decoded as text.
 */
using System.Text;

internal sealed class FileHeader : GlyphTableBase
{
    private int version;
    private short averageCharWidth;
    private int weightClass;
    private int widthClass;
    private short typeFlags;
    private short subscriptXSize;
    private short subscriptYSize;
    private short subscriptXOffset;
    private short subscriptYOffset;
    private short superscriptXSize;
    private short superscriptYSize;
    private short superscriptXOffset;
    private short superscriptYOffset;
    private short strikeoutSize;
    private short strikeoutPosition;
    private short familyClass;
    /// <summary>
    /// These arrays are allocated at fixed sizes (10 and 4 bytes), and ReadFields fills them in
    /// place, so their lengths decide how many bytes are consumed.
    /// </summary>
    private byte[] panose = new byte[10];
    private long[] unicodeRanges = new long[4];
    private byte[] vendorId = new byte[4];
    private int selection;
    private int firstCharIndex;
    private int lastCharIndex;
    private int typoAscender;
    private int typoDescender;
    private int typoLineGap;
    private int winAscent;
    private int winDescent;
    private long[] codePageRanges = new long[2];

    [System.Runtime.CompilerServices.SpecialName]
    public override string TypeName()
    {
        return StringTable5.Lookup(-844871474);
    }

    /// <summary>
    /// The read order must match the stored layout exactly: each call consumes the next value, so
    /// swapping two lines or changing a field's type misaligns every field after it. The int and
    /// short reads are different methods, and using the wrong one changes how many bytes are taken.
    /// </summary>
    public override void ReadFields()
    {
        this.version = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.averageCharWidth = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.weightClass = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.widthClass = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.typeFlags = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.subscriptXSize = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.subscriptYSize = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.subscriptXOffset = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.subscriptYOffset = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.superscriptXSize = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.superscriptYSize = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.superscriptXOffset = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.superscriptYOffset = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.strikeoutSize = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.strikeoutPosition = GlyphReader.__n603c3fefb4c2681c7519eb54();
        this.familyClass = GlyphReader.__n603c3fefb4c2681c7519eb54();
        GlyphReader.__n87833b8e1ce46b9f55847c72(this.panose);
        // Reads exactly unicodeRanges.Length values, which is four with the current allocation.
        for (int i = 0; i < this.unicodeRanges.Length; i++)
        {
            this.unicodeRanges[i] = GlyphReader.__n6359d9a346f3c4c0bd2796c1();
        }

        GlyphReader.__n87833b8e1ce46b9f55847c72(this.vendorId);
        this.selection = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.firstCharIndex = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.lastCharIndex = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.typoAscender = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.typoDescender = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.typoLineGap = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.winAscent = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        this.winDescent = GlyphReader.__nf44bb81bf97cb9e6cece947f();
        // Only these two reads fill codePageRanges, so the array must keep at least two elements.
        this.codePageRanges[0] = GlyphReader.__n6359d9a346f3c4c0bd2796c1();
        this.codePageRanges[1] = GlyphReader.__n6359d9a346f3c4c0bd2796c1();
    }

    /// <summary>
    /// Encoding.Default depends on the runtime: the system ANSI code page on .NET Framework and
    /// UTF-8 on .NET Core and later, so non-ASCII vendor bytes can decode differently.
    /// </summary>
    public string DecodeText()
    {
        return Encoding.Default.GetString(this.vendorId);
    }

    public override string ToString()
    {
        string result = string.Concat(new string[]
        {
            base.ToString(),
            StringTable5.Lookup(-845037894),
            this.version.ToString(),
            StringTable5.Lookup(-845037737),
            this.DecodeText()
        });
        return result;
    }
}
