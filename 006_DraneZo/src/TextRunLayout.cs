/*
 * Breaks a string into TextRunLayout2 runs, guided by an optional position table, and then places
 * those runs. Layout walks table indexes from 0 up to the highest key while a separate cursor i
 * walks the string. Each step sends a glyph segment or plain text to a ConvertCharacter overload,
 * which starts a new run when the offsets, the outline or the direction no longer fit the last
 * run. Glyph outlines, widths, substitute codes and parsed font tables are shared through the
 * FontCache6 singleton. CalculateLocation then lays out origins and AdjustRuns corrects them, so
 * GetItems stays empty until Layout has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Splits a string into positioned text runs.
/// </summary>
internal sealed class TextRunLayout
{
    /// <summary>
    /// Filled by Layout and never cleared, so calling Layout a second time appends a second set of
    /// runs.
    /// </summary>
    private List<TextRunLayout2> _movePage;
    private readonly string _tsfContent;
    /// <summary>
    /// Keyed by table index, which moves apart from the string cursor when an entry covers several
    /// characters or glyphs. A null or empty table skips the indexed loop entirely.
    /// </summary>
    private readonly System.Collections.Generic.SortedList<int, PositionSpec> _notOneKeys;
    private readonly System.Drawing.PointF _pointF;
    private readonly TextFont _pageManager;
    /// <summary>
    /// The first flag forces one run per segment and selects the repositioning in AdjustRuns.
    /// _maxElement lays runs right to left. The last two flags select the first Layout branch.
    /// </summary>
    private readonly bool _matchingOnlyMinStyleElementSingleThread;
    private readonly bool _maxElement;
    private readonly bool _getReicClassesOneByOne;
    private readonly bool _checkTargetPositionValidity;

    internal TextRunLayout(string s, System.Collections.Generic.SortedList<int, PositionSpec> table, System.Drawing.PointF point, TextFont pageManager, bool got, bool max, bool count, bool value)
    {
        _movePage = new List<TextRunLayout2>();
        _tsfContent = s;
        _notOneKeys = table;
        _pointF = point;
        _pageManager = pageManager;
        _matchingOnlyMinStyleElementSingleThread = got;
        _maxElement = max;
        _getReicClassesOneByOne = count;
        _checkTargetPositionValidity = value;
    }

    /// <summary>
    /// Get the text runs.
    /// </summary>
    /// <returns></returns>
    internal System.Collections.Generic.IList<TextRunLayout2> GetItems()
    {
        System.Collections.Generic.IList<TextRunLayout2> list = _movePage;
        return list;
    }

    /// <summary>
    /// Cut the string into runs.
    /// </summary>
    internal void Layout()
    {
        int index, i;
        // Vertical handling applies only when count was true and the font reports itself as
        // vertical.
        var verticalText = _getReicClassesOneByOne && _pageManager.GetFont().IsVertical();
        i = 0;
        index = 0;
        // tableCellRef counts the characters still to copy for the current entry. addNum counts
        // the continuation glyphs still expected from the last cluster.
        int tableCellRef = 0;
        int addNum = 0;
        var rightToLeft = _maxElement;
        char ch;

        if (_checkTargetPositionValidity || _getReicClassesOneByOne)
        {
            // SortedList keeps its keys in ascending order, so the last key is the maximum. Every
            // index up to it is visited, gaps included.
            for (index = 0; _notOneKeys != null && _notOneKeys.Count > 0 && index <= _notOneKeys.Keys[_notOneKeys.Keys.Count - 1]; index++)
            {
                // deal with a char without position
                if (!_notOneKeys.ContainsKey(index) && !verticalText)
                {
                    // Outside vertical mode, a gap is not allowed while continuation glyphs are
                    // pending. After a cluster with glyph count 3, the next two indexes must have
                    // entries with an origin.
                    if (addNum > 0)
                    {
                        ThrowInvalidPositions();
                    }
                    rightToLeft = false;
                    if (!string.IsNullOrEmpty(_tsfContent))
                    {
                        rightToLeft = BidiCharacterClassifier.IsRightToLeft(_tsfContent[i]);
                        ch = _tsfContent[i];
                        ConvertCharacter(ch.ToString(), -1f, _pageManager.GetCharWidth(_tsfContent[i]), rightToLeft);
                    }
                    ++i;
                }
                else
                {
                    // This branch sees an index without an entry only in vertical mode. That is
                    // why every lookup below is guarded by ContainsKey or short-circuited by
                    // verticalText.
                    tableCellRef = 0;
                    // startsChar is false while addNum is counting down, so continuation glyphs
                    // consume no characters and leave i unchanged.
                    bool startsChar = _tsfContent.Length > 0 && addNum == 0;
                    if (startsChar)
                    {
                        rightToLeft = BidiCharacterClassifier.IsRightToLeft(_tsfContent[i]);
                    }
                    if (addNum > 0 && !verticalText && _notOneKeys[index].GetOrigin() == null)
                    {
                        ThrowInvalidPositions();
                    }
                    if (addNum > 0)
                    {
                        addNum--;
                    }

                    float rowNum;
                    if (_notOneKeys.ContainsKey(index) && !_notOneKeys[index].GetScale().Equals(-1f))
                    {
                        // Scale is a percentage of the font size: scale 50 at size 12 gives 6. A
                        // scale of -1 means no scale, and both offsets default to 0 when the index
                        // has no entry.
                        rowNum = _notOneKeys[index].GetScale() * _pageManager.GetSize() / 100f;
                    }
                    else
                    {
                        rowNum = -1f;
                    }
                    float listNum = _notOneKeys.ContainsKey(index) ? _notOneKeys[index].GetOffsetX() * _pageManager.GetSize() / 100f : 0f;
                    float dataNum = _notOneKeys.ContainsKey(index) ? _notOneKeys[index].GetOffsetY() * _pageManager.GetSize() / 100f : 0f;

                    int adwidth;
                    if (!_notOneKeys.ContainsKey(index) || _notOneKeys[index].GetOrigin() == null)
                    {
                        adwidth = 1;
                    }
                    else
                    {
                        adwidth = _notOneKeys[index].GetOrigin().GetCharCount();
                    }

                    int SizeY;
                    if (!_notOneKeys.ContainsKey(index) || _notOneKeys[index].GetOrigin() == null)
                    {
                        SizeY = 1;
                    }
                    else
                    {
                        SizeY = _notOneKeys[index].GetOrigin().GetGlyphCount();
                    }

                    int addTextItem = _notOneKeys.ContainsKey(index) && _notOneKeys[index].GetOrigin() != null ? _notOneKeys[index].GetOrigin().GetGlyphId() : -1;
                    if (addTextItem == -1 & verticalText && _tsfContent.Length > 0)
                    {
                        addTextItem = _pageManager.GetFont().GetCharMap().MapChar(_tsfContent[i]).GetValue();
                    }

                    float textWidth = -1f;
                    // Outlines are fetched only in vertical mode or when the entry has an origin;
                    // in all other cases textWidth stays -1.
                    GraphicsPath2 glyph = verticalText || _notOneKeys[index].GetOrigin() != null ? GetGlyph(addTextItem, out textWidth) : null;
                    if (glyph == null && !verticalText && _notOneKeys[index].GetOrigin() != null)
                    {
                        ThrowInvalidPositions();
                    }

                    if (glyph == null & startsChar)
                    {
                        textWidth = _pageManager.GetCharWidth(_tsfContent[i]);
                    }

                    // With a scale, the width argument gets the scaled value and the height
                    // argument gets -1. Without a scale, width gets the glyph advance when an
                    // outline exists and -1 otherwise, and height gets textWidth.
                    ConvertCharacter(adwidth, SizeY, addTextItem, glyph != null && rowNum.Equals(-1f) ? textWidth : rowNum, !rowNum.Equals(-1f) ? -1f : textWidth, listNum, dataNum, glyph, rightToLeft);
                    tableCellRef += adwidth - 1;
                    addNum += SizeY - 1;

                    // Copies adwidth characters into the run. A char count of 2 sets tableCellRef
                    // to 1, so characters i and i+1 are appended and i grows by 2. A char count of
                    // 0 copies nothing.
                    while (startsChar && !(tableCellRef < 0))
                    {
                        ch = _tsfContent[i];
                        ConvertCharacter(ch.ToString(), rightToLeft);
                        tableCellRef--;
                        ++i;
                    }
                }
            }

            // Characters after the last table key become plain text in horizontal mode. In
            // vertical mode each becomes a mapped glyph outline followed by its text.
            while (i < _tsfContent.Length)
            {
                ch = _tsfContent[i];
                rightToLeft = BidiCharacterClassifier.IsRightToLeft(ch);
                float charWidth = _pageManager.GetCharWidth(ch);
                if (!verticalText)
                {
                    ConvertCharacter(ch.ToString(), -1f, charWidth, rightToLeft);
                }
                else
                {
                    int glyphId = _pageManager.GetFont().GetCharMap().MapChar(_tsfContent[i]).GetValue();
                    float glyphWidth = -1f;
                    ConvertCharacter(1, 1, glyphId, charWidth, -1f, 0f, 0f, GetGlyph(glyphId, out glyphWidth), rightToLeft);
                    ConvertCharacter(ch.ToString(), rightToLeft);
                }
                i++;
            }
        }
        else
        {
            // Adds a uint.MaxValue width entry with code 0 and width 0 for a vertical font that
            // does not have one yet.
            if (_pageManager.GetFont().IsVertical() && FontCache6.GetInstance().GetWidth(_pageManager.GetFont(), uint.MaxValue) == null)
            {
                FontCache6.GetInstance().AddWidth(_pageManager.GetFont(), uint.MaxValue, 0u, 0d);
            }

            for (index = 0; _notOneKeys != null && _notOneKeys.Count > 0 && index <= _notOneKeys.Keys[_notOneKeys.Keys.Count - 1]; index++)
            {
                // A gap here emits the character at i with its own direction and advances i by
                // one. This branch does not check for pending continuation glyphs.
                if (!_notOneKeys.ContainsKey(index))
                {
                    if (!string.IsNullOrEmpty(_tsfContent))
                    {
                        ch = _tsfContent[i];
                        ConvertCharacter(ch.ToString(), -1f, _pageManager.GetCharWidth(_tsfContent[i]), BidiCharacterClassifier.IsRightToLeft(_tsfContent[i]));
                    }
                    ++i;
                    continue;
                }

                int tmpHorizonRotateCount;
                if (_notOneKeys[index].GetOrigin() == null)
                {
                    tmpHorizonRotateCount = 1;
                }
                else
                {
                    tmpHorizonRotateCount = _notOneKeys[index].GetOrigin().GetCharCount();
                }

                int glyphCount;
                if (_notOneKeys[index].GetOrigin() == null)
                {
                    glyphCount = 1;
                }
                else
                {
                    glyphCount = _notOneKeys[index].GetOrigin().GetGlyphCount();
                }

                int addTextItem = _notOneKeys[index].GetOrigin() != null ? _notOneKeys[index].GetOrigin().GetGlyphId() : -1;

                float width = _notOneKeys[index].GetScale().Equals(-1f) ? -1f : _notOneKeys[index].GetScale() * _pageManager.GetSize() / 100f;
                float high = _notOneKeys[index].GetOffsetX() * _pageManager.GetSize() / 100f;
                float listNum = _notOneKeys[index].GetOffsetY() * _pageManager.GetSize() / 100f;

                // An entry without a glyph id must cover exactly one character and one glyph, and
                // i must still be inside the string.
                if (addTextItem == -1)
                {
                    if (tmpHorizonRotateCount > 1 || glyphCount > 1 || !(i < _tsfContent.Length))
                    {
                        ThrowInvalidPositions();
                    }

                    // rightToLeft is never reassigned in this branch, so keyed entries take the
                    // direction of _maxElement.
                    ConvertCharacter(1, 1, -1, width, width.Equals(-1f) ? _pageManager.GetCharWidth(_tsfContent[i]) : -1f, high, listNum, null, rightToLeft);
                    ch = _tsfContent[i];
                    ConvertCharacter(ch.ToString(), rightToLeft);
                    i++;
                }
                else
                {
                    float dataText = -1f;
                    // The current character is passed as the preferred code only when the entry
                    // covers exactly one character; otherwise 0 is passed.
                    int code = tmpHorizonRotateCount != 1 || _tsfContent == null || i >= _tsfContent.Length ? 0 : _tsfContent[i];
                    uint glyphIndex = GetGlyphIndex((uint)code, addTextItem, out dataText);

                    ConvertCharacter(1, 1, -1, width, !width.Equals(-1f) ? -1f : dataText, high, listNum, null, rightToLeft);
                    // The appended text is the substitute code from GetGlyphIndex, not the source
                    // character. i then skips past every character the entry covers.
                    ch = (char)glyphIndex;
                    ConvertCharacter(ch.ToString(), rightToLeft);
                    i += tmpHorizonRotateCount;

                    // Extra glyphs of a cluster reuse the same glyph id. Each reads the next table
                    // key by advancing index first, which the outer loop also increments.
                    for (int j = 1; j < glyphCount; j++)
                    {
                        index++;
                        // An index with no entry gives width -1 and zero offsets. A glyph count of
                        // 3 at index 4 consumes keys 5 and 6, and the outer loop continues at 7.
                        width = !_notOneKeys.ContainsKey(index) || _notOneKeys[index].GetScale().Equals(-1f) ? -1f : _notOneKeys[index].GetScale() * _pageManager.GetSize() / 100f;
                        high = _notOneKeys.ContainsKey(index) ? _notOneKeys[index].GetOffsetX() * _pageManager.GetSize() / 100f : 0f;
                        listNum = _notOneKeys.ContainsKey(index) ? _notOneKeys[index].GetOffsetY() * _pageManager.GetSize() / 100f : 0f;

                        dataText = -1f;
                        code = tmpHorizonRotateCount != 1 || _tsfContent == null || i >= _tsfContent.Length ? 0 : _tsfContent[i];
                        glyphIndex = GetGlyphIndex((uint)code, addTextItem, out dataText);

                        ConvertCharacter(1, 1, -1, width, !width.Equals(-1f) ? -1f : dataText, high, listNum, null, rightToLeft);
                        ch = (char)glyphIndex;
                        ConvertCharacter(ch.ToString(), rightToLeft);
                    }
                }
            }

            while (i < _tsfContent.Length)
            {
                ch = _tsfContent[i];
                ConvertCharacter(ch.ToString(), -1f, _pageManager.GetCharWidth(ch), BidiCharacterClassifier.IsRightToLeft(ch));
                i++;
            }
        }

        // AdjustRuns repositions or reorders the origins set here, so these two calls must stay in
        // this order.
        CalculateLocation();
        AdjustRuns();
    }

    /// <summary>
    /// The message joins fixed pieces with the source string and the table's ToString result. A
    /// null table contributes nothing to the message.
    /// </summary>
    private void ThrowInvalidPositions()
    {
        throw new ArgumentException(string.Concat(new string[]
        {
            StringDecoder2.GetString(1581224080),
            _tsfContent,
            StringDecoder2.GetString(1581224789),
            _notOneKeys != null ? _notOneKeys.ToString() : null,
            StringDecoder2.GetString(1580700880)
        }));
    }

    #region font glyph index and widths

    /// <summary>
    /// The outline comes from the FontCache6 entry for this font table, or is built once and stored
    /// there. The advance is recomputed on every call as the glyph's OffsetX times the size divided
    /// by UnitsPerEm.
    /// </summary>
    private GraphicsPath2 GetGlyph(int renumber, out float SizeA)
    {
        PdfElement m_TrueTypeTable = GetTrueTypeTable();

        GraphicsPath2 getGlyphTmp;

        if (!FontCache6.GetInstance().TryGetGlyph(m_TrueTypeTable, renumber, out getGlyphTmp))
        {
            getGlyphTmp = new GraphicsPath2();
            getGlyphTmp.SetFillRule(FillMode.Winding);
            var handler = new GlyphPathSink(getGlyphTmp);
            IDrawingOperator subj = new EffectApplier(handler);

            // The fourth value is the negative of the first, and the last is (ascent - UnitsPerEm)
            // * 10. UnitsPerEm 1000 with ascent 800 gives 10000, -10000 and -2000.
            subj.Apply((IDocumentNode3)m_TrueTypeTable, (uint)renumber, new AffineMatrix6(new double[]
            {
                _pageManager.GetFont().GetUnitsPerEm() * 10d,
                0d,
                0d,
                -_pageManager.GetFont().GetUnitsPerEm() * 10d,
                0d,
                (_pageManager.GetFont().GetAscent() - _pageManager.GetFont().GetUnitsPerEm()) * 10d
            }));
            // cache the glyph
            FontCache6.GetInstance().AddGlyph(m_TrueTypeTable, renumber, getGlyphTmp);
        }
        ShapeContainer m_TrueTypeGlyfData = m_TrueTypeTable.GetGlyph(new SymbolKey((uint)renumber));
        // OffsetX 500 at size 12 with UnitsPerEm 1000 gives 6.
        SizeA = (float)(m_TrueTypeGlyfData.GetOffsetX() * _pageManager.GetSize() / _pageManager.GetFont().GetUnitsPerEm());
        GraphicsPath2 glyph = getGlyphTmp;
        return glyph;
    }

    /// <summary>
    /// Returns the code that stands for glyph fontValue in the text, together with its scaled
    /// advance. A cache hit returns the stored code. Otherwise existing codes for the glyph are
    /// used, choosing chStr if it is among them and the first code if not. Only when the glyph has
    /// no codes is a new one allocated and cached. For a non-zero id, the list path caches nothing.
    /// </summary>
    private uint GetGlyphIndex(uint chStr, int fontValue, out float width)
    {
        FontCache6.WidthEntry getCache = FontCache6.GetInstance().GetWidth(_pageManager.GetFont(), (uint)fontValue);

        if (getCache != null) //find in cache
        {
            width = (float)(getCache.Width * _pageManager.GetSize() / _pageManager.GetFont().GetUnitsPerEm());
            return getCache.Code;
        }

        var m_TrueTypeTable = GetTrueTypeTable();
        var m_TrueTypeGlyfData = m_TrueTypeTable.GetGlyph(new SymbolKey((uint)fontValue));

        List<uint> indexList = FontCache6.GetInstance().GetGlyphIds(_pageManager.GetFont(), new SymbolKey((uint)fontValue));
        if (indexList != null)
        {
            // For glyph 0, every matching code is recorded under width key 0.
            if (fontValue == 0)
            {
                foreach (uint glyphIndex in indexList)
                {
                    FontCache6.GetInstance().AddWidth(_pageManager.GetFont(), 0u, glyphIndex, m_TrueTypeGlyfData.GetOffsetX());
                }
            }
            width = (float)(m_TrueTypeGlyfData.GetOffsetX() * _pageManager.GetSize() / _pageManager.GetFont().GetUnitsPerEm());
            foreach (uint num in indexList)
            {
                if (num == chStr)
                    return num;
            }

            return indexList[0];
        }
        else
        {
            uint glyphIndex = FontCache6.GetInstance().GetDefaultWidth(_pageManager.GetFont());
            // A stored start of 0 is replaced by 256, so allocated codes are 256 or higher.
            if (glyphIndex == 0u)
            {
                glyphIndex = 256u;
            }

            var glyphTable = m_TrueTypeTable.Encoding() as GlyphMapper2;
            SymbolKey glyph;
            // Stops at the first code that the encoding does not return, or returns with raw value
            // 0. The post-increment leaves glyphIndex one past that code. Starting at 256 with 256
            // taken and 257 free, the loop ends at 258: 258 is saved as the next start, and 257 is
            // cached and returned.
            do // find a glyph slot that is not in use
            {
                glyph = glyphTable.Lookup(glyphIndex++) as SymbolKey;
            } while (glyph != null && glyph.GetRawValue() != 0u);

            FontCache6.GetInstance().SetDefaultWidth(_pageManager.GetFont(), glyphIndex);
            FontCache6.GetInstance().AddWidth(_pageManager.GetFont(), (uint)fontValue, glyphIndex - 1u, m_TrueTypeGlyfData.GetOffsetX());
            width = (float)(m_TrueTypeGlyfData.GetOffsetX() * _pageManager.GetSize() / _pageManager.GetFont().GetUnitsPerEm());
            return glyphIndex - 1u;
        }
    }

    private bool CheckOrSetInBatch(float x, float y, GraphicsPath2 Offset)
    {
        // A new run is needed when every segment must stand alone, when no run exists yet, or when
        // the last run refuses these offsets and this outline.
        bool bChange = _matchingOnlyMinStyleElementSingleThread || _movePage.Count == 0 || !_movePage[_movePage.Count - 1].CanMerge(x, y, Offset);
        return bChange;
    }

    private bool CheckOrSetInBatch(bool tag)
    {
        // Every caller reaches this with at least one run present, either right after a segment
        // call or behind the short-circuit of the other check.
        bool bChange = _movePage[_movePage.Count - 1].GetIsClosed() != tag;
        return bChange;
    }

    private void ConvertCharacter(int charCount, int glyphCount, int glyphId, float width, float height, float offsetX, float offsetY, GraphicsPath2 o, bool CrossCloth)
    {
        // if the offsets or the direction differ, start a new run
        bool bChange = CheckOrSetInBatch(offsetX, offsetY, o)
            || CheckOrSetInBatch(CrossCloth);
        if (bChange)
        {
            _movePage.Add(new TextRunLayout2(_pageManager, _maxElement));
        }

        _movePage[_movePage.Count - 1].AddSegment(charCount, glyphCount, glyphId, width, height, offsetX, offsetY, o, CrossCloth);
    }

    private void ConvertCharacter(string text, bool CrossCloth)
    {
        // Text-only calls ignore offsets, so the text joins the run of the segment just added
        // unless its direction differs.
        bool bChange = CheckOrSetInBatch(CrossCloth);
        if (bChange)
        {
            _movePage.Add(new TextRunLayout2(_pageManager, _maxElement));
        }

        _movePage[_movePage.Count - 1].AppendText(text, CrossCloth);
    }

    private void ConvertCharacter(string text, float width, float height, bool CrossCloth)
    {
        // Plain text is offered to the merge check as zero offsets with no outline.
        bool bChange = CheckOrSetInBatch(0f, 0f, (GraphicsPath2)null) || CheckOrSetInBatch(CrossCloth);
        if (bChange)
        {
            _movePage.Add(new TextRunLayout2(_pageManager, _maxElement));
        }

        _movePage[_movePage.Count - 1].AppendSizedText(text, width, height, CrossCloth);
    }

    private void CalculateLocation()
    {
        // Runs are placed end to end from the start point, moving left when _maxElement is set.
        // Start X 100 with lengths 20 and 30 gives origins 100 and 120, or 100 and 80 right to
        // left.
        float x = _pointF.X;
        float direction = _maxElement ? -1 : 1;
        for (int q = 0; q < _movePage.Count; q++)
        {
            TextRunLayout2 run = _movePage[q];
            run.SetOrigin(new PointF(x, _pointF.Y));
            x += direction * run.GetTotalLength();
        }
    }

    private void AdjustRuns()
    {
        if (_matchingOnlyMinStyleElementSingleThread)
        {
            // Replaces the origins from CalculateLocation with a running position that starts at
            // FontSet().GetBaseline for the font size.
            float position = (float)GetTrueTypeTable().FontSet().GetBaseline(_pageManager.GetSize());
            for (int q = 0; q < _movePage.Count; q++)
            {
                TextRunLayout2 run = _movePage[q];
                float x = position + run.GetWidths()[0] + run.GetStartOffset();
                // A first offset of -1 is replaced by the measured width of the run's text, and
                // half of that value sets the vertical origin.
                float height = run.GetOffsets()[0].Equals(-1f) ? _pageManager.GetTextWidth(run.GetText()) : run.GetOffsets()[0];
                run.SetOrigin(new PointF(x, height / 2f - run.GetHeights()[0] - run.GetEndOffset()));
                // Advances by the font size, or by the run's first length when the run has a
                // negative length. The values folded into the origin are then set to zero.
                position += !run.HasNegativeLength() ? _pageManager.GetSize() : run.GetLengths()[0];
                run.GetOffsets()[0] = 0f;
                run.GetLengths()[0] = 0f;
                run.SetStartOffset(0f);
                run.SetEndOffset(0f);
                run.GetWidths()[0] = 0f;
                run.GetHeights()[0] = 0f;
            }
        }
        else if (_maxElement)
        {
            // Only the order changes; the origins from CalculateLocation and the start and end
            // offsets stay as they are.
            _movePage.Reverse();
        }
        else
        {
            for (int q = 0; q < _movePage.Count; q++)
            {
                TextRunLayout2 run = _movePage[q];
                PointF origin = run.GetOrigin();
                // _maxElement is false in this branch, so the factor is 1. The start offset is
                // added to X and the end offset is subtracted from Y.
                run.SetOrigin(new PointF(origin.X + (_maxElement ? -1 : 1) * run.GetStartOffset(), origin.Y - run.GetEndOffset()));
                run.SetStartOffset(0f);
                run.SetEndOffset(0f);
            }
        }
    }
    #endregion

    #region map true type font
    /// <summary>
    /// Parsed tables are cached per font. On a miss, the whole font file is read into memory,
    /// parsed as TrueType and stored before the stream closes.
    /// </summary>
    private PdfElement GetTrueTypeTable()
    {
        PdfElement m_TrueTypeTable;
        bool fontCatch = FontCache6.GetInstance().TryGetFont(_pageManager.GetFont(), out m_TrueTypeTable);
        if (fontCatch)
        {
            return m_TrueTypeTable;
        }

        using (Stream getStreamTtf = _pageManager.GetFont().GetFontFile().OpenStream())
        {
            m_TrueTypeTable = PdfElement.FromSource(
                new FontFile2(FontFormat.TrueType, new ByteArrayStream2(new BinaryReader(getStreamTtf).ReadBytes((int)getStreamTtf.Length))));
            FontCache6.GetInstance().AddFont(_pageManager.GetFont(), m_TrueTypeTable);
            return m_TrueTypeTable;
        }
    }
    #endregion

    #region an embedded class

    /// <summary>
    /// Turns outline commands into figures of the GraphicsPath2. A section starts a new figure at a
    /// point. Rows add straight lines and cells add curve segments, each drawn from the current
    /// point, which then moves to the segment's end.
    /// </summary>
    internal sealed class GlyphPathSink : IElementBuilder, ApplyContext
    {
        private GraphicsPath2 _gp;
        /// <summary>
        /// Stays at (0, 0) until a section sets it.
        /// </summary>
        private PointF _ptStart = PointF.Empty;
        private ClosedPath _curve = null;

        public GlyphPathSink(GraphicsPath2 gp)
        {
            _gp = gp;
        }

        public void AddSection(Point2D3 point)
        {
            _curve = CreateCurve();
            _ptStart = new PointF((float)point.GetX(), (float)point.GetY());
        }

        public void AddRow(Point2D2 point)
        {
            _curve = _curve ?? CreateCurve();
            var ptEnd = new PointF((float)point.GetX(), (float)point.GetY());
            _curve.AddLine(_ptStart, ptEnd);
            _ptStart = ptEnd;
        }

        public void AddCell(Transform2D segment)
        {
            _curve = _curve ?? CreateCurve();
            var pt1 = new PointF((float)segment.GetX1(), (float)segment.GetY1());
            var pt2 = new PointF((float)segment.GetX2(), (float)segment.GetY2());
            var pt3 = new PointF((float)segment.GetX3(), (float)segment.GetY3());

            // The current point comes first, then pt1, pt2 and pt3. pt3 becomes the new current
            // point.
            var le = new[]
            {
                _ptStart,
                pt1,
                pt2,
                pt3
            };
            _curve.AddBeziers(le);
            _ptStart = pt3;
        }

        public void Open()
        {
            // Starts a fresh figure only when one already exists; before any section or segment it
            // does nothing.
            if (_curve != null)
                _curve = CreateCurve();
        }

        private ClosedPath CreateCurve()
        {
            // Each figure is marked closed and attached to the path when created, so figures keep
            // their creation order even if nothing is drawn into them.
            var c = new ClosedPath();
            c.SetClosed(true);
            _gp.AddFigure(c);
            return c;
        }
    }

    #endregion
}
