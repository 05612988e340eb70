using System;
using System.Collections.Generic;

using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.Glyphs;
using Aspose.Font.Exceptions;

using System.Linq;

/// <summary>
/// Provides methods for merge Cff fonts.
/// </summary>
internal sealed class FontMerger2 : FontMerger3<CffFont>
{
    #region Fields

    /// <summary>
    /// Stores first font for merge.
    /// </summary>
    private CffFont _font1;

    /// <summary>
    /// Stores second font for merge.
    /// </summary>
    private CffFont _font2;

    /// <summary>
    /// Determines whether glyph widths need to be rewritten.
    /// </summary>
    private Boolean _isNeedSetWidth;

    #endregion

    #region Constructors

    /// <summary>
    /// Create new instance of FontMerger2 class.
    /// </summary>
    /// <param name="font1">First font for merge.</param>
    /// <param name="font2">Second font for merge.</param>
    public FontMerger2(CffFont font1, CffFont font2)
    {
        this._font1 = font1;
        this._font2 = font2;

        // Widths need rewriting when either font lacks rendering options or the two disagree on
        // retry count or padding. The null checks come first so the later getters are only called
        // on non-null options.
        if ((this._font1.GetPrivateDict().GetRenderingOptions() == null) ||
            (this._font2.GetPrivateDict().GetRenderingOptions() == null) ||
            (this._font1.GetPrivateDict().GetRenderingOptions().GetRetryCount() != this._font2.GetPrivateDict().GetRenderingOptions().GetRetryCount()) ||
            (this._font1.GetPrivateDict().GetRenderingOptions().GetPadding() != this._font2.GetPrivateDict().GetRenderingOptions().GetPadding()))
        {
            this._isNeedSetWidth = true;
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets first font for merge.
    /// </summary>
    public CffFont FirstFont
    {
        get
        {
            return this._font1;
        }
    }

    /// <summary>
    /// Gets second font for merge.
    /// </summary>
    public CffFont SecondFont
    {
        get
        {
            return this._font2;
        }
    }

    #endregion

    #region Methods

    #region MergeFonts

    /// <summary>
    /// Merges two fonts.
    /// </summary>
    /// <param name="lower">Gids array of first font.</param>
    /// <param name="upper">Gids array of second font.</param>
    /// <param name="newFontName">Name of new font.</param>
    /// <returns>New font.</returns>
    public CffFont MergeFonts(GlyphId[] lower, GlyphId[] upper, String newFontName)
    {
        // SortedDictionary keeps the merged map ordered by character code. The merge step consumes
        // it in that order.
        SortedDictionary<UInt32, CffGlyphEntry> fontMap = new SortedDictionary<UInt32, CffGlyphEntry>();

        // First-font glyphs are added before second-font glyphs. A second-font glyph whose code is
        // already taken is moved to another code of its own, never the reverse.
        foreach (GlyphId id in lower)
        {
            this.SetMap(this._font1, id, fontMap);
        }
        foreach (GlyphId uid in upper)
        {
            this.SetMap(this._font2, uid, fontMap);
        }

        return this.GenerateFont(fontMap, newFontName);
    }

    /// <summary>
    /// Merges two fonts.
    /// </summary>
    /// <param name="lower">Unicodes array of first font.</param>
    /// <param name="upper">Unicodes array of second font.</param>
    /// <param name="newFontName">Name of new font.</param>
    /// <returns>New font.</returns>
    public CffFont MergeFonts(UInt32[] lower, UInt32[] upper, String newFontName)
    {
        Int32 newUnicode;
        // Each clashing code is moved in exactly one of the two arrays: the first font's array is
        // tried, then the second's. The arrays are rewritten in place, so the caller sees the new
        // codes.
        UInt32[] changes = GetIntersection(lower, upper);
        if (changes.Length != 0)
        {
            foreach (UInt32 item in changes)
            {
                newUnicode = this.FindNewUnicode(item, this._font1, lower, upper);
                // -1 means the first font has no free alternative code for this glyph, so the
                // second font's glyph is moved instead.
                if (newUnicode == -1)
                {
                    newUnicode = this.FindNewUnicode(item, this._font2, lower, upper);
                    if (newUnicode == -1)
                    {
                        // Neither font offers a code that is unused in both arrays, so the clash
                        // cannot be resolved.
                        throw ExceptionFactory.CreateException(typeof(FontMergeException),
                            MessageFormatter.Create(ResourceKeys.FontMergeConflict.GetKey(), ResourceKeys.FontMergeConflict.GetDefaultMessage(),
                            new Object[] { item }));
                    }
                    Int32 index = Array.IndexOf(upper, item);
                    if (index == -1)
                    {
                        throw ExceptionFactory.CreateException(typeof(FontMergeException),
                            MessageFormatter.Create(ResourceKeys.FontMergeConflict.GetKey(), ResourceKeys.FontMergeConflict.GetDefaultMessage(),
                            new Object[] { item }));
                    }
                    // Only the first occurrence is replaced. If a code appears twice in one array,
                    // the later SetMap call throws on the duplicate.
                    upper[index] = (UInt32)newUnicode;
                }
                else
                {
                    Int32 index = Array.IndexOf(lower, item);
                    if (index == -1)
                    {
                        throw ExceptionFactory.CreateException(typeof(FontMergeException),
                            MessageFormatter.Create(ResourceKeys.FontMergeConflict.GetKey(), ResourceKeys.FontMergeConflict.GetDefaultMessage(),
                            new Object[] { item }));
                    }
                    lower[index] = (UInt32)newUnicode;
                }
            }
        }

        SortedDictionary<UInt32, CffGlyphEntry> fontMap = new SortedDictionary<UInt32, CffGlyphEntry>();

        // After renaming, codes are unique across both arrays. SetMap by code still throws if one
        // array repeats a code.
        foreach (UInt32 id in lower)
        {
            this.SetMap(this._font1, id, fontMap);
        }
        foreach (UInt32 uid in upper)
        {
            this.SetMap(this._font2, uid, fontMap);
        }

        return this.GenerateFont(fontMap, newFontName);
    }

    /// <summary>
    /// Merges two fonts.
    /// </summary>
    /// <param name="lower">Key-value collection of first font where key = unicode, value = gid.</param>
    /// <param name="upper">Key-value collection of second font where key = unicode, value = gid.</param>
    /// <param name="newFontName">Name of new font.</param>
    /// <returns>New font.</returns>
    public CffFont MergeFonts(IDictionary<UInt32, GlyphId> lower, IDictionary<UInt32, GlyphId> upper,
        String newFontName)
    {
        Int32 newUnicode;
        // Keys are unique inside each dictionary, so the intersection holds exactly the shared
        // codes.
        UInt32[] changes = GetIntersection(lower, upper);
        if (changes.Length != 0)
        {
            foreach (UInt32 item in changes)
            {
                // The candidate must avoid every key of both dictionaries, including codes already
                // reassigned earlier in this loop.
                newUnicode = this.FindNewUnicode(lower[item], this._font1, lower.Keys, upper.Keys);
                if (newUnicode == -1)
                {
                    newUnicode = this.FindNewUnicode(upper[item], this._font2, lower.Keys, upper.Keys);
                    if (newUnicode == -1)
                    {
                        throw ExceptionFactory.CreateException(typeof(FontMergeException),
                            MessageFormatter.Create(ResourceKeys.FontMergeConflict.GetKey(), ResourceKeys.FontMergeConflict.GetDefaultMessage(),
                            new Object[] { item }));
                    }
                    GlyphId id = upper[item];
                    // Remove then Add moves the glyph under its new code. The new code is known to
                    // be absent from both key sets, so Add cannot throw.
                    upper.Remove(item);
                    upper.Add((UInt32)newUnicode, id);
                }
                else
                {
                    GlyphId id = lower[item];
                    lower.Remove(item);
                    lower.Add((UInt32)newUnicode, id);
                }
            }
        }

        SortedDictionary<UInt32, CffGlyphEntry> fontMap = new SortedDictionary<UInt32, CffGlyphEntry>();
        // Keys come from the possibly renamed dictionaries, so each glyph goes in under its final
        // code.
        foreach (UInt32 id in lower.Keys)
        {
            this.SetMap(this._font1, lower[id], id, fontMap);
        }
        foreach (UInt32 id in upper.Keys)
        {
            this.SetMap(this._font2, upper[id], id, fontMap);
        }

        return this.GenerateFont(fontMap, newFontName);
    }
    #endregion

    #region SetMap

    /// <summary>
    /// Updates font map.
    /// </summary>
    /// <param name="cffFont">Font which map we want to update.</param>
    /// <param name="gid">Gid to update.</param>
    /// <param name="fontMap">Font map which will be updated.</param>
    private void SetMap(CffFont cffFont, GlyphId gid, SortedDictionary<UInt32, CffGlyphEntry> fontMap)
    {
        UInt32 unicode = cffFont.Encoding.GidToUnicode(gid);
        // A code already claimed, usually by the first font, sends this glyph to one of its other
        // codes rather than overwriting.
        if (!fontMap.ContainsKey(unicode))
        {
            this.SetMap(cffFont, gid, unicode, fontMap);
            return;
        }

        this.UpdateExistentPair(cffFont, unicode, gid, fontMap);
    }

    /// <summary>
    /// Updates font map.
    /// </summary>
    /// <param name="cffFont">Font which map we want to update.</param>
    /// <param name="unicode">Character code to update.</param>
    /// <param name="fontMap">Font map which will be updated.</param>
    private void SetMap(CffFont cffFont, UInt32 unicode, SortedDictionary<UInt32, CffGlyphEntry> fontMap)
    {
        // Code-based input gives no alternative code, so a duplicate is an error here.
        if (fontMap.ContainsKey(unicode))
        {
            throw ExceptionFactory.CreateException(typeof(FontMergeException),
                            MessageFormatter.Create(ResourceKeys.FontMergeConflict.GetKey(), ResourceKeys.FontMergeConflict.GetDefaultMessage(),
                            new Object[] { unicode }));
        }

        GlyphId gid = cffFont.Encoding.UnicodeToGid(unicode);
        this.SetMap(cffFont, gid, unicode, fontMap);
    }

    /// <summary>
    /// Updates font map.
    /// </summary>
    /// <param name="cffFont">Font which map we want to update.</param>
    /// <param name="gid">Gid  to update.</param>
    /// <param name="unicode">Character code to update.</param>
    /// <param name="fontMap">Font map which will be updated.</param>
    private void SetMap(CffFont cffFont, GlyphId gid, UInt32 unicode, 
        SortedDictionary<UInt32, CffGlyphEntry> fontMap)
    {
        Int32 gidAsInt;
        // String ids are resolved by glyph name. Numeric ids are used as the index directly.
        if (gid is GlyphStringId)
        {
            gidAsInt = cffFont.FindGid((gid as GlyphStringId).Value);
            if (gidAsInt == -1)
            {
                throw new FontCreationException(String.Format(StringDecoder.GetString(1905216158), (gid as GlyphStringId).Value));
            }
        }
        else
        {
            // Any id that is not a GlyphStringId is assumed to be a GlyphUInt32Id. For another
            // subtype the cast gives null and the Value access throws.
            gidAsInt = (Int32)(gid as GlyphUInt32Id).Value;
        }

        // Add throws on a duplicate key, so callers must check ContainsKey first.
        fontMap.Add(unicode, new CffGlyphEntry(cffFont, gidAsInt));
    }

    /// <summary>
    /// Updates existent pair.
    /// </summary>
    /// <param name="cffFont">Font to update map.</param>
    /// <param name="unicode">Character code to update.</param>
    /// <param name="gid">Gid to update.</param>
    /// <param name="fontMap">Font map to update.</param>
    private void UpdateExistentPair(CffFont cffFont, UInt32 unicode, GlyphId gid,
        SortedDictionary<UInt32, CffGlyphEntry> fontMap)
    {
        List<UInt32> code = this.GetUnicodeSetByGid(cffFont, gid);
        // The clashing code is dropped so only alternative codes are tried.
        Int32 index = code.IndexOf(unicode);
        if (index != -1)
        {
            code.RemoveAt(index);
        }
        // The glyph has no other code to fall back on.
        if (code.Count == 0)
        {
            throw new FontCreationException(String.Format(
                StringDecoder.GetString(1905216206), gid, unicode));
        }

        // The first alternative code not yet in the map wins; list order follows ascending code
        // from GetUnicodeSetByGid.
        foreach (UInt32 item in code)
        {
            if (!fontMap.ContainsKey(item))
            {
                this.SetMap(cffFont, gid, item, fontMap);
                return;
            }
        }

        // Every alternative code is already taken.
        throw new FontCreationException(string.Format(
                StringDecoder.GetString(1905216346), gid));
    }

    #endregion

    #region GetUnicodeSetByGid

    /// <summary>
    /// Gets all characters that use given gid.
    /// </summary>
    /// <param name="cffFont">Font to search characters.</param>
    /// <param name="gid">Gid to search.</param>
    /// <returns>Set of characters, that use given gid.</returns>
    private List<UInt32> GetUnicodeSetByGid(CffFont cffFont, GlyphId gid)
    {
        List<UInt32> unicodeSet = new List<UInt32>();
        Int32 gidAsInt;
        if (gid is GlyphStringId)
        {
            gidAsInt = cffFont.FindGid((gid as GlyphStringId).Value);
            if (gidAsInt == -1)
            {
                throw new FontCreationException(string.Format(StringDecoder.GetString(1905216158), (gid as GlyphStringId).Value));
            }
        }
        else
        {
            gidAsInt = (Int32)(gid as GlyphUInt32Id).Value;
        }

        ByteMappingTables tables = cffFont.GetPrivateDict().GetMappingTables();
        // The table index is the character code. For example, LowerTable[65] == 3 means code 65
        // maps to glyph 3, and several codes may share one glyph.
        for (Int32 counter = 0; counter < tables.LowerTable.Length; counter++)
        {
            if (tables.LowerTable[counter] == gidAsInt)
            {
                unicodeSet.Add((UInt32)counter);
            }
        }

        return unicodeSet;
    }

    #endregion

    #region GetUnusedUnicode

    /// <summary>
    /// Tries to find character that has unicode, that already using by another glyph.
    /// </summary>
    /// <param name="value">Character code to update.</param>
    /// <param name="font">Font where try to find new unicode.</param>
    /// <param name="array1">Unicode collection, what already was updated.</param>
    /// <param name="array2">Another unicode collection.</param>
    /// <returns>New unicode.</returns>
    private Int32 FindNewUnicode(UInt32 value, IFont font, UInt32[] array1, UInt32[] array2)
    {
        GlyphId id = font.Encoding.DecodeToGid(value);
        // A .notdef glyph is never relocated.
        if (ComparisonHelpers.IsNotDefGlyph(id))
        {
            return -1;
        }
        // The font is assumed to be a CffFont. For any other IFont the null passed here causes a
        // failure in GetUnicodeSetByGid.
        List<UInt32> codes = this.GetUnicodeSetByGid(font as CffFont, id);
        if (codes.Count == 0)
        {
            return -1;
        }

        foreach (UInt32 item in codes)
        {
            Int32 index = Array.IndexOf(array1, item);
            Int32 index2 = Array.IndexOf(array2, item);
            // The candidate code must be free in both arrays, not just the one being changed.
            if (index == -1 && index2 == -1)
            {
                return (Int32)item;
            }
        }

        return -1;
    }

    /// <summary>
    /// Tries to find character that has unicode, that already using by another glyph.
    /// </summary>
    /// <param name="value">Gid to update.</param>
    /// <param name="font">Font where try to find new unicode.</param>
    /// <param name="array1">Unicode collection, what already was updated.</param>
    /// <param name="array2">Another unicode collection.</param>
    /// <returns>New unicode.</returns>
    private Int32 FindNewUnicode(GlyphId value, CffFont font, ICollection<UInt32> array1, 
        ICollection<UInt32> array2)
    {
        if (ComparisonHelpers.IsNotDefGlyph(value))
        {
            return -1;
        }
        List<UInt32> codes = this.GetUnicodeSetByGid(font, value);
        if (codes.Count == 0)
        {
            return -1;
        }

        foreach (UInt32 item in codes)
        {
            if (!array1.Contains(item) && !array2.Contains(item))
            {
                return (Int32)item;
            }
        }

        return -1;
    }

    #endregion

    #region GetIntersection

    /// <summary>
    /// Gets unicodes-intersections of two sequences.
    /// </summary>
    /// <param name="value1">First sequence.</param>
    /// <param name="value2">Second sequence.</param>
    /// <returns>Unicodes-intersections.</returns>
    private UInt32[] GetIntersection(UInt32[] value1, UInt32[] value2)
    {
        List<UInt32> data = new List<UInt32>();
        // Intersect removes duplicates, so each shared code appears once even if repeated in an
        // input array.
        foreach (UInt32 item in value1.Intersect(value2))
        {
            data.Add(item);
        }

        return data.ToArray();
    }

    /// <summary>
    /// Gets unicodes-intersections of two sequences.
    /// </summary>
    /// <param name="value1">First sequence.</param>
    /// <param name="value2">Second sequence.</param>
    /// <returns>Unicodes-intersections.</returns>
    private UInt32[] GetIntersection(
        IDictionary<UInt32, GlyphId> value1, IDictionary<UInt32, GlyphId> value2)
    {
        List<UInt32> data = new List<UInt32>();
        foreach (UInt32 item in value1.Keys.Intersect(value2.Keys))
        {
            data.Add(item);
        }

        return data.ToArray();
    }
    #endregion

    #region GenerateFont

    /// <summary>
    /// Gets new font.
    /// </summary>
    /// <param name="fontMap">Font map of merged fonts.</param>
    /// <param name="newFontName">Name of new font.</param>
    /// <returns>Merged font.</returns>
    private CffFont GenerateFont(SortedDictionary<UInt32, CffGlyphEntry> fontMap, String newFontName)
    {
        CffFont newFont = new CffFont();
        newFont.FontName = newFontName;
        // Version, notice, dictionaries and the default char string all come from the first font.
        // Second-font glyphs may therefore need their widths rewritten below.
        newFont.GetTopDict().GetVersion().CopyFrom(this._font1.GetTopDict().GetVersion());
        newFont.GetTopDict().GetNotice().CopyFrom(this._font1.GetTopDict().GetNotice());
        newFont.GetPrivateDict().GetDefaultWidth().CopyFrom(this._font1.GetPrivateDict().GetDefaultWidth());

        CffFontUtil.CopyTopDict(this._font1, newFont);
        CffFontUtil.CopyPrivateDict(this._font1, newFont);
        CffFontMerger.CopyDefaultCharString(this._font1, newFont);
        // Merging assigns each entry's NewGid. The width pass below reads NewGid, so it must run
        // after this call.
        CffFontMerger.MergeCharsetGlyphs(fontMap, newFont);

        if (this._isNeedSetWidth)
        {
            // 0 is used when the new font has no rendering options.
            Int32 defaultWidthX = 0;
            RenderingOptions options = newFont.GetPrivateDict().GetRenderingOptions();
            if (options != null)
            {
                defaultWidthX = options.GetPadding();
            }

            foreach (UInt32 item in fontMap.Keys)
            {
                // First-font glyphs already match the copied private dict and are left unchanged.
                if (fontMap[item].Font != this._font1)
                {
                    Double newWidth = this._font2.GetGlyphById((UInt32)fontMap[item].Gid).WidthVectorX;
                    Double oldWidth = newFont.GetGlyphById(fontMap[item].NewGid).WidthVectorX;
                    if (!ComparisonHelpers.IsApproximatelyEqual(newWidth, oldWidth))
                    {
                        // The stored width is relative to the padding. For example, a width of 600
                        // with padding 500 is written as 100. The cast truncates any fractional
                        // part.
                        Double convertedWidth = newWidth - defaultWidthX;
                        GlyphCharStringWriter.WriteCharString(newFont, (Int32)fontMap[item].NewGid, (Int32)convertedWidth);
                    }
                }
            }
        }

        return newFont;
    }

    #endregion

    #endregion
}
