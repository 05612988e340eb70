/*
 * Builds a CMap stream as a byte array from a font spec's code-to-glyph entries. GenerateCMap
 * rejects unsupported specs, serializes the ranges into a separate buffer, writes the header text
 * and code space, then splices in the range bytes and appends the trailer. BuildRanges walks the
 * entry keys of the spec's root, which is a KeyGroupIndex or a ListWidthMap depending on
 * CreateRangeSetInfo. It merges consecutive codes with consecutive glyph indices into CssColor
 * runs, and sends single codes mapped to several values into CodeMapping entries. SerializeRanges
 * and WriteMappings emit these in blocks of up to 100. GetName and GetCid resolve a code the same
 * way, which the run-extension test relies on.
 */
using System.IO;

using DraneZo;

/// <summary>
/// Generates a CMap stream.
/// </summary> 
internal partial class CMapWriter : IEncodingProvider
{
	/// <summary>
	/// PDF CMap writer implementation.
	/// 
	/// It assumes that all required cid ranges to be written to cMap
	/// are sorted by Adobe cid. 
	/// </summary>
	/// <param name="fontSpec">Used for getting cid->glyph mapping.</param>
	public virtual byte[] GenerateCMap(CharClassMatcher fontSpec)
	{
	    // Takes the name, the embedded flag and the optional record from the spec itself, then
	    // delegates to the full overload.
	    return GenerateCMap(fontSpec, fontSpec.GetLabel(), fontSpec.GetEnabled(), fontSpec.GetFilter());
	}


