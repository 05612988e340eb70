using System;
using System.Collections.Generic;
using System.IO;

using Posture = Aspose.Pcl.Font.Posture;
using SoftFontHeaderFormat = Aspose.Pcl.Font.SoftFontHeaderFormat;
using StrokeWeight = Aspose.Pcl.Font.StrokeWeight;

/// <summary>
/// Keeps downloaded soft fonts and symbol set data keyed by id, and tracks the active id of each.
/// Glyph data may arrive over several ProcessGlyphData calls, so the unfinished glyph is carried in
/// PendingGlyph between them.
/// </summary>
internal class SoftFontContext
{
    /// <summary>
    /// Rendering context the fonts belong to.
    /// </summary>
    protected internal RenderContext2 Host;

    /// <summary>
    /// Current font index.
    /// </summary>
    private int activeFontId;

    /// <summary>
    /// Current symbol set index.
    /// </summary>
    private int activeDataId;

    /// <summary>
    /// Current character code.
    /// </summary>
    protected internal int characterCode;

    /// <summary>
    /// Font by index.
    /// </summary>
    private Dictionary<int, FontMetrics> fonts;

    /// <summary>
    /// Current font.
    /// </summary>
    internal FontFile4 CurrentFont;

    /// <summary>
    /// Symbol set data by index.
    /// </summary>
    private Dictionary<int, FontDataSection> dataSections;

    /// <summary>
    /// Current symbol set data.
    /// </summary>
    internal FontDataSection CurrentData;

    /// <summary>
    /// Glyph still receiving data. A bitmap glyph stays here until it validates; a TrueType glyph
    /// stays until the next new glyph replaces it.
    /// </summary>
    internal SoftFontEntry PendingGlyph;

    /// <summary>
    /// Current font data decoder.
    /// </summary>
    protected internal FontDataDecoder Interpreter;

    /// <summary>
    /// Initializes a new instance of the <see cref="SoftFontContext"/> class.
    /// </summary>
    /// <param name="host">Rendering context.</param>
    internal SoftFontContext(RenderContext2 host)
    {
        this.Host = host;
        this.InitializeFields();
    }

    /// <summary>
    /// Initialize fields.
    /// </summary>
    private void InitializeFields()
    {
        this.fonts = new Dictionary<int, FontMetrics>();
        this.dataSections = new Dictionary<int, FontDataSection>();
    }

    /// <summary>
    /// Gets the current font index.
    /// </summary>
    /// <returns>Font index.</returns>
    public virtual int GetActiveFontId()
    {
        return this.activeFontId;
    }

    /// <summary>
    /// Sets the current font index.
    /// </summary>
    /// <param name="value">Font index.</param>
    public virtual void SetActiveFontId(int value)
    {
        // CurrentFont is looked up only when the id changes. Setting the same id again keeps
        // whatever CurrentFont holds, even if SetCurrentFont or LoadSoftFont replaced it. An id
        // with no stored font leaves CurrentFont null.
        if (this.activeFontId != value)
        {
            if (this.fonts.ContainsKey(value))
            {
                this.CurrentFont = this.fonts[value].GetFontData();
            }
            else
            {
                this.CurrentFont = null;
            }
        }

        this.activeFontId = value;
    }

    /// <summary>
    /// Gets the current symbol set index.
    /// </summary>
    /// <returns>Symbol set index.</returns>
    public virtual int GetActiveDataId()
    {
        return this.activeDataId;
    }

    /// <summary>
    /// Sets the current symbol set index.
    /// </summary>
    /// <param name="value">Symbol set index.</param>
    public virtual void SetActiveDataId(int value)
    {
        // Same rule as for fonts: CurrentData is refreshed only when the id changes, and it is
        // null for an id with no stored data.
        if (this.activeDataId != value)
        {
            if (this.dataSections.ContainsKey(value))
            {
                this.CurrentData = this.dataSections[value];
            }
            else
            {
                this.CurrentData = null;
            }
        }

        this.activeDataId = value;
    }

