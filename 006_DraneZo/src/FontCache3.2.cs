/*
 * Caches styled fonts built from font metrics. GetFont sends metrics that come from a font file to
 * GetOrCreateFont and returns the metrics' own font source for all others. GetOrCreateFont groups
 * cache entries under a key made from the font name and handle. It reuses an entry whose glyphs,
 * metric value and style flags match; otherwise it builds new font data with BuildFontData and
 * appends an entry. BuildFontData copies the handle's header and glyph entries into a
 * ResourceTable2, saves the resulting descriptor to memory and parses it back into FontData2. The
 * static ExportFiles writes a handle's header and glyph data to disk on its own path.
 */
using System;
using System.Collections.Generic;

internal sealed class FontCache3 : FontManager2
{
    /// <summary>
    /// Maps each base key to every entry built under it. Nothing in this class removes entries, and
    /// Reset has an empty body.
    /// </summary>
    private IDictionary<string,List<CacheEntry>> fontsByKey;
    /// <summary>
    /// One counter serves all groups, so suffixes rise across the whole cache rather than per key.
    /// For example, the first collision in group A gets 0, and a later first collision in group B
    /// gets 1.
    /// </summary>
    private int keyCounter;
    /// <summary>
    /// Passed to CharacterClassTables.GetWidth when BuildFontData converts bitmap glyph widths.
    /// </summary>
    private bool dimensionToPoints;
    /// <summary>
    /// Static, so it counts SaveFont calls across all instances, including calls made while saving
    /// is disabled.
    /// </summary>
    private static int savedCount;
    /// <summary>
    /// Both constructors set this to true. It only gates the file write in SaveFont.
    /// </summary>
    private bool saveEnabled;
    public FontCache3(RenderContext2 context)
        : base(context)
    {
        this.fontsByKey = new Dictionary<string,List<CacheEntry>>();
        this.keyCounter = 0;
        this.dimensionToPoints = false;
        this.saveEnabled = true;
    }
    /// <summary>
    /// Runs the same setup as the other constructor, then replaces the default false with the
    /// caller's dimensionToPoints.
    /// </summary>
    public FontCache3(RenderContext2 context, bool dimensionToPoints)
        : base(context)
    {
        this.fontsByKey = new Dictionary<string,List<CacheEntry>>();
        this.keyCounter = 0;
        this.dimensionToPoints = false;
        this.saveEnabled = true;
        this.dimensionToPoints = dimensionToPoints;
    }
    /// <summary>
    /// Only metrics whose IsFromFontFile is true are cached. The rest return their font source
    /// directly, with no lookup or build.
    /// </summary>
    public StyledFont GetFont(FontMetrics txtColumn)
    {
        StyledFont resultFont;
        if (txtColumn.IsFromFontFile())
        {
            resultFont = this.GetOrCreateFont(txtColumn);
            return resultFont;
        }
        else
        {
            return txtColumn.GetFontSource();
        }
    }
    /// <summary>
    /// Requires a non-null font handle and throws otherwise. The group key is formatted from the
    /// font name, with one substring replaced, and a value taken from the handle.
    /// </summary>
    public StyledFont GetOrCreateFont(FontMetrics txtColumn)
    {
        if (txtColumn.GetFontHandle() != null)
        {
            string keyFamily = string.Format(StringTable5.Lookup(-844750345), txtColumn.GetFontName().Replace(StringTable5.Lookup(-844751025), StringTable5.Lookup(-844190012)), txtColumn.GetFontHandle().__nfaa78e8e3af448925e95a202());
            string originalKey = keyFamily;
            List<CacheEntry> listFonts;
            CacheEntry foundFont = null;
            // Creates an empty group before the lookup so that listFonts is never null and a new
            // entry can always be appended.
            if (!this.fontsByKey.ContainsKey(keyFamily))
            {
                this.fontsByKey.Add(keyFamily, new List<CacheEntry>());
            }
            listFonts = this.fontsByKey[keyFamily];
            // A hit needs the same glyphs according to HaveSameGlyphs, the same signed metric
            // value that StyledFont later receives in absolute form, and equal style flags. The
            // first match wins, and RefreshFont may rebuild it before it is returned.
            foreach (CacheEntry fontItem in listFonts)
            {
                if (this.HaveSameGlyphs(txtColumn, fontItem.Metrics) && txtColumn.__n0afea4d66d2f91bfd0bcec80() == fontItem.Metrics.__n0afea4d66d2f91bfd0bcec80() && txtColumn.GetStyleFlags() == fontItem.Metrics.GetStyleFlags())
                {
                    foundFont = fontItem;
                    this.RefreshFont(fontItem);
                    break;
                }
            }
            if (foundFont != null)
            {
                return foundFont.Font;
            }
            else if (listFonts.Count > 0)
            {
                keyFamily = this.MakeUniqueKey(keyFamily);
            }
            {
                // The entry stores the group key for lookup and the possibly suffixed key used to
                // build the data, so that RefreshFont can rebuild under the same name.
                FontData2 fFam = this.BuildFontData(keyFamily, txtColumn);
                // The metric value is compared signed but passed as its absolute value. The style
                // flags are cast directly to System.Drawing.FontStyle bits.
                StyledFont resultFont = new StyledFont(Math.Abs(txtColumn.__n0afea4d66d2f91bfd0bcec80()), (global::System.Drawing.FontStyle)txtColumn.GetStyleFlags(), fFam);
                listFonts.Add(new CacheEntry(originalKey, keyFamily, txtColumn, resultFont));
                return resultFont;
            }
        }
        else
        {
            throw new Exception(StringTable5.Lookup(-844191680));
        }
    }
    public void Reset()
    {
    }
    /// <summary>
    /// Rebuilds when the built font reports a count lower than the handle's glyph list count plus
    /// one. For example, 8 against 10 glyph entries gives 8 &lt; 11, so it rebuilds. The entry
    /// keeps its existing StyledFont instance and passes the rebuilt one to CopyFrom.
    /// </summary>
    private void RefreshFont(CacheEntry fontItem)
    {
        if (fontItem.Font.Font().crxl().beyg() < fontItem.Metrics.GetFontHandle().cure().Count + 1)
        {
            FontData2 fFam = this.BuildFontData(fontItem.UniqueKey, fontItem.Metrics);
            StyledFont resultFont = new StyledFont(Math.Abs(fontItem.Metrics.__n0afea4d66d2f91bfd0bcec80()), (global::System.Drawing.FontStyle)fontItem.Metrics.GetStyleFlags(), fFam);
            fontItem.Font.CopyFrom(resultFont);
        }
    }
    /// <summary>
    /// Takes the TrueTypeFont branch when the handle is that type. Any other handle is cast to
    /// BitmapFont, which throws if it is neither. Both branches set a header entry and then
    /// register one record per accepted glyph before the table is serialized.
    /// </summary>
    private FontData2 BuildFontData(string keyFamily, FontMetrics txtColumn)
    {
        ResourceTable2 fmtCtxt = new ResourceTable2();
        IDictionary<int, int> names;
        int nameID;
        TrueTypeFont cidfont;
        {
            if (txtColumn.GetFontHandle() is TrueTypeFont)
            {
                cidfont = (TrueTypeFont)txtColumn.GetFontHandle();
                FontHeader3 fontFile = (FontHeader3)cidfont.__n77f6557ec3e1ba9b62c9444e();
                IList<SoftFontEntry> names2 = cidfont.cure();
                byte[] embeddedFont = fontFile.__n6072bb4148af95c642569eb0();
                fmtCtxt.SetCurrentEntry(new ResourceTable2.FlaggedEntry(false, keyFamily, txtColumn.__n0afea4d66d2f91bfd0bcec80(), txtColumn.GetFontHandle().__n77f6557ec3e1ba9b62c9444e().dmou, txtColumn.GetDescent(), txtColumn.GetLeading(), embeddedFont));
                // Maps a glyph code to the first glyph id seen with that code. For example,
                // entries (id 5, code 65) then (id 9, code 65) both register under id 5.
                names = new Dictionary<int, int>();
                // Glyph records are registered only when curi() is positive. Otherwise the table
                // holds just the header entry with the embedded font bytes.
                if (cidfont.curi() > 0)
                {
                    // Each list item is cast to BlockWriter as it is enumerated, and null items
                    // are skipped.
                    foreach (BlockWriter word in names2)
                    {
                        if (word != null)
                        {
                            nameID = word.GetId();
                            if (!names.ContainsKey(word.__n6b4c67e6c26cc897150c58f4()))
                            {
                                names.Add((int)word.__n6b4c67e6c26cc897150c58f4(), nameID);
                            }
                            else
                            {
                                nameID = names[word.__n6b4c67e6c26cc897150c58f4()];
                            }
                            fmtCtxt.Register(new ResourceTable2.IndexedEntry(nameID, word.__n6b4c67e6c26cc897150c58f4(), word.GetData(), (short)word.azyi()));
                            // When the flag is set and the extra map exists, each extra key is
                            // registered under the same id, except keys already recorded as
                            // primary codes in names.
                            if (word.__n4ee697e46945ba73bb4e76e0() && word.azyk() != null)
                            {
                                foreach (int key in word.azyk().Keys)
                                {
                                    if (!names.ContainsKey(key))
                                    {
                                        fmtCtxt.Register(new ResourceTable2.IndexedEntry(nameID, key, word.azyk()[key], (short)word.azyi()));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                BitmapFont type1 = (BitmapFont)txtColumn.GetFontHandle();
                BitmapFontHeader fontFile = (BitmapFontHeader)type1.__n77f6557ec3e1ba9b62c9444e();
                IList<SoftFontEntry> names3 = type1.cure();
                fmtCtxt.SetCurrentEntry(new ResourceTable2.PairedEntry(keyFamily, txtColumn.__n0afea4d66d2f91bfd0bcec80(), txtColumn.GetFontHandle().__n77f6557ec3e1ba9b62c9444e().dmou, txtColumn.GetDescent(), txtColumn.GetLeading(), fontFile.__n378544bc94ac79f745b04ced(), fontFile.__n005ee24d311890f77ae48f30()));
                // Here names is keyed by glyph id, so the first glyph with a given id is
                // registered and later duplicates are dropped.
                names = new Dictionary<int, int>();
                foreach (BitmapGlyph word2 in names3)
                {
                    nameID = word2.GetId();
                    if (!names.ContainsKey(nameID))
                    {
                        names.Add(nameID, nameID);
                        fmtCtxt.Register(new ResourceTable2.ShortRecord(nameID, (short)CharacterClassTables.GetWidth(word2.__n5447f02bd765b31fe22d4fa3(), this.dimensionToPoints), word2.__n1f8f076116b55c3cc64632cf(), word2.__n82ebfe51149e986c07e88cc6(), word2.__n075407b7edde781406566adf(), word2.__n9ba3a4997dedddd7eb89a9a4(), word2.__n88bf6685df8f9e89dd9f6ae7(), (short)word2.__nbb4a5f7d6f3fa34ffdfc16c0(), word2.GetData()));
                    }
                }
            }
        }
        {
            // The ResourceTable2 is cast to FontFile3 to create a descriptor. The descriptor is
            // saved to a memory stream, and its bytes are parsed by bmc.aqpy together with the
            // descriptor's description to produce the returned FontData2.
            IFontDescriptor srcData = ElementBase5.Create((FontFile3)fmtCtxt);
            {
                System.IO.MemoryStream readOnlyStream = new System.IO.MemoryStream();
                srcData.AsContainer().Save(readOnlyStream);
                {
                bmc factory = new bmc();
                    FontData2 FontFile = factory.aqpy(new ByteArraySource(readOnlyStream.ToArray()), srcData.GetDescription());
                    return FontFile;
                }
            }
        }
    }
    /// <summary>
    /// Appends a separator and the current counter, then increments the counter. With the counter
    /// at 3, the result ends in "3" and the counter becomes 4.
    /// </summary>
    private string MakeUniqueKey(string keyFamily)
    {
        string resultReplace;
        {
            resultReplace = keyFamily + StringTable5.Lookup(-844751033) + this.keyCounter++;
        }
        return resultReplace;
    }
    /// <summary>
    /// The same metrics object or the same handle counts as a match at once. Otherwise the glyph
    /// counts must be equal, and every glyph id in x must exist in y's handle with data of equal
    /// byte length. The byte contents are not compared.
    /// </summary>
    private bool HaveSameGlyphs(FontMetrics x, FontMetrics y)
    {
        if (x == y || x.GetFontHandle() == y.GetFontHandle())
        {
            return true;
        }
        IList<SoftFontEntry> letters = x.GetFontHandle().cure();
        SoftFontEntry letter1;
        IList<SoftFontEntry> letters2 = y.GetFontHandle().cure();
        if (letters.Count != letters2.Count)
        {
            return false;
        }
        foreach (SoftFontEntry letter2 in letters)
        {
            int nameID = letter2.GetId();
            letter1 = y.GetFontHandle().__n624d4c6a3c8b1b604d65935b(nameID);
            if (letter1 == null || letter1.GetData().Length != letter2.GetData().Length)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// The output path is a string-table prefix, the descriptor title and a string-table suffix,
    /// resolved to a full path. The counter increments whether or not the write happens.
    /// </summary>
    public void SaveFont(IFontDescriptor srcData)
    {
        if (this.saveEnabled)
        {
            srcData.AsContainer().Save(System.IO.Path.GetFullPath(StringTable5.Lookup(-844191642) + srcData.GetTitle() + StringTable5.Lookup(-844748759)));
        }
        FontCache3.savedCount++;
    }
    /// <summary>
    /// Does nothing without a handle. It creates the output directory if it is missing, and writes
    /// only when the target file does not exist yet, so an existing export is never overwritten.
    /// Each file has an ASCII header line followed by one ASCII line and the raw bytes for each
    /// glyph. The TrueType branch also writes the embedded font bytes after its header.
    /// </summary>
    public static void ExportFiles(FontMetrics metrics, bool toPoints)
    {
        if (metrics.GetFontHandle() != null)
        {
            string word = global::System.IO.Path.GetFullPath(string.Format(StringTable5.Lookup(-845015922), StringTable5.Lookup(-844191730), StringTable5.Lookup(-844191714), StringTable5.Lookup(-844191709)));
            if (!global::System.IO.Directory.Exists(word))
            {
                global::System.IO.Directory.CreateDirectory(word);
            }
            if (metrics.GetFontHandle() is TrueTypeFont)
            {
                TrueTypeFont cidfont = (TrueTypeFont)metrics.GetFontHandle();
                FontHeader3 fontfile = (FontHeader3)cidfont.__n77f6557ec3e1ba9b62c9444e();
                global::System.Collections.Generic.IList<SoftFontEntry> names = cidfont.cure();
                byte[] data = fontfile.__n6072bb4148af95c642569eb0();
                string filcid = word + metrics.GetFontName() + StringTable5.Lookup(-844191694);
                if (!global::System.IO.File.Exists(filcid))
                {
                    using (global::System.IO.FileStream afcid = global::System.IO.File.Create(filcid))
                    {
                        try
                        {
                            byte[] info = global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844191548) + fontfile.dmou + StringTable5.Lookup(-845037907) + metrics.__n0afea4d66d2f91bfd0bcec80() + StringTable5.Lookup(-845037907) + metrics.__n49f4e2140a6d3b7372add0d0() + StringTable5.Lookup(-845037907) + metrics.GetDescent() + StringTable5.Lookup(-845037907) + metrics.GetLeading() + StringTable5.Lookup(-845037907) + metrics.GetStyleFlags() + StringTable5.Lookup(-845037907) + metrics.GetSpaceWidth() + StringTable5.Lookup(-845037907) + metrics.__n82ebfe51149e986c07e88cc6() + StringTable5.Lookup(-845037907) + data.Length + StringTable5.Lookup(-844753667));
                            afcid.Write(info, 0, info.Length);
                            afcid.Write(data, 0, data.Length);
                            foreach (BlockWriter word1 in names)
                            {
                                info = global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844191542) + word1.GetId() + StringTable5.Lookup(-845037907) + word1.__n6b4c67e6c26cc897150c58f4() + StringTable5.Lookup(-845037907) + word1.GetData().Length + StringTable5.Lookup(-844753667));
                                afcid.Write(info, 0, info.Length);
                                afcid.Write(word1.GetData(), 0, word1.GetData().Length);
                            }
                        }
                        catch (global::System.Exception ex)
                        {
                            // Rethrows with the same message, keeping the original exception as
                            // the inner one.
                            throw new global::System.Exception(ex.Message, ex);
                        }
                    }
                }
            }
            else
            {
                BitmapFont type1Font = (BitmapFont)metrics.GetFontHandle();
                BitmapFontHeader fontFile = (BitmapFontHeader)type1Font.__n77f6557ec3e1ba9b62c9444e();
                global::System.Collections.Generic.IList<SoftFontEntry> names = type1Font.cure();
                string filcid = word + metrics.GetFontName() + StringTable5.Lookup(-844191536);
                if (!global::System.IO.File.Exists(filcid))
                {
                    using (global::System.IO.FileStream afcid = global::System.IO.File.Create(filcid))
                    {
                        try
                        {
                            byte[] info = global::System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844191518) + fontFile.__n378544bc94ac79f745b04ced() + StringTable5.Lookup(-845037907) + fontFile.__n005ee24d311890f77ae48f30() + StringTable5.Lookup(-845037907) + fontFile.dmou + StringTable5.Lookup(-845037907) + metrics.__n0afea4d66d2f91bfd0bcec80() + StringTable5.Lookup(-845037907) + metrics.__n49f4e2140a6d3b7372add0d0() + StringTable5.Lookup(-845037907) + metrics.GetDescent() + StringTable5.Lookup(-845037907) + metrics.GetLeading() + StringTable5.Lookup(-845037907) + metrics.GetStyleFlags() + StringTable5.Lookup(-845037907) + metrics.GetSpaceWidth() + StringTable5.Lookup(-845037907) + metrics.__n82ebfe51149e986c07e88cc6() + StringTable5.Lookup(-844753667));
                            afcid.Write(info, 0, info.Length);
                            foreach (BitmapGlyph word2 in names)
                            {
                                // Unlike BuildFontData, the width conversion here uses the
                                // toPoints argument rather than an instance setting.
                                info = global::System.Text.Encoding.ASCII.GetBytes(string.Format(StringTable5.Lookup(-844191512), word2.GetId(), (short)CharacterClassTables.GetWidth(word2.__n5447f02bd765b31fe22d4fa3(), toPoints), word2.__n1f8f076116b55c3cc64632cf(), word2.__n82ebfe51149e986c07e88cc6(), word2.__n075407b7edde781406566adf(), word2.__n9ba3a4997dedddd7eb89a9a4(), word2.__n88bf6685df8f9e89dd9f6ae7(), (short)word2.__nbb4a5f7d6f3fa34ffdfc16c0(), word2.GetData().Length));
                                afcid.Write(info, 0, info.Length);
                                afcid.Write(word2.GetData(), 0, word2.GetData().Length);
                            }
                        }
                        catch (global::System.Exception ex)
                        {
                            throw new global::System.Exception(ex.Message, ex);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds 32 to each character, except 'd' (100), which becomes 'ÿ' (255) instead of 132. For
    /// example, a character with value 1 becomes 33.
    /// </summary>
    internal static char[] ShiftChars(char[] xorKey)
    {
        char[] outKey = new char[xorKey.Length];
        for (int i = 0; i < xorKey.Length; i++)
        {
            outKey[i] = (char)(32 + xorKey[i]);
            if (xorKey[i] == 'd')
            {
                outKey[i] = 'ÿ';
            }
        }
        return outKey;
    }
    /// <summary>
    /// Integer form of the ShiftChars rule: 100 returns 255, and any other j returns 32 + j, so 5
    /// gives 37.
    /// </summary>
    internal static int OffsetValue(int j)
    {
        if (j == 100)
        {
            return 255;
        }
        return 32 + j;
    }
    /// <summary>
    /// OriginalKey locates the group in fontsByKey. UniqueKey is the name under which the font data
    /// was built and is reused on rebuild.
    /// </summary>
    public sealed class CacheEntry
    {
        public string OriginalKey;
        public string UniqueKey;
        public FontMetrics Metrics;
        public StyledFont Font;
        public CacheEntry(string originalKey, string uniqueKey, FontMetrics metrics, StyledFont font)
        {
            this.OriginalKey = originalKey;
            this.UniqueKey = uniqueKey;
            this.Metrics = metrics;
            this.Font = font;
        }
    }
}