    public virtual byte[] GenerateCMap(CharClassMatcher fontSpec, string fontName, bool embedded, FontRecord isc)
    {
        // Unsupported specs are rejected before any buffer is created, so no partial stream is
        // produced.
        if (fontSpec.CreateRangeSetInfo() == CharClassMatcher.LoadOptions2.Unsupported)
        {
            throw new IncorrectCMapUsageException(StringTable5.Lookup(-844158301));
        }

        using (var ms = new MemoryStream())
        using (var sw = new StreamWriter(ms))
        {
            // Ranges are serialized up front into their own buffer and spliced in after the code
            // space has been written.
            byte[] cidRangesData = SerializeRanges(fontSpec, out int count);

            sw.WriteLine(StringTable5.Lookup(-844712490));
            sw.WriteLine(string.Empty);
            sw.WriteLine(StringTable5.Lookup(-844712867));
            sw.WriteLine(string.Empty);
            sw.WriteLine(StringTable5.Lookup(-844712553));
            sw.WriteLine(string.Empty);
            // The three formatted lines built from the record's name, label and size are written
            // only when a record is given. With null the block is skipped.
            if (isc != null)
            {
                sw.WriteLine(StringTable5.Lookup(-844158136));
                sw.WriteLine(string.Format(StringTable5.Lookup(-844158094), isc.GetName()));
                sw.WriteLine(string.Format(StringTable5.Lookup(-844158200), isc.GetLabel()));
                sw.WriteLine(string.Format(StringTable5.Lookup(-844158162), isc.GetSize().ToString()));
                sw.WriteLine(StringTable5.Lookup(-844158012));
            }

            sw.WriteLine(string.Empty);
            sw.WriteLine(string.Format(StringTable5.Lookup(-844157994), fontName));
            sw.WriteLine(StringTable5.Lookup(-845090279));
            // Writes 0 when embedded is true and 1 otherwise.
            sw.WriteLine(string.Format(StringTable5.Lookup(-844157971), embedded ? 0 : 1));
            WriteCodeSpace(fontSpec, sw);
            // The flush moves the buffered header text into ms and leaves its position at the end.
            // Without it, the range bytes written straight to ms would land before text still held
            // in the writer.
            sw.Flush();

            // Both buffers come from StreamWriter with its default encoding, so the raw range
            // bytes match the surrounding text.
            ms.Write(cidRangesData, 0, cidRangesData.Length);

            sw.WriteLine(StringTable5.Lookup(-844712071));
            sw.WriteLine(StringTable5.Lookup(-844712181));
            sw.WriteLine(StringTable5.Lookup(-844711993));
            sw.WriteLine(StringTable5.Lookup(-844711993));
            // The trailer must be flushed before ToArray, or it would still sit in the writer's
            // buffer.
            sw.Flush();

            ms.Seek(0, SeekOrigin.Begin);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Groups the root's entry keys, in enumeration order, into runs where each key is one more
    /// than the previous and its glyph index is one more too. For example, codes 10, 11, 12 mapped
    /// to glyphs 5, 6, 7 become one run from 10 to 12, labelled with the name of code 10.
    /// </summary>
    protected CssColor[] BuildRanges(CharClassMatcher fontSpec,
        out CodeMapping[] ranges)
    {
        uint s, e;

        var rangeList = new System.Collections.Generic.List<CssColor>();
        System.Collections.Generic.IEnumerable<uint> cidKeys;
        string currentGlyph;
        bool screwed;
        var ranges_ = new System.Collections.Generic.List<CodeMapping>();
        int tmpCidS, tmpGlyphIndex, tmpGlyphIndexE;

        // The spec kind decides which root type is cast and whose key collection is walked.
        if (fontSpec.CreateRangeSetInfo() == CharClassMatcher.LoadOptions2.CidKeyed)
        {
            var cs = (KeyGroupIndex)fontSpec.CreateRoot();
            cidKeys = cs.Entries.Keys;
        }
        else
        {
            var nonChar = (ListWidthMap)fontSpec.CreateRoot();
            cidKeys = nonChar.Entries.Keys;
        }

        // With no keys the loop never runs, and the final add after it records these initial
        // values: 0 to uint.MaxValue with an empty glyph.
        s = 0;
        // uint.MaxValue marks that no run has started yet. Because 0u minus uint.MaxValue wraps to
        // 1, a first key of 0 would look consecutive, which is why the gap test also checks cid ==
        // 0.
        e = uint.MaxValue;
        tmpGlyphIndex = 0;
        screwed = false;
        currentGlyph = string.Empty;
        foreach (var cid in cidKeys)
        {
            // screwed is set when the run's first code resolved to several values. Such a run is
            // closed at the next key, and a lone code goes to the single-code list.
            if (screwed)
            {
                if (s == e)
                {
                    ranges_.Add(new CodeMapping(s, currentGlyph));
                }
                else
                {
                    // add the screwed range
                    rangeList.Add(new CssColor(s, e, currentGlyph));
                }

                // start a new range
                screwed = false;
                StartRange(fontSpec, cid, out s, out e, out currentGlyph, out tmpCidS,
                    out tmpGlyphIndex, out screwed);
            }
            else
            {
                // end of a range -- a new range begins here
                if (cid - e != 1 || cid == 0)
                {
                    // the first range
                    if (e == uint.MaxValue)
                    {
                        // record a range: cidS -> cidE
                        StartRange(fontSpec, cid, out s, out e, out currentGlyph, out tmpCidS,
                            out tmpGlyphIndex, out screwed);
                    }
                    else
                    {
                        // Reached when cid does not follow e, so the finished run is stored and a
                        // new one starts at cid.
                        rangeList.Add(new CssColor(s, e, currentGlyph));
                        StartRange(fontSpec, cid, out s, out e, out currentGlyph, out tmpCidS,
                            out tmpGlyphIndex, out screwed);
                    }

                    // The glyph test is skipped because StartRange has just read this cid's glyph.
                    continue;
                }

                // potential next range -- determine if we need to split it into
                // a new range, or expand the prev range
                tmpGlyphIndexE = GetCid(fontSpec, cid, out screwed);
                // A consecutive code that maps to several values cannot join the run. StartRange
                // re-resolves it and sets screwed again.
                if (screwed) // change of cid mapping
                {
                    rangeList.Add(new CssColor(s, e, currentGlyph));
                    screwed = false;
                    StartRange(fontSpec, cid, out s, out e, out currentGlyph, out tmpCidS,
                        out tmpGlyphIndex, out screwed);
                }
                else if (tmpGlyphIndexE - tmpGlyphIndex != 1) // not a glyph range
                {
                    // Codes are consecutive but glyphs are not. For example, the run ends at glyph
                    // 7 and code 13 has glyph 9, so 9 - 7 = 2 and a new run starts.
                    rangeList.Add(new CssColor(s, e, currentGlyph));
                    StartRange(fontSpec, cid, out s, out e, out currentGlyph, out tmpCidS,
                        out tmpGlyphIndex, out screwed);
                }
                else // expand the range
                {
                    // Extending keeps the start glyph name and advances only the end code and the
                    // last glyph index.
                    e = cid;
                    tmpGlyphIndex = tmpGlyphIndexE;
                }
            }
        }

        // last range
        rangeList.Add(new CssColor(s, e, currentGlyph));

        // Single-code entries from the screwed branch leave through ranges, and the runs are
        // returned.
        ranges = ranges_.ToArray();
        return rangeList.ToArray();
    }

    /// <summary>
    /// Opens a one-code run: start and end are both cid, and both glyph indices are the one GetName
    /// returns for it.
    /// </summary>
    protected void StartRange(CharClassMatcher fontSpec, uint cid, out uint start, out uint end, out string gi, out int gindS,
        out int gindE, out bool screwed)
    {
        start = cid;
        gi = this.GetName(fontSpec, start, out screwed, out gindS);
        end = cid;
        gindE = gindS;
    }

    /// <summary>
    /// Seeds the four slots with the largest value for 1-, 2-, 3- and 4-byte codes, so
    /// UpdateMinimum can only lower them.
    /// </summary>
    protected void InitializeLimits(uint[] refRange)
    {
        refRange[0] = 0xFF;
        refRange[1] = 0xFFFF;
        refRange[2] = 0xFFFFFF;
        refRange[3] = 0xFFFFFFFF;
    }

    /// <summary>
    /// Picks the slot from the first BitUtil width test that passes and lowers it if s is smaller.
    /// If no test passes, nothing changes.
    /// </summary>
    protected void UpdateMinimum(uint s, uint[] refRange)
    {
        if (BitUtil.IsOneByte(s))
        {
            if (refRange[0] > s)
            {
                refRange[0] = s;
            }
        }
        else if (BitUtil.IsTwoBytes(s))
        {
            if (refRange[1] > s)
            {
                refRange[1] = s;
            }
        }
        else if (BitUtil.IsThreeBytes(s))
        {
            if (refRange[2] > s)
            {
                refRange[2] = s;
            }
        }
        else if (BitUtil.IsFourBytes(s))
        {
            if (refRange[3] > s)
            {
                refRange[3] = s;
            }
        }
    }

    /// <summary>
    /// Mirrors UpdateMinimum but raises the matching slot when s is larger.
    /// </summary>
    protected void UpdateMaximum(uint s, uint[] refRange)
    {
        if (BitUtil.IsOneByte(s))
        {
            if (refRange[0] < s)
            {
                refRange[0] = s;
            }
        }
        else if (BitUtil.IsTwoBytes(s))
        {
            if (refRange[1] < s)
            {
                refRange[1] = s;
            }
        }
        else if (BitUtil.IsThreeBytes(s))
        {
            if (refRange[2] < s)
            {
                refRange[2] = s;
            }
        }
        else if (BitUtil.IsFourBytes(s))
        {
            if (refRange[3] < s)
            {
                refRange[3] = s;
            }
        }
    }

    /// <summary>
    /// A chunk is 100 range elements.
    /// </summary>    
    protected virtual byte[] SerializeRanges(CharClassMatcher fontSpec, out int numChunks)
    {
        using (var ms = new MemoryStream())
        using (var sw = new StreamWriter(ms))
        {
            int i, j, ind;
            CodeMapping[] ranges;

            // The single-code mappings are written ahead of the range blocks in the same writer.
            var rangeData = BuildRanges(fontSpec, out ranges);

            if (ranges.Length != 0)
            {
                WriteMappings(sw, ranges);
            }

            // The block count is Length / 100 + 1, and the last block takes the remainder. For 250
            // runs that gives blocks of 100, 100 and 50. For 200 it gives 100, 100 and a final
            // block with count 0.
            numChunks = rangeData.Length / 100 + 1;
            int cRL = rangeData.Length % 100;
            ind = 0;

            for (i = 0; i < numChunks; i++)
            {
                // Each block opens with its entry count, followed by the separator and header
                // strings.
                int ncp = (i == numChunks - 1 ? cRL : 100);
                sw.Write(ncp);
                sw.Write(StringTable5.Lookup(-844756260));
                sw.WriteLine(StringTable5.Lookup(-845034513));

                for (j = 0; j < ncp; j++)
                {
                    var range = rangeData[ind++];
                    sw.WriteLine(string.Format(StringTable5.Lookup(-844157960), range.Start.ToString(StringTable5.Lookup(-844711455)), range.End.ToString(StringTable5.Lookup(-844711455)),
                        range.Glyph));
                }

                sw.WriteLine(StringTable5.Lookup(-845030486));
            }

            sw.Flush();
            ms.Seek(0, SeekOrigin.Begin);

            return ms.ToArray();
        }
    }

    /// <summary>
    /// Writes one line per entry: a prefix, the start bytes in hex, the prefix again, then the end
    /// bytes. count returns the number of entries.
    /// </summary>
    protected string FormatEntries(System.Collections.Generic.IEnumerable<IByteWriter2> ranges, out int count)
    {
        var sb = new System.Text.StringBuilder(100);
        count = 0;
        var byteS = new byte[4];
        var byteE = new byte[4];

        foreach (IByteWriter2 curRange in ranges)
        {
            sb.AppendLine();
            sb.Append(StringTable5.Lookup(-844715257));

            // The two four-byte buffers are reused for every entry, and only the first
            // GetByteCount bytes are printed.
            curRange.CopyBoundsTo(byteS, byteE);
            var sc = curRange.GetByteCount();

            AppendHex(sb, byteS, sc);
            sb.Append(StringTable5.Lookup(-844715257));

            AppendHex(sb, byteE, sc);

            count++;
        }

        return sb.ToString();
    }

    /// <summary>
    /// Formats the lowest and highest entry key from GetCodeBounds with one format string.
    /// </summary>
    protected virtual string FormatBounds(CharClassMatcher fontSpec)
    {
        GetCodeBounds(fontSpec, out var s, out var e);
        return string.Format(StringTable5.Lookup(-844158027), s.ToString(StringTable5.Lookup(-844711455)), e.ToString(StringTable5.Lookup(-844711455)));
    }

    /// <summary>
    /// Writes the first sc bytes of arr inside angle brackets. sc must not exceed arr.Length.
    /// </summary>
    protected void AppendHex(System.Text.StringBuilder sb, byte[] arr, int sc)
    {
        sb.Append('<');
        for (int i = 0; i < sc; i++)
        {
            sb.Append(arr[i].ToString(StringTable5.Lookup(-844782588)));
        }

        sb.Append('>');
    }

    /// <summary>
    /// For each of the four width slots, reports the pair when refSpec is at least npSpec. count
    /// returns how many slots were reported.
    /// </summary>
    protected string BuildOverflowReport(uint[] npSpec, uint[] refSpec, out uint count)
    {
        var sb = new System.Text.StringBuilder(100);
        count = 0;

        // For example, npSpec[0] = 0x20 and refSpec[0] = 0x7F give 0x80 > 0x20, so slot 0 is
        // reported.
        if (refSpec[0] + 1 > npSpec[0])
        {
            count++;
            sb.AppendLine();
            sb.AppendFormat(StringTable5.Lookup(-844158027), npSpec[0].ToString(StringTable5.Lookup(-844782588)), refSpec[0].ToString(StringTable5.Lookup(-844782588)));
        }

        if (refSpec[1] + 1 > npSpec[1])
        {
            count++;
            sb.AppendLine();
            sb.AppendFormat(StringTable5.Lookup(-844158027), npSpec[1].ToString(StringTable5.Lookup(-844711455)), refSpec[1].ToString(StringTable5.Lookup(-844711455)));
        }

        if (refSpec[2] + 1 > npSpec[2])
        {
            count++;
            sb.AppendLine();
            sb.AppendFormat(StringTable5.Lookup(-844158027), npSpec[2].ToString(StringTable5.Lookup(-844999856)), refSpec[2].ToString(StringTable5.Lookup(-844999856)));
        }

        // refSpec[3] = 0xFFFFFFFF, the seed from InitializeLimits, wraps to 0 when 1 is added, so
        // that slot is then not reported.
        if (refSpec[3] + 1 > npSpec[3])
        {
            count++;
            sb.AppendLine();
            sb.AppendFormat(StringTable5.Lookup(-844158027), npSpec[3].ToString(StringTable5.Lookup(-844999833)), refSpec[3].ToString(StringTable5.Lookup(-844999833)));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Write dodgy cid mapping ranges.
    /// </summary>
    protected virtual void WriteMappings(System.IO.StreamWriter sw, CodeMapping[] ranges)
    {
        // 100 elements is the maximum length of a bfrange array.
        int i, j;
        // Blocks are sized the same way as in SerializeRanges. For example, 130 mappings give
        // blocks of 100 and 30.
        int numChunks = ranges.Length / 100 + 1;
        string header2 = StringTable5.Lookup(-845034543);

        int rrLength = ranges.Length % 100;
        int ind = 0;

        for (i = 0; i < numChunks; i++)
        {
            int ncp = (i == numChunks - 1 ? rrLength : 100);
            sw.Write(ncp);
            sw.Write(StringTable5.Lookup(-844756260));
            sw.WriteLine(header2);

            for (j = 0; j < ncp; j++)
            {
                var range = ranges[ind++];
                sw.WriteLine(string.Format(StringTable5.Lookup(-844158027), range.Code.ToString(StringTable5.Lookup(-844711455)), range.Name));
            }

            sw.WriteLine(StringTable5.Lookup(-844712087));
        }
    }

    /// <summary>
    /// A single code paired with the text its name resolved to.
    /// </summary>
    protected sealed class CodeMapping
    {
        public uint Code;
        public string Name;

        public CodeMapping(uint s, string gn)
        {
            Code = s;
            Name = gn;
        }
    }

    /// <summary>
    /// Chooses the root type by spec kind, as BuildRanges does, and scans its keys.
    /// </summary>
    protected void GetCodeBounds(CharClassMatcher fontSpec, out uint min, out uint max)
    {
        if (fontSpec.CreateRangeSetInfo() == CharClassMatcher.LoadOptions2.CidKeyed)
        {
            var cs = (KeyGroupIndex)fontSpec.CreateRoot();
            this.ComputeBounds(cs.Entries.Keys, out min, out max);
        }
        else
        {
            var nonChar = (ListWidthMap)fontSpec.CreateRoot();
            this.ComputeBounds(nonChar.Entries.Keys, out min, out max);
        }
    }

    /// <summary>
    /// With no keys, min stays uint.MaxValue and max stays 0.
    /// </summary>
    protected void ComputeBounds(System.Collections.Generic.IEnumerable<uint> cids, out uint min, out uint max)
    {
        min = uint.MaxValue;
        max = 0;
        uint c;
        foreach (var cid in cids)
        {
            c = cid;
            min = c < min ? c : min;
            max = c > max ? c : max;
        }
    }

    /// <summary>
    /// Returns the text for a code's glyph and, through i, its first glyph index, which is -1 when
    /// nothing maps. CidKeyed specs use one glyph index; other specs may list several values.
    /// </summary>
    protected string GetName(CharClassMatcher fontSpec, uint cid, out bool screwed, out int i)
    {
        screwed = false;
        if (fontSpec.CreateRangeSetInfo() == CharClassMatcher.LoadOptions2.CidKeyed)
        {
            i = (fontSpec.CreateRoot() as KeyGroupIndex).GetGlyphIndex(cid);
            if (i == -1)
            {
                return string.Empty;
            }

            return i.ToString(StringTable5.Lookup(-844711455));
        }

        var hs = ((fontSpec.CreateRoot() as ListWidthMap).GetCodes(cid));
        if (hs.Count == 0)
        {
            i = -1;
            return string.Empty;
        }

        i = hs[0];
        // Several values set screwed, and the text is all of them joined together, while i keeps
        // only the first.
        if (hs.Count > 1)
        {
            screwed = true;
            return JoinValues(hs);
        }

        // A single value that BitUtil treats as special gets BitUtil's own formatting instead of
        // the numeric format.
        if (BitUtil.IsSpecialCode(i))
        {
            return BitUtil.FormatSpecialCode(i);
        }

        return hs[0].ToString(StringTable5.Lookup(-844711455));
    }

    /// <summary>
    /// Appends each value in the numeric format with no separator, so 1 and 23 give the same text
    /// as 12 and 3.
    /// </summary>
    protected string JoinValues(System.Collections.Generic.IEnumerable<int> e)
    {
        int m = 0;
        var sb = new System.Text.StringBuilder(10);
        foreach (var i in e)
        {
            m = i;
            sb.Append(m.ToString(StringTable5.Lookup(-844711455)));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Same lookup as GetName but returns only the first glyph index, or -1 when none maps. It sets
    /// screwed on several values so BuildRanges can compare it with GetName's result.
    /// </summary>
    protected int GetCid(CharClassMatcher fontSpec, uint cid, out bool screwed)
    {
        screwed = false;
        if (fontSpec.CreateRangeSetInfo() == CharClassMatcher.LoadOptions2.CidKeyed)
        {
            return (fontSpec.CreateRoot() as KeyGroupIndex).GetGlyphIndex(cid);
        }

        var hs = ((fontSpec.CreateRoot() as ListWidthMap).GetCodes(cid));
        if (hs.Count == 0)
        {
            return -1;
        }

        if (hs.Count > 1)
        {
            screwed = true;
        }

        return hs[0];
    }
}
