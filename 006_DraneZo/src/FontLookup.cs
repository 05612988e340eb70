/*
 * Collects a downloaded soft font in pieces and turns it into a font stored by symbol set id.
 * BeginFont records the ids and starts a fragment list, and LoadSoftFont appends each piece.
 * EndFont joins the pieces, reads the big-endian header, picks a bitmap or TrueType parser from
 * the weight field, walks the named fragments, stores the result in itsResources and resets the
 * current-font state. Glyph data goes through ProcessGlyphData into PendingGlyph, and
 * CommitPending then writes that glyph into CurrentFont. SelectFont, GetFont, AddFont and
 * RemoveFont look up and manage the stored fonts.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Aspose.Pcl.Font;

internal sealed class FontLookup : SoftFontContext
{
    /// <summary>
    /// Downloaded fragment font symbol set id.
    /// </summary>
    private string itsSymbolSetId = null;
    /// <summary>
    /// Downloaded fragment font Id.
    /// </summary>
    private int itsFontId;
    /// <summary>
    /// Dictionary containg SS Resources.
    ///
    /// The key is the symboll set id.
    /// </summary>
    private IDictionary<string, FontMetrics> itsResources;
    /// <summary>
    /// Created fresh by BeginFont, so BeginFont must run before LoadSoftFont appends here or
    /// EndFont joins it.
    /// </summary>
    private IList<byte[]> fragments;
    /// <summary>
    /// The last TrueType glyph parsed without the 0xFFFF code. A later 0xFFFF glyph is parsed
    /// against it and flags it through SetUpdateTrueType.
    /// </summary>
    private SoftFontEntry itsLastGlyph;


    public FontLookup(RenderContext2 context)
        : base(context)
    {
        itsResources = new Dictionary<string, FontMetrics>();
    }

    public void BeginFont(string symbolSetId, int fontId)
    {
        itsSymbolSetId = symbolSetId;
        itsFontId = fontId;
        // Each BeginFont discards any fragments collected for a previous font.
        fragments = new List<byte[]>();
    }

    internal override void LoadSoftFont(byte[] fragment)
    {
        fragments.Add(fragment);
    }

    public void EndFont()
    {
        // With no fragments, nothing is parsed or stored, but the reset after this block still
        // runs.
        if (fragments.Count != 0)
        {
            byte[] fontData = JoinFragments();
            BigEndianReader font = new BigEndianReader(new MemoryStream(fontData));

            // Check for version number
            font.ReadUShort();

            // Get font orientation
            FontOrientation fontOrientation = (FontOrientation) font.ReadUShort();

            // Get symbol set
            SymbolSet symbolSet = FontCodeTables.GetSymbolSet(font.ReadShort());

            // Get weight
            TypeWeight weight = ByteUtils.BytesToTypeWeight(font.ReadUShort() & 255);
            font.ReadUShort();

            // get typeface family
            int tf = font.ReadShort();

            // Defaults to PCL_XL; only the TrueType branch switches it.
            SoftFontHeaderFormat softFontHeaderFormat = SoftFontHeaderFormat.PCL_XL;

            FontFileInfo softFont = null;
            // The low byte of the weight field chooses both the glyph interpreter and the font
            // parser. Any other weight throws, which skips the reset at the end, so the ids and
            // fragments from BeginFont stay in place.
            if (weight == TypeWeight.VARIABLE)
            {
                BitmapFontHeader psoftFont = new BitmapFontHeader(softFontHeaderFormat);
                psoftFont.SetOrientation(fontOrientation);
                psoftFont.SetSymbols(symbolSet);

                BitmapFont parser = new BitmapFont(psoftFont,
                    this.itsSymbolSetId, tf);
                this.Interpreter = new SoftFontBitmapReader();
                this.CurrentFont = parser;
                softFont = psoftFont;
            }
            else if (weight == TypeWeight.TRUETYPE)
            {
                softFontHeaderFormat = SoftFontHeaderFormat.TRUE_TYPE;

                FontHeader3 winSoftFont = new FontHeader3(softFontHeaderFormat);
                winSoftFont.SetSymbols(symbolSet);

                TrueTypeFont winparser = new TrueTypeFont(winSoftFont,
                    this.itsSymbolSetId, tf);
                this.Interpreter = new RecordReader2();
                this.CurrentFont = winparser;
                softFont = winSoftFont;
            }
            else
            {
                throw new NotSupportedException(
                    "While downloading font, can't be found property weight in font font font header file.");
            }

            string fragmentName = Encoding.Default.GetString(font.ReadBytes(2));

            // Names are two-byte codes read until the name built from two 0xFF bytes. The reader
            // is shared, so each next name is read from wherever Interpreter.WriteString left the
            // stream.
            while (fragmentName != Encoding.Default.GetString(new[] { (byte) 0xFF, (byte) 0xFF })) // Fragment Name
            {
                this.Interpreter.WriteString(font, softFont, fragmentName);
                byte[] buffer = font.ReadBytes(2);
                fragmentName = Encoding.Default.GetString(buffer);
            }

            // Falls back to a font from the host's storage, chosen by FontDefaults, when
            // CurrentFont is null.
            FontMetrics resource = CurrentFont == null
                ? new FontMetrics(Host.GetFontStorage().FindFont(FontDefaults.Family, FontDefaults.Style,
                    FontDefaults.Weight))
                : new FontMetrics(this.CurrentFont);
            // Dictionary.Add throws ArgumentException if this symbol set id is already stored, and
            // ArgumentNullException if the id is null.
            itsResources.Add(itsSymbolSetId, resource);
        }

        CurrentFont = null;
        itsFontId = -1;
        itsSymbolSetId = null;
    }

    public void SelectFont(string symbolSetId)
    {
        FontMetrics resource;
        // An unknown id or a stored null leaves CurrentFont unchanged.
        if (itsResources.TryGetValue(symbolSetId, out resource) && resource != null)
        {
            CurrentFont = resource.GetFontData();
        }
    }

    /// <summary>
    /// Updates font binary data.
    /// </summary>
    /// <param name="fragment">Updated font data.</param>
    internal override void ProcessGlyphData(byte[] fragment)
    {
        BigEndianReader font = new BigEndianReader(new MemoryStream(fragment));
        // Check if it is bitmap
        int format = font.ReadUShort();
        // When CurrentFont is not a BitmapFont, control falls through to the TrueType test and,
        // failing it, to NotSupportedException.
        if (format == SoftFontTables.GetFlag(SoftFontHeaderFormat.BITMAP))
        {
            if (CurrentFont is BitmapFont)
            {
                BitmapGlyph glyphData = new BitmapGlyph(SoftFontHeaderFormat.BITMAP);
                glyphData.SetId(itsCharCode);

                // A character code of 100 is stored as id 0xFF instead.
                if (glyphData.GetId() == 100)
                {
                    glyphData.SetId(0xFF);
                }

                Interpreter.ParseGlyph(font, glyphData, null);
                // The glyph waits in PendingGlyph until CommitPending writes it into the font.
                PendingGlyph = glyphData;
                return;
            }
        }

        if (format == SoftFontTables.GetFlag(SoftFontHeaderFormat.TRUE_TYPE) && CurrentFont is TrueTypeFont)
        {
            BlockWriter glyphData = new BlockWriter(SoftFontHeaderFormat.TRUE_TYPE);
            // Code 0xFFFF with an earlier glyph is a continuation: the previous glyph is flagged
            // for update, and the new glyph is neither made pending nor kept as itsLastGlyph.
            if (itsCharCode == 0xFFFF && itsLastGlyph != null)
            {
                ((BlockWriter) itsLastGlyph).SetUpdateTrueType(true);
            }
            else
            {
                PendingGlyph = glyphData;
            }

            glyphData.SetId(itsCharCode);

            // The previous glyph is passed so a continuation can be parsed against it.
            Interpreter.ParseGlyph(font, glyphData, itsLastGlyph);
            if (itsCharCode != 0xFFFF || itsLastGlyph == null)
            {
                itsLastGlyph = glyphData;
            }
        }
        else
        {
            throw new NotSupportedException("Unknown format:" + format);
        }
    }

    public void CommitPending()
    {
        // Bitmap glyphs are filed under the current itsCharCode. TrueType glyphs first reset
        // itsCharCode from their own id.
        if (PendingGlyph is BitmapGlyph)
        {
            ((BitmapFont) CurrentFont).UpdateGlyph((BitmapGlyph) PendingGlyph, itsCharCode);
        }
        else if (PendingGlyph != null)
        {
            itsCharCode = ((BlockWriter) PendingGlyph).GetId();
            if (!CurrentFont.IsGlyphFormatOk())
            {
                CurrentFont.SetGlyphFormatOk(true);
            }

            ((TrueTypeFont) CurrentFont).UpdateGlyph((BlockWriter) PendingGlyph,
                itsCharCode);
        }

        // Clearing PendingGlyph makes a second CommitPending call do nothing.
        PendingGlyph = null;
    }

    public FontMetrics GetFont(string symbolSetId)
    {
        // Returns null for an unknown id instead of throwing.
        if (itsResources.ContainsKey(symbolSetId))
        {
            return itsResources[symbolSetId];
        }
        return null;
    }

    public void AddFont(string symbolSetId, FontMetrics resource)
    {
        // Throws if the id is already present; RemoveFont on an absent id simply does nothing.
        itsResources.Add(symbolSetId, resource);
    }

    public void RemoveFont(string symbolSetId)
    {
        itsResources.Remove(symbolSetId);
    }

    /// <summary>
    /// Gets symbol set id.
    /// </summary>
    public string GetFontName()
    {
        return itsSymbolSetId;
    }

    internal void SetFontName(string symbolSetId)
    {
        itsSymbolSetId = symbolSetId;
    }

    /// <summary>
    /// Gets font id.
    /// </summary>
    public int GetFontId()
    {
        return itsFontId;
    }

    internal void SetFontId(int fontId)
    {
        itsFontId = fontId;
    }

    /// <summary>
    /// Gets list of fonts fragments.
    /// </summary>
    public IList<byte[]> GetFragments()
    {
        return fragments;
    }

    internal void SetFragments(IList<byte[]> value)
    {
        fragments = value;
    }

    /// <summary>
    /// Merges list of fragments into one binary stream.
    /// </summary>
    /// <returns>Font binary representation as byte array.</returns>
    protected internal byte[] JoinFragments()
    {
        // Works in two passes: the first sums the lengths to size the buffer exactly, and the
        // second copies each fragment at its running offset. For example, fragments of 3 and 5
        // bytes land at offsets 0 and 3 of an 8-byte array.
        int length = 0;

        // Get sum length
        foreach (byte[] e in fragments)
        {
            length += e.Length;
        }

        byte[] result = new byte[length];

        int pos = 0;
        foreach (byte[] entry in fragments)
        {
            Array.Copy(entry, 0, result, pos, entry.Length);
            pos += entry.Length;
        }

        return result;
    }
}