    /// <summary>
    /// Gets the current character code.
    /// </summary>
    /// <returns>Character code.</returns>
    public virtual int GetCharacterCode()
    {
        return this.characterCode;
    }

    /// <summary>
    /// Sets the current character code.
    /// </summary>
    /// <param name="value">Character code.</param>
    public virtual void SetCharacterCode(int value)
    {
        this.characterCode = value;
    }

    /// <summary>
    /// Sets the current font data decoder.
    /// </summary>
    /// <param name="value">Decoder.</param>
    public virtual void SetInterpreter(FontDataDecoder value)
    {
        this.Interpreter = value;
    }

    /// <summary>
    /// Add soft font to font resource and copy it to font store.
    /// </summary>
    /// <param name="bytes">Soft font data.</param>
    internal virtual void LoadSoftFont(byte[] bytes)
    {
        // Layout read here: a 4-byte big-endian length, then one format byte that is compared
        // against the SoftFontTables offsets.
        BigEndianReader df = new BigEndianReader(new MemoryStream(bytes));
        int dataLength = df.ReadInt32();

        int format = df.ReadByte() & 0xFF;
        SoftFontHeaderFormat fontFormat = SoftFontHeaderFormat.NONE;
        if (format == SoftFontTables.GetOffset(SoftFontHeaderFormat.BITMAP) || format == SoftFontTables.GetOffset(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
        {
            if (format == SoftFontTables.GetOffset(SoftFontHeaderFormat.BITMAP))
            {
                fontFormat = SoftFontHeaderFormat.BITMAP;
            }
            else
            {
                fontFormat = SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION;
            }

            BitmapFontHeader bmp = new BitmapFontHeader(fontFormat);
            BitmapFont bmp1Font = new BitmapFont(bmp, this.activeFontId);

            // ProcessGlyphData also uses the decoder chosen here, so glyph data must follow the
            // header of a font of the same format.
            this.Interpreter = new SoftFontBitmapReader();
            this.Interpreter.WriteInt(df, bmp, dataLength);
            this.CurrentFont = bmp1Font;
        }
        else if (format == SoftFontTables.GetOffset(SoftFontHeaderFormat.TRUE_TYPE))
        {
            fontFormat = SoftFontHeaderFormat.TRUE_TYPE;
            FontHeader3 ttf = new FontHeader3(fontFormat);
            TrueTypeFont ttfFont = new TrueTypeFont(ttf, this.activeFontId);

            this.Interpreter = new RecordReader2();
            this.Interpreter.WriteInt(df, ttf, dataLength);
            this.CurrentFont = ttfFont;
        }
        else if (format == SoftFontTables.GetOffset(SoftFontHeaderFormat.INTELLIFONT_BOUND) || format == SoftFontTables.GetOffset(SoftFontHeaderFormat.INTELLIFONT_UNBOUND))
        {
            // Intellifont formats are told apart only to name them in the exception.
            if (format == SoftFontTables.GetOffset(SoftFontHeaderFormat.INTELLIFONT_BOUND))
            {
                fontFormat = SoftFontHeaderFormat.INTELLIFONT_BOUND;
            }
            else
            {
                fontFormat = SoftFontHeaderFormat.INTELLIFONT_UNBOUND;
            }

            throw new NotSupportedException(string.Format("Soft font format {0} is not supported", SoftFontTables.GetName(fontFormat)));
        }
        else
        {
            throw new NotSupportedException(string.Format("Soft font format {0} is not supported", format));
        }

        FontMetrics pageFont;
        if (this.CurrentFont == null)
        {
            pageFont = new FontMetrics(this.Host.GetFontSettings().Derive(FontDefaults.DefaultFamily, FontDefaults.DefaultPosture, FontDefaults.DefaultWeight));
        }
        else
        {
            pageFont = new FontMetrics(this.CurrentFont);
        }

        // Add throws if a font is already stored under activeFontId; use SetFontById to replace
        // one.
        this.fonts.Add(this.activeFontId, pageFont);

        int id;
        // A header name that parses as an integer is also registered with CharsetMapper under that
        // number. Other names are not registered.
        bool success = int.TryParse(this.CurrentFont.GetHeader().GetName(), out id);
        if (success)
        {
            CharsetMapper.RegisterFont(id, this.CurrentFont.GetHeader().GetName());
        }
    }

    /// <summary>
    /// Add character patterns to soft characters dictionary.
    /// </summary>
    /// <param name="bytes">Soft characters data.</param>
    internal virtual void ProcessGlyphData(byte[] bytes)
    {
        BigEndianReader df = new BigEndianReader(new MemoryStream(bytes));

        // Intellifont glyph data is skipped without reading any further.
        int format = df.ReadByte();
        if (format == SoftFontTables.GetSize(SoftFontHeaderFormat.INTELLIFONT_BOUND) || format == SoftFontTables.GetSize(SoftFontHeaderFormat.INTELLIFONT_UNBOUND))
        {
            return;
        }

        // The continuation flag byte follows the format byte and is read before the format check.
        bool continuation = df.ReadBoolean();

        // Requires a loaded CurrentFont. Glyph data whose format differs from the current font is
        // dropped.
        if (format != SoftFontTables.GetSize(this.CurrentFont.GetHeader().GetFormat()))
        {
            return;
        }

        if (this.CurrentFont.GetHeader().GetFormat().Equals(SoftFontHeaderFormat.BITMAP) || this.CurrentFont.GetHeader().GetFormat().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
        {
            BitmapGlyph character = null;
            if (continuation)
            {
                if (this.PendingGlyph == null)
                {
                    // A continuation that arrives with no unfinished glyph has nothing to append
                    // to.
                    throw new SystemException("Bad data");
                }

                character = (BitmapGlyph)this.PendingGlyph;
            }
            else
            {
                character = new BitmapGlyph(this.CurrentFont.GetHeader().GetFormat());
                character.SetId(this.characterCode);
                // Code 32 is stored with id 255, while the font still keys the glyph by the
                // original code.
                if (character.GetId() == 32)
                {
                    character.SetId(255);
                }

                ((BitmapFont)this.CurrentFont).Add(character, this.characterCode);
            }

            this.Interpreter.WritePoint(df, character);

            // check characters complete
            if (character.Validate())
            {
                this.PendingGlyph = null;
            }
            else
            {
                this.PendingGlyph = character;
            }
        }
        else if (format == SoftFontTables.GetSize(SoftFontHeaderFormat.TRUE_TYPE))
        {
            BlockWriter character = null;
            if (continuation)
            {
                character = (BlockWriter)this.PendingGlyph;
            }
            else
            {
                // Code 65535 needs a pending glyph. With none, AssignAsContinuation is called on
                // null and throws.
                if (this.characterCode == 65535)
                {
                    // characters with character code 65535 are token characters for continuation of character sequences, just let them look like continuation in any case
                    character = (BlockWriter)this.PendingGlyph;
                    character.AssignAsContinuation(true);
                }
                else
                {
                    character = new BlockWriter(this.CurrentFont.GetHeader().GetFormat());
                    ((TrueTypeFont)this.CurrentFont).Add(character, this.characterCode);
                    character.SetId(this.characterCode);
                    if (character.GetId() == 32)
                    {
                        character.SetId(255);
                    }
                }
            }

            this.Interpreter.WritePoint(df, character);

            // A 65535 glyph never becomes pending itself, so the tokens that follow keep appending
            // to the same glyph.
            if (this.characterCode != 65535)
            {
                this.PendingGlyph = character;
            }
        }
    }

    /// <summary>
    /// Page font.
    /// </summary>
    /// <returns>Font.</returns>
    internal FontFile4 GetCurrentFont()
    {
        return this.CurrentFont;
    }

    /// <summary>
    /// Set page font.
    /// </summary>
    /// <param name="f">Font.</param>
    internal void SetCurrentFont(FontFile4 f)
    {
        this.CurrentFont = f;
    }

    /// <summary>
    /// Get font from default font store.
    /// </summary>
    /// <param name="index">Font index.</param>
    /// <returns>Font.</returns>
    internal virtual FontMetrics GetFontById(int index)
    {
        if (this.fonts.ContainsKey(index))
        {
            return this.fonts[index];
        }

        return null;
    }

    /// <summary>
    /// Insert font into default font store.
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="font">Font.</param>
    internal virtual void SetFontById(int index, FontMetrics font)
    {
        if (this.fonts.ContainsKey(index))
        {
            this.fonts[index] = font;
        }
        else
        {
            this.fonts.Add(index, font);
        }
    }

    /// <summary>
    /// Select soft font from page default font source.
    /// </summary>
    /// <param name="name">Font name.</param>
    /// <param name="bold">Bold flag.</param>
    /// <param name="italic">Italic flag.</param>
    /// <param name="size">Font size.</param>
    /// <param name="monoSpace">Monospace flag.</param>
    /// <returns>Selected font.</returns>
    internal virtual FontMetrics FindBestMatchingFont(string name, bool bold, bool italic, float size, bool monoSpace)
    {
        // Score per font: a name match gives 16. After that, any size (format value above 1) or a
        // rounded size difference of 0 adds 8, a matching italic adds 4, a matching bold adds 1
        // and a matching monospace adds 2. Example: name and size match, posture differs, bold and
        // monospace match: 16 + 8 + 1 + 2 = 27.
        int minWeight = 0;
        FontMetrics ff;
        int bestIndex = 0, bestWeight = 0, i = 0;
        foreach (int index in this.fonts.Keys)
        {
            ff = this.fonts[index];

            if (ff.GetFontHandle().GetHeader().GetName().Equals(name))
            {
                minWeight += 16;
                if ((int)ff.GetFontHandle().GetHeader().GetFormat() > 1 || GetDifference(ff.GetSize(), size) == 0)
                {
                    minWeight += 8;
                    if (TestPosture(ff.GetFontHandle().GetHeader().GetPosture()) == italic)
                    {
                        minWeight += 4;

                        if (TestStrokeWeight(ff.GetFontHandle().GetHeader().GetStrokeWeight()) == bold)
                        {
                            minWeight++;

                            if (ff.GetFontHandle().GetHeader().IsMonospaced() == monoSpace)
                            {
                                minWeight += 2;
                            }
                        }
                        else if (ff.GetFontHandle().GetHeader().IsMonospaced() == monoSpace)
                        {
                            minWeight += 2;
                        }
                    }
                    else if (TestStrokeWeight(ff.GetFontHandle().GetHeader().GetStrokeWeight()) == bold)
                    {
                        minWeight++;

                        if (ff.GetFontHandle().GetHeader().IsMonospaced() == monoSpace)
                        {
                            minWeight += 2;
                        }
                    }
                    else if (ff.GetFontHandle().GetHeader().IsMonospaced() == monoSpace)
                    {
                        minWeight += 2;
                    }
                }
            }

            // The first font seeds the best score. Later fonts win only with a strictly higher
            // score, so ties keep the earlier font in dictionary order.
            if (i == 0)
            {
                bestWeight = minWeight;
                bestIndex = index;
            }
            else if (minWeight > bestWeight)
            {
                bestWeight = minWeight;
                bestIndex = index;
            }

            minWeight = 0;
            i++;
        }

        FontMetrics result = null;
        // A score of 24 needs both name and size to match. With no fonts, or no such font, the
        // result is null.
        if (bestWeight >= 24)
        {
            result = this.fonts[bestIndex];
        }

        return result;
    }

    /// <summary>
    /// Add symbol set data.
    /// </summary>
    /// <param name="bytes">Symbol Set data.</param>
    internal void LoadDataSection(byte[] bytes)
    {
        BigEndianReader df = new BigEndianReader(new MemoryStream(bytes));

        FontDataSection fr = new FontDataSection(df);
        // Add throws if data already exists at activeDataId. CurrentData is not set here, and
        // calling SetActiveDataId with the same id will not refresh it.
        this.dataSections.Add(this.activeDataId, fr);
    }

    /// <summary>
    /// Clear symbol set data.
    /// </summary>
    internal void ClearData()
    {
        // CurrentData keeps its reference after the store is cleared.
        this.dataSections.Clear();
    }

    /// <summary>
    /// Delete all symbol sets allocated in page symbol set source
    /// with specified orientation flag.
    /// </summary>
    /// <param name="landscape">Land scape flag.</param>
    internal void RemoveDataByFlag(bool landscape)
    {
        int removed = default(int);
        IList<int> ls = new List<int>();
        // Keys are gathered first because removing from a Dictionary while enumerating it throws.
        foreach (int i in this.dataSections.Keys)
        {
            removed = i;

            FontDataSection pss = this.dataSections[removed];

            if (pss.IsLandscape() != landscape)
            {
                continue;
            }

            ls.Add(removed);
        }

        foreach (int ind in ls)
        {
            this.dataSections.Remove(ind);
        }
    }

    /// <summary>
    /// Clear symbol set with current index.
    /// </summary>
    internal void RemoveCurrentData()
    {
        this.dataSections.Remove(this.activeDataId);
    }

    /// <summary>
    /// Set orientation flag of the symbol set with current index.
    /// </summary>
    /// <param name="landscape">Land scape flag.</param>
    internal void SetCurrentDataFlag(bool landscape)
    {
        // Throws KeyNotFoundException when no symbol set is stored at the active id.
        this.dataSections[this.activeDataId].FlagOrientation(landscape);
    }

    /// <summary>
    /// Get size difference.
    /// </summary>
    /// <param name="x">First size.</param>
    /// <param name="a">Second size.</param>
    /// <returns>Difference.</returns>
    private static int GetDifference(float x, float a)
    {
        float returnvalue = x;
        float returnvalue1 = a;
        // Sizes are compared after rounding: 12 and 12.4 give 0, while 12 and 12.6 give 1.
        return (int)Math.Round(Math.Abs(returnvalue - returnvalue1));
    }

    /// <summary>
    /// Test stroke weight.
    /// </summary>
    /// <param name="w">Stroke weight value.</param>
    /// <returns>Test result.</returns>
    private static bool TestStrokeWeight(StrokeWeight w)
    {
        StrokeWeight returnvalue = w;
        // Stroke weight values above 7 count as bold.
        if ((int)returnvalue > 7)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Test Posture aspect.
    /// </summary>
    /// <param name="p">Posture value.</param>
    /// <returns>Test result.</returns>
    private static bool TestPosture(Posture p)
    {
        Posture returnvalue = p;
        if (returnvalue == Posture.ITALIC)
        {
            return true;
        }

        Posture returnvalue1 = p;
        if (returnvalue1 == Posture.ALTERNATE_ITALIC)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Copy this.
    /// </summary>
    /// <returns>Copy.</returns>
    internal object Clone()
    {
        // The copy shares the fonts dictionary, so fonts added through either one are seen by
        // both. Symbol set data, activeDataId and CurrentData are not copied, so the copy starts
        // with an empty store.
        SoftFontContext returnvalue = new SoftFontContext(this.Host);
        returnvalue.PendingGlyph = this.PendingGlyph;
        returnvalue.characterCode = this.characterCode;
        returnvalue.CurrentFont = this.CurrentFont;
        returnvalue.activeFontId = this.activeFontId;
        returnvalue.Interpreter = this.Interpreter;
        returnvalue.fonts = this.fonts;
        return returnvalue;
    }
}
