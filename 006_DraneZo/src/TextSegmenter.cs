/*
 * Turns a list of positioned text fragments into one searchable string and maps search hits back
 * to fragment ranges. The constructor runs _getString, which appends each fragment's text and
 * inserts separators or spaces based on geometry. It also flags some fragments as raised or struck
 * based on height and overlap, and records where each fragment starts in charOffsets. Later
 * searches use LocateChar over those offsets to turn string positions into fragment and character
 * indexes, then keep only hits inside Bounds() widened by tolerance. The same source also has a
 * lazily rebuilt segment cache keyed by offset lists, and a two-way mapping between
 * AnnotationState values and names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

/// <summary>
/// Builds its searchable text once, in the constructor, so charOffsets and content are ready before
/// any search method runs.
/// </summary>
internal sealed class TextSegmenter : PageRegion
{
    /// <summary>
    /// Start position in the built string of each fragment's first character, with separators
    /// already counted. It is filled only when text is taken unclipped; in clipped mode it stays
    /// empty.
    /// </summary>
    int[] charOffsets;
    /// <summary>
    /// Slack added to every region and Bounds() edge test, in the same units as the fragment
    /// coordinates; SetTolerance changes it only for later searches, not for the already built
    /// text.
    /// </summary>
    double tolerance = 0.1;

    /// <summary>
    /// Holds the built string; searches read its primary text, while GetKey returns its original
    /// text.
    /// </summary>
    private TextEditState content = new TextEditState();
    
    /// <summary>
    /// The base class receives the fragments and region first; the text is built afterwards and
    /// stored in content.
    /// </summary>
    public TextSegmenter(List<TextSegment3> textFragments, Rectangle region, bool isClipped)
        : base(textFragments, region)
    {
        string str = _getString(textFragments, region, isClipped);
        content.SetPrimaryText(str);
    }

    /// <summary>
    /// Walks the fragments in list order, keeping the last fragment that actually added text as the
    /// reference for gap and height tests. The returned string and charOffsets are produced
    /// together and must stay in step.
    /// </summary>
    private string _getString(List<TextSegment3> textFragments, Rectangle region, bool isClipped)
    {
        List<int> lstOffsets = new List<int>();
        StringBuilder buf = new StringBuilder();

        // MinValue means no fragment has added text yet; the break test below checks it to skip
        // the first fragment.
        double prevLLY = double.MinValue;
        double prevHeight = double.MinValue;
        double prevLLX = double.MinValue;

        double prevRotation = 0;
        double minLLY = double.MinValue;
        double prevBeginX = double.MinValue;

        // Fonts whose resource dictionary lacked a key before a fragment was handled but had it
        // afterwards; they are handed to every fragment after the loop.
        List<IFontHost> lstTablesWithClippedTF = new List<IFontHost>();
        TextSegment3 prevStr = null;

        for (var i = 0; i < textFragments.Count; i++)
        {
            var s = textFragments[i];
            int prevLength = buf.Length;
            double x = s.GetOffsetX(0);
            double y = s.GetOffsetY(0);
            double height = s.GetLineHeight();
            double rotation = (s.IsRotated()) ? s.GetAngle() : 0;
            
            // Twenty percent of the line height is allowed as vertical overlap before two
            // fragments count as separate lines.
            double ht10 = height * 0.2;

            bool needsFontCheck = false;
            // minLLY starts at the first fragment's y even if that fragment is later clipped away.
            if (i == 0)
            {
                minLLY = y;
            }

            // With clipping on and a non-empty region, a fragment is used only if its whole
            // vertical span, y to y + height, lies within the region widened by tolerance.
            if (!isClipped || region.IsEmpty ||
                (y >= (region.LLY - tolerance) &&
                (y + height) <= (region.URY) + tolerance))
            {
                int offset = buf.Length;
                // Width is measured with an argument of 0.15 times the font size; for font size 12
                // that is 1.8. It later caps the space threshold.
                double width = s.ComputeScaledWidth(150 * s.GetGraphicsState().GetFontSize() / 1000);
                bool isBreakHandled = false;
                // Quarter-turn and three-quarter-turn text is handled by comparing y steps instead
                // of x gaps, but only when the previous kept fragment had the same rotation.
                if (PdfUtility.AreEqualWithinTolerance(rotation, Math.PI / 2, 0.001 ) || PdfUtility.AreEqualWithinTolerance(rotation, 3 * Math.PI / 2, 0.001 ))
                {
                    if (PdfUtility.AreEqualWithinTolerance(rotation, prevRotation, 0.001 ))
                    {
                        // sign is +1 at π/2 and -1 at 3π/2. With sign 1 and font size 10, a gap of
                        // -15 appends the separator, and a gap of 25 appends a space. A gap of 15
                        // appends nothing but still counts as handled.
                        int sign = (PdfUtility.AreEqualWithinTolerance(rotation, Math.PI / 2, 0.001) ? 1 : -1);
                        double gap = y - prevBeginX;

                        if (!PdfUtility.AreEqualWithinTolerance(x, prevLLX, 1) ||
                            ((Math.Sign(gap) == -1 * sign) && (Math.Abs(gap) > s.GetGraphicsState().GetFontSize())))
                        {
                            offset += 2;
                            buf.Append(StringDecoder2.GetString(1580694430));
                            // Uses the list predecessor, which may not be prevStr if fragments in
                            // between were clipped or empty.
                            textFragments[i - 1].GetCharacters().AppendSuffix();
                        }
                        else if ((Math.Sign(gap) == sign) && (Math.Abs(gap) > s.GetGraphicsState().GetFontSize() * 2))
                        {
                            offset += 1;
                            buf.Append(' ');
                        }
                        isBreakHandled = true;
                    }
                }

                // Vertical test for non-rotated text, also used for rotated text after a change of
                // rotation. With prevBeginX 100, prevHeight 10, height 10 and ht10 2: y 85 gives
                // 93 < 100, a new line, while y 95 fails both sides and stays on the line.
                if (!isBreakHandled && prevLLY != double.MinValue)
                {
                    if ((y + (height - ht10) < prevBeginX) || (prevBeginX + (prevHeight - ht10) < y))
                    {
                        offset += 2;
                        buf.Append(StringDecoder2.GetString(1580694430));
                        textFragments[i - 1].GetCharacters().AppendSuffix();
                        isBreakHandled = true;
                    }
                }

                // A space is considered only when neither the previous text's last character nor
                // this text's first character is already a space.
                if (!isBreakHandled &&
                    prevStr != null && prevStr.GetCharacters().GetPrimaryText().Length > 0 && prevStr.GetCharacters().GetPrimaryText()[prevStr.GetCharacters().GetPrimaryText().Length - 1] != ' ' && // previous char not a space
                    s.GetCharacters().GetPrimaryText().Length > 0 && s.GetCharacters().GetPrimaryText()[0] != ' '                      // tested char not a space
                    )
                {
                    // if there is a space in text, add itself. Don't insert extra spaces
                    double spaceWidth = Math.Min(Math.Abs(prevStr.ComputeScaledWidth(150 * prevStr.GetGraphicsState().GetFontSize() / 1000)), Math.Abs(width));
                    // prevLLY holds the previous fragment's end x, so this is the horizontal gap.
                    // With end 50, x 53 and spaceWidth 1.8, the gap 3 exceeds it and a space
                    // becomes a candidate.
                    double gap = x - prevLLY;

                    if (Math.Abs(gap) > spaceWidth)
                    {
                        // don't add unintentional spaces inside one word
                        if (!IsSameWord(prevStr, s))
                        {
                            bool skipSpace = false;
                            double textY = s.GetOffsetY(0, CoordinateOrigin.BaseLine);
                            double textH = s.GetLineHeight() / 2;

                            // Scans every other fragment whose baseline is within half a line
                            // height. If one of them ends within spaceWidth of this start when the
                            // gap is negative, or starts within spaceWidth of the previous end
                            // when the gap is positive, no space is added.
                            foreach (var prevStr2 in textFragments)
                            {
                                if (!skipSpace &&
                                    !ReferenceEquals(prevStr2, s) &&
                                    !ReferenceEquals(prevStr2, prevStr) &&
                                    PdfUtility.AreEqualWithinTolerance(textY, prevStr2.GetOffsetY(0, CoordinateOrigin.BaseLine), textH)
                                    )
                                {
                                    var prevStr2_x = prevStr2.GetOffsetX(0);
                                    var prevStr2_end = prevStr2_x + prevStr2.GetWidth(true);

                                    if (gap < 0 && Math.Abs(x - prevStr2_end) < spaceWidth ||
                                        gap > 0 && Math.Abs(prevStr2_x - prevLLY) < spaceWidth)
                                    {
                                        skipSpace = true;
                                    }
                                }
                            }

                            if (!skipSpace)
                            {
                                offset += 1;
                                buf.Append(' ');
                            }
                        }
                    }
                }

                {
                    // A font wrapper whose wrapped resource dictionary lacks the key is marked
                    // here. It is collected further down only if the dictionary has the key by
                    // then.
                    var flrect = s.GetGraphicsState().GetFont() as PdfFontWrapper;
                    if (flrect != null && !((FontFile)flrect.GetWrappedTarget()).GetResourceDict().ContainsKey(StringDecoder2.GetString(1580565906)))
                    {
                        needsFontCheck = true;
                    }
                    
                    if (!isClipped || region.IsEmpty)
                    {
                        // offset already includes any separator or space added above, so it points
                        // at this fragment's first character.
                        lstOffsets.Add(offset);
                        buf.Append(s.GetCharacters().GetPrimaryText());
                    }
                    else
                    {
                        // In clipped mode each character is kept only if its horizontal span fits
                        // the region widened by tolerance; no offset is recorded for these
                        // fragments.
                        for (var j = 0; j < s.GetCharacters().GetPrimaryText().Length; j++)
                        {
                            double charXBegin = s.GetOffsetX(j);
                            double charXEnd = charXBegin + s.MeasureWidth(j, j, false);
                            if (charXBegin >= (region.LLX - tolerance) &&
                                (charXEnd <= (region.URX + tolerance)))
                            {
                                buf.Append(s.GetCharacters().GetPrimaryText()[j]);
                            }
                        }
                    }
                    // Everything below, including the update of previous-fragment state, runs only
                    // if this fragment added text. Skipped or empty fragments therefore never
                    // become the comparison reference.
                    if (buf.Length != prevLength)
                    {
                        // Overlap ratio of the previous and current vertical spans from
                        // _equalRotatedCoords. A value under 0.15 counts as a new line and resets
                        // minLLY.
                        double lly = _equalRotatedCoords(prevBeginX, prevHeight, y, height);

                        double end = x + s.GetWidth(true);

                        // Average height of the two fragments, used to scale horizontal distance
                        // in _newLineCoef.
                        double rotLlY = (prevHeight + height) / 2;

                        // A value below 1 means some start or end x of this fragment is within one
                        // average height of the previous fragment's start or end.
                        var newLineCoef = _newLineCoef(prevLLX, x, prevLLY, end, rotLlY);
                        if (lly < 0.15)
                            minLLY = y;
                        else if (!PdfUtility.AreEqualWithinTolerance(minLLY, y, 0.01) && newLineCoef < 1)
                        {
                            if (lly < 0.75 )
                            {
                                // Flags apply only when the previous fragment is between 1.15 and
                                // 2.5 times taller. For example, 12 over 8 gives 1.5. Text below
                                // minLLY gets HasStrike and text above it gets IsRaised.
                                if (prevHeight / height > 1.15f && prevHeight / height < 2.5)
                                {
                                    if (y < minLLY)
                                        s.HasStrike = true;
                                    else
                                        s.IsRaised = true;
                                }
                            }
                            else if (lly == 1)
                            {
                                //! Обработка случая, когда строка и аналогична предыдущей сверху (по оси OY),
                                //! расстояние между ними настолько маленькое, что определяется аналогично предыдущей строке
                                s.IsRaised = textFragments[i - 1].IsRaised;
                                s.HasStrike = textFragments[i - 1].HasStrike;
                            }
                            else if (lly != 0)
                            {
                                // For partial overlap that is neither full nor under 0.75, the
                                // test is repeated on baselines. It only runs when the two
                                // baselines differ by more than 0.01.
                                double baselineX = s.GetOffsetY(0, CoordinateOrigin.BaseLine);
                                double lastBaselineX = textFragments[i - 1].GetOffsetY(0, CoordinateOrigin.BaseLine);
                                if (!PdfUtility.AreEqualWithinTolerance(baselineX, lastBaselineX, 0.01))
                                {
                                    lly = _equalRotatedCoords(lastBaselineX, prevHeight, baselineX, height);
                                    if (lly < 0.75 && prevHeight / height > 1.15f && prevHeight / height < 2.5)
                                    {
                                        if (baselineX < lastBaselineX)
                                            s.HasStrike = true;
                                        else
                                            s.IsRaised = true;
                                    }
                                }
                            }
                        }

                        // These fields become the reference for the next fragment: prevLLY gets
                        // the end x and prevBeginX gets the y.
                        prevStr = s;
                        prevLLY = end;
                        prevLLX = x;
                        prevBeginX = y;
                        prevRotation = rotation;
                        prevHeight = height;

                        // The key must now be present, and each font object is added at most once.
                        if (needsFontCheck &&
                            ((FontFile)((PdfFontWrapper)s.GetGraphicsState().GetFont()).GetWrappedTarget()).GetResourceDict().ContainsKey(StringDecoder2.GetString(1580565906)) &&
                            !lstTablesWithClippedTF.Contains(s.GetGraphicsState().GetFont()))
                        {
                            lstTablesWithClippedTF.Add(s.GetGraphicsState().GetFont());
                        }
                    }
                }
            }
        }
            // need to call after creating of untagged textfragment
        if (lstTablesWithClippedTF.Count > 0)
        {
            // Runs after all fragments are processed, so every fragment receives the complete list
            // of collected fonts.
            _listToTextFragment(textFragments, lstTablesWithClippedTF);
        }
        
        // Offsets are fixed here; any later change to the text would make LocateChar results
        // wrong.
        charOffsets = lstOffsets.ToArray();
        return buf.ToString();
    }

    /// <summary>
    /// Smallest distance between the previous and current start and end x values, divided by the
    /// average height. For example, previous 10 to 60, current 62 to 100 and height 10 give min(52,
    /// 90, 2, 40) / 10 = 0.2.
    /// </summary>
    private double _newLineCoef(double prevX, double x, double prevEnd, double end, double avgHeight)
    {
        double diff = Math.Min(Math.Min(Math.Min(Math.Abs(prevX - x), Math.Abs(prevX - end)), Math.Abs(prevEnd - x)), Math.Abs(prevEnd - end)) / avgHeight;
        return diff;
    }

    /// <summary>
    /// x1 and y1 are the first span's start and extent, and x2 and y2 the second's. Equal starts
    /// give 1 when the first extent is not larger, otherwise y2 / y1. Otherwise the overlap length
    /// is divided by y1; for 100, 10 and 105, 10 the overlap is 5, giving 0.5. Full coverage of the
    /// later span gives 1 or y2 / y1, and no overlap gives 0.
    /// </summary>
    private double _equalRotatedCoords(double x1, double y1, double x2, double y2)
    {
        double result = 0;

        if (PdfUtility.AreEqualWithinTolerance(x1, x2, 0.01) == true)
        {
            result = y1 <= y2 ? 1 : y2 / y1;
            return result; 
        }
        double x_min, x_max, w, y;
        bool s = false;
     
        if (x1 > x2)
        {
            x_max = x1;
            x_min = x2;
            w = x2 + y2;
            s = true;
        }
        else
        {
            x_max = x2;
            x_min = x1;
            w = x1 + y1;
        }
        double delta_x = w - x_max;
        if (delta_x > 0)
        {
            if (delta_x >= (s ? y1 : y2))
            {
                result = s ? y2 / y1 : 1;
            }
            else
            {
                result = delta_x / y1;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the original text of content rather than its primary text.
    /// </summary>
    public override string GetKey()
    {
        return content.GetOriginalText();
    }

    internal double GetTolerance()
    {
        return tolerance;
    }

    internal void SetTolerance(double val)
    {
        tolerance = val;
    }

    /// <summary>
    /// Delegates with no prebuilt pattern, so a regex phrase is compiled from the phrase itself.
    /// </summary>
    public override TextSegment3[] ParseContent(ref int beginWordIdx, string phrase, bool isRegex, 
        out TextEditState matchedStr, out int textBeginIdx, out QueryState[] listText)
    {
        TextSegment3[] defValue = null;
        defValue = SearchTextWithPattern(ref beginWordIdx, phrase, isRegex, null, 
            out matchedStr, out textBeginIdx, out listText);
        return defValue;
    }

    /// <summary>
    /// A non-empty phrase in regex mode puts its hits in listText and returns null. If no hit
    /// passes, the phrase falls through to a literal search, which returns the first in-bounds hit
    /// from beginWordIdx and advances beginWordIdx. A null or empty phrase returns all fragments,
    /// or those inside Bounds(), once. Every other case returns an empty array with empty matched
    /// text.
    /// </summary>
    internal TextSegment3[] SearchTextWithPattern(ref int beginWordIdx, string phrase, bool isRegex, 
        Regex regexTemplate, out TextEditState matchedStr, out int textBeginIdx, out QueryState[] listText)
    {
        if ((phrase != null) && (phrase != string.Empty))
        {
            int _beginIdx = -1;
            
            TextEditState str = new TextEditState();
            str.SetText(phrase);

            if (isRegex)
            {
                matchedStr = null;
                textBeginIdx = 0;

                Regex regexPtrn;
                int matchesCount;

                if (regexTemplate != null)
                    regexPtrn = regexTemplate;
                else
                    regexPtrn = RegexManager.CreateRegex(phrase, RegexOptions.Multiline);
                
                matchesCount = regexPtrn.Matches(content.GetPrimaryText()).Count;

                // The ligature retry runs only for patterns built from the phrase, and only when
                // the first try found nothing.
                if (regexTemplate == null && matchesCount == 0 && LigatureHelper.ContainsLigature(content.GetPrimaryText()))
                {
                    regexPtrn = RegexManager.CreateRegex(ReplaceLigatures(phrase, content.GetPrimaryText()), RegexOptions.Multiline);
                    matchesCount = regexPtrn.Matches(content.GetPrimaryText()).Count;
                }

                // The array length equals the match count, and FilterMatches fills each slot; null
                // means no match passed.
                listText = FilterMatches(regexPtrn, new QueryState[matchesCount]);

                if (listText != null)
                    return null;
            }

            do
            {
                TextSegment3[] result;
                bool isPassed;

                int textBeginIdxTemp, textEndIdx, matchingTextLength;
                string matchingText;

                FindText(str.GetPrimaryText(), beginWordIdx, 
                    out textBeginIdxTemp, out matchingTextLength, out matchingText);

                matchedStr = new TextEditState();
                matchedStr.SetPrimaryText(matchingText);

                // _beginIdx becomes -1 when FindText found nothing, because -1 lies below every
                // offset; that also ends the loop.
                LocateChar(textBeginIdxTemp, out _beginIdx, out textBeginIdx);
                
                if (_beginIdx != -1)
                {
                    // beginWordIdx moves past the match before the bounds test, so a rejected hit
                    // is not found again by the next pass or the next call.
                    beginWordIdx = textBeginIdxTemp + matchingTextLength;

                    int _endIdx;
                    LocateChar(beginWordIdx - 1, out _endIdx, out textEndIdx);

                    if (_endIdx != -1)
                    {
                        result = GetFragmentRange(_endIdx, _beginIdx);
                        isPassed = true;

                        // The hit must lie strictly inside Bounds() widened by tolerance on every
                        // side.
                        if (!Bounds().IsEmpty)
                        {
                            Rectangle mergedRect = TextSegment3.GetCombinedBounds(result, textBeginIdx, textEndIdx, false);
                            isPassed = (mergedRect.LLX > Bounds().LLX - tolerance) &&
                                (mergedRect.LLY > Bounds().LLY - tolerance) &&
                                (mergedRect.URX < Bounds().URX + tolerance) &&
                                (mergedRect.URY < Bounds().URY + tolerance);
                        }

                        if (isPassed)
                        {
                            listText = null;
                            return result;
                        }
                    }
                }
            } while (_beginIdx != -1);
        }
        else if (beginWordIdx < Items().Count)
        {
            if (Bounds().IsEmpty)
            {
                // Setting beginWordIdx to the item count makes the next call with an empty phrase
                // skip to the empty result.
                beginWordIdx = Items().Count;
                matchedStr = new TextEditState();
                matchedStr.SetText(GetKey());
                textBeginIdx = 0;
                listText = null;
                return Items().ToArray();
            }

            List<TextSegment3> result = GetFragmentsInBounds();
            
            beginWordIdx = Items().Count;
            matchedStr = new TextEditState();
            matchedStr.SetText(GetKey());
            textBeginIdx = 0;
            listText = null;
            return result.ToArray();
        }


        matchedStr = new TextEditState();
        matchedStr.SetText(string.Empty);

        textBeginIdx = 0;
        listText = null;
        return new TextSegment3[0];
    }

    /// <summary>
    /// Each fragment is split against every rectangle, and the pieces are returned in fragment
    /// order.
    /// </summary>
    internal QueryState[] ExtractFragments(Rectangle[] valueSet)
    {
        List<QueryState> result = new List<QueryState>();

        foreach (var curStr in Items())
        {
            string text = curStr.GetCharacters().GetPrimaryText().TrimEnd();
            var area = GetAdjustedBounds(curStr, text);

            IEnumerable<QueryState> phrases = SplitByRegions(curStr, area, valueSet);
            result.AddRange(phrases);
        }

        return result.ToArray();
    }

    private Rectangle GetAdjustedBounds(TextSegment3 curStr, string text)
    {
        // Bounds cover the text with trailing whitespace removed. The bottom is raised by the
        // font's ToUnits of the height, or by 30 percent of it without a font, so height 10 raises
        // LLY by 3.
        Rectangle area = curStr.GetBounds(0, text.Length > 0 ? text.Length - 1 : 0, false);

        double height = area.URY - area.LLY;
        double descend = Math.Abs(curStr.GetGraphicsState().GetFont() != null ? curStr.GetGraphicsState().GetFont().ToUnits(height) : height * 0.3);

        Rectangle adjustedArea = new Rectangle(area.LLX, area.LLY + descend, area.URX, area.URY, true);
        return adjustedArea;
    }
    
    /// <summary>
    /// Gathers pieces from every rectangle that intersects the fragment. Only if none intersect is
    /// one whole-fragment match with Count 0 returned, and only when the fragment has characters.
    /// </summary>
    private IEnumerable<QueryState> SplitByRegions(TextSegment3 textFragment, Rectangle strFragment, Rectangle[] valueSet)
    {
        List<QueryState> result = new List<QueryState>();
        
        bool isAdded = false;
        QueryState noneFound = null;

        foreach (var curValue in valueSet)
        {
            Rectangle oneWordArea = curValue.Intersect(strFragment);

            if (oneWordArea == null)
            {
                if (!isAdded && textFragment.GetCharacters() != null)
                {
                    noneFound = CreateEmptyMatch(textFragment);
                }
            } 
            else
            {
                var tmpList = SplitFragment(textFragment, strFragment, curValue, oneWordArea);
                result.AddRange(tmpList);
                isAdded = true;    
            }
        }

        //! Обеспечение добавления хотя бы одной пустой фразы, если подходящих фрагментов не обнаружено.
        if (!isAdded && noneFound != null)
        {
            result.Add(noneFound);
        }

        return result;
    }

    private QueryState CreateEmptyMatch(TextSegment3 curStr)
    {
        var value = new QueryState
        {
            Items = new[] { curStr },
            Text = curStr.GetCharacters(),
            Count = 0
        };

        return value;
    }
    /// <summary>
    /// Walks character positions from the fragment's left edge. When the fragment starts left of
    /// the rectangle, it emits the text before the first position past the intersection's left edge
    /// and the text from the first position past its right edge. Otherwise it emits only the text
    /// after the rectangle's right edge. With positions 5, 10, 15, 20, 25 and an intersection from
    /// 12 to 22, j = 2 emits characters 0 to 1, and j = 4 emits from character 4 on.
    /// </summary>
    private List<QueryState> SplitFragment(TextSegment3 curStr, Rectangle strFragment, Rectangle curValue, Rectangle oneWordArea)
    {
        double currPosX;
        QueryState subStr;

        List<QueryState> result = new List<QueryState>();

        int strLength = curStr.GetCharacters().GetPrimaryText().Length;
        bool isMatchingPartsFinded = false;

        for (var j = 0; j < strLength; j++)
        {
            currPosX = strFragment.LLX + curStr.MeasureWidth(0, j, false);
            if (strFragment.LLX < curValue.LLX)
            {
                if (!isMatchingPartsFinded && (currPosX > oneWordArea.LLX))
                {
                    subStr = CreateSubMatch(curStr, 0, j);
                    result.Add(subStr);
                    isMatchingPartsFinded = true;
                }
                if (currPosX > oneWordArea.URX)
                {
                    subStr = CreateSubMatch(curStr, j, strLength - j);
                    result.Add(subStr);
                    break;
                }
            }
            else
            {
                if (currPosX > curValue.URX)
                {
                    subStr = CreateSubMatch(curStr, j, strLength - j);
                    result.Add(subStr);
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Count carries the start index of the piece within the fragment, not a length.
    /// </summary>
    private QueryState CreateSubMatch(TextSegment3 curStr, int start, int count)
    {
        var value = new QueryState
        {
            Text = new TextEditState(),
            Items = new[] { curStr },
            Count = start
        };
        string substr = curStr.GetCharacters().GetPrimaryText().Substring(start, count);
        value.Text.SetPrimaryText(substr);

        return value;
    }

    /// <summary>
    /// Each fragment's trimmed bounds are padded by tolerance, with the bottom raised by the
    /// descent. A fragment is kept when its overlap with Bounds() is at least the padded height
    /// divided by 1.8, so a height of 9 needs 5.
    /// </summary>
    private List<TextSegment3> GetFragmentsInBounds()
    {
        List<TextSegment3> result = new List<TextSegment3>();

        foreach (var curStr in Items())
        {
            string text = curStr.GetCharacters().GetPrimaryText().TrimEnd();
            var area = curStr.GetBounds(0, text.Length > 0 ? text.Length - 1 : 0, false);
            
            double height = area.URY - area.LLY;
            double descend = Math.Abs(curStr.GetGraphicsState().GetFont() != null ? curStr.GetGraphicsState().GetFont().ToUnits(height) : height * 0.3);
            Rectangle real = new Rectangle(area.LLX - tolerance, area.LLY - tolerance + descend, area.URX + tolerance, area.URY + tolerance, true);

            var r = Bounds().Intersect(real);
            if (r != null && r.Height >= real.Height / 1.8)
                result.Add(curStr);
        }
        return result;
    }

    /// <summary>
    /// Both ends are inclusive, and the end index comes first. For example, (4, 2) returns items 2,
    /// 3 and 4.
    /// </summary>
    private TextSegment3[] GetFragmentRange(int indexEnd, int indexStart)
    {
        TextSegment3[] result = new TextSegment3[indexEnd - indexStart + 1];
        
        for (var i = indexStart; i <= indexEnd; i++)
        {
            result[i - indexStart] = Items()[i];
        }

        return result;
    }
    
    /// <summary>
    /// Uses an ordinal search from beginWordIdx. If that fails and the text has ligatures, it
    /// searches again with ligatures substituted into the phrase. The length and text returned are
    /// those of the phrase actually searched, so the caller advances by the substituted length.
    /// </summary>
    private void FindText(string str, int beginWordIdx, 
        out int globalTextBegIdx, out int matchingTextLength, out string matchedStr)
    {
        globalTextBegIdx = content.GetPrimaryText().IndexOf(str, beginWordIdx, StringComparison.Ordinal);

        if (globalTextBegIdx == -1 && LigatureHelper.ContainsLigature(content.GetPrimaryText()))
        {
            str = ReplaceLigatures(str, content.GetPrimaryText());
            globalTextBegIdx = content.GetPrimaryText().IndexOf(str, beginWordIdx, StringComparison.Ordinal);
        }

        matchingTextLength = str.Length;
        matchedStr = str;
    }

    /// <summary>
    /// Each match is mapped to its fragments through LocateChar. With an empty Bounds() every match
    /// is returned. Otherwise only matches strictly inside the widened bounds are kept, and null
    /// comes back if none pass.
    /// </summary>
    private QueryState[] FilterMatches(Regex matchingElementsTemplate, QueryState[] displayElements)
    {
        if (displayElements.Length == 0)
            return null;

        List<QueryState> displayedResults = new List<QueryState>();

        Rectangle coords;
        for (var i = 0; i < displayElements.Length; i++)
        {
            displayElements[i] = new QueryState();
            var currMatch = matchingElementsTemplate.Matches(content.GetPrimaryText())[i];

            TextEditState matchingStr = new TextEditState();
            matchingStr.SetPrimaryText(currMatch.Value);

            LocateChar(currMatch.Index, out int beginIndex, out int textBeginIdx);
            LocateChar(currMatch.Index + currMatch.Value.Length - 1, out int endIndex, out int textEndIdx);

            displayElements[i] = new QueryState
            {
                Text = matchingStr,
                Count = textBeginIdx,
                Items = GetFragmentRange(endIndex, beginIndex)
            };

            if (!Bounds().IsEmpty)
            {
                coords = TextSegment3.GetCombinedBounds(displayElements[i].Items, textBeginIdx, textEndIdx, false);

                if ((coords.LLX > Bounds().LLX - tolerance) &&
                    (coords.LLY > Bounds().LLY - tolerance) &&
                    (coords.URX < Bounds().URX + tolerance) &&
                    (coords.URY < Bounds().URY + tolerance))
                {
                    displayedResults.Add(displayElements[i]);
                }

                if (displayedResults.Count == 0 && i == displayElements.Length - 1)
                        return null;

                if (i == displayElements.Length - 1)
                    return displayedResults.ToArray();

            }
        }
        return displayElements;
    }

    /// <summary>
    /// Linear search for the fragment whose offset range holds the position; the last fragment's
    /// range has no upper end. With offsets 0, 6 and 12, position 8 gives fragment 1, character 2,
    /// and position 20 gives fragment 2, character 8. A position before the first offset, or an
    /// empty array, gives -1 for both.
    /// </summary>
    private void LocateChar(int symbolNumber, out int phraseIdx, out int charIdx)
    {
        for (var i = 0; i < charOffsets.Length; i++)
        {
            if (symbolNumber >= charOffsets[i] && (i == charOffsets.Length - 1 || symbolNumber < charOffsets[i + 1]))
            {
                phraseIdx = i;
                charIdx = symbolNumber - charOffsets[i];
                return;
            }
        }

        charIdx = -1;
        phraseIdx = -1;

    }

    /// <summary>
    /// Every fragment gets the same font list, and only the first fragment's State is refreshed.
    /// </summary>
    private void _listToTextFragment(List<TextSegment3> fragments, List<IFontHost> clipSets)
    {
        foreach (var fragment in fragments)
        {
            fragment.SetFontHosts(clipSets);
        }

        if (fragments.Count > 0)
        {
            fragments[0].State.Refresh();
        }
    }

    /// <summary>
    /// Joins without a space only when the previous text is a word part and the current text is a
    /// word part, empty or starts with punctuation.
    /// </summary>
    private bool IsSameWord(TextSegment3 prevStr, TextSegment3 str)
    {
        if (!prevStr.IsWordPart(prevStr.GetCharacters().GetPrimaryText()))
            return false;

        string currentStr = str.GetCharacters().GetPrimaryText();
        if (str.IsWordPart(currentStr))
            return true;

        if (string.IsNullOrEmpty(currentStr))
            return true;

        if (char.IsPunctuation(currentStr[0]))
            return true;

        return false;
    }

    /// <summary>
    /// Each ligature check looks at the built text, not the phrase. The phrase is rewritten only
    /// for ligatures that actually appear there, and the checks run in the order shown, each on the
    /// result of the one before.
    /// </summary>
    private string ReplaceLigatures(string phrase, string str)
    {
        if (str.Contains(PdfUtility.LigatureFf))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1580711517), PdfUtility.LigatureFf);
        }

        if (str.Contains(PdfUtility.LigatureUe))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1581131350), PdfUtility.LigatureUe);
        }

        if (str.Contains(PdfUtility.LigatureFi))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1580711544), PdfUtility.LigatureFi);
        }

        if (str.Contains(PdfUtility.LigatureFl))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1580711447), PdfUtility.LigatureFl);
        }

        if (str.Contains(PdfUtility.LigatureFfi))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1580568224), PdfUtility.LigatureFfi);
        }

        if (str.Contains(PdfUtility.LigatureFfl))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1580568250), PdfUtility.LigatureFfl);
        }

        if (str.Contains(PdfUtility.LigatureLongSt))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1581131369), PdfUtility.LigatureLongSt);
        }

        if (str.Contains(PdfUtility.LigatureSt))
        {
            phrase = phrase.Replace(StringDecoder2.GetString(1580630428), PdfUtility.LigatureSt);
        }

        return phrase;
    }
}

internal sealed class TextLayoutProvider
{   
    public ITextLayout CreateLayout(IFontHost font)
    {
        return null;
    }
}

internal sealed partial class BlockSource : SegmentOwner
{
    /// <summary>
    /// Passes this source's SourceTable with the given index range to ProfileBlock.Create.
    /// </summary>
    public ProfileBlock CreateFragment(int startIndex, int endIndex)
    {
        return ProfileBlock.Create(this, SourceTable, startIndex, endIndex);
    }
    
    internal sealed partial class LayoutContext : SegmentOwner.SegmentBase
    {
        /// <summary>
        /// Cached segment list; null means it must be rebuilt from offsets on next access.
        /// </summary>
        private List<ElementBase4> segments;
        /// <summary>
        /// Boundary positions used to cut the source table into segments; consecutive pairs give
        /// one segment.
        /// </summary>
        private List<int> offsets;

        public static LayoutContext Create(SortableKey parent, ByteStreamWriter2 location)
        {
            return new LayoutContext(parent, location);
        }
    
        /// <summary>
        /// Copies the list so later changes by the caller do not affect it, and drops the cache.
        /// </summary>
        public void SetOffsets(List<int> lines)
        {
            offsets = new List<int>(lines);
            SetValid(false);
            segments = null;
        }

        /// <summary>
        /// Returns 0 followed by running totals of segment lengths, so segment lengths 3 and 5 give
        /// 0, 3, 8. With no segments it returns 0, 0. Reading segments may trigger a rebuild.
        /// </summary>
        public List<int> ComputeOffsets()
        {
            List<int> result = new List<int>(EnsureSegments().Count);
            result.Add(0);

            if (EnsureSegments().Count == 0)
            {
                result.Add(0);
            }
            else
            {
                int currentOffset = 0;
                foreach (var para in EnsureSegments())
                {
                    int length = para.GetLength();
                    result.Add(currentOffset + length);
                    currentOffset += length;
                }
            }
            
            return result;
        }

        /// <summary>
        /// With offsets 0, 3, 8 it creates segments at 0 with length 3 and at 3 with length 5. A
        /// null container leaves an empty list.
        /// </summary>
        private void BuildSegments(BigEndianTable container, List<int> paraOffsets)
        {
            segments = new List<ElementBase4>();

            //! если нет текстовой составляющей в параграфе
            if (container != null)
            {
                int firstOffset = paraOffsets[0];

                for (var i = 1; i < paraOffsets.Count; i++)
                { 
                    int secondOffset = paraOffsets[i];
                    segments.Add(ElementBase4.Create(this, container, firstOffset, secondOffset - firstOffset));

                    firstOffset = secondOffset;
                }
            }
        }

        /// <summary>
        /// Rebuilds only when the cache is null. Having a source table but no offsets throws.
        /// Without a source table an empty list is built even if offsets are null.
        /// </summary>
        private List<ElementBase4> EnsureSegments()
        {
            if (segments == null)
            {
                if (GetSourceTable() != null && offsets == null)
                {
                    throw new InvalidOperationException(StringDecoder2.GetString(1580486434));
                }
                BuildSegments(GetSourceTable(), offsets);
                SetValid();
            }
            return segments;
        }

        public void Reset()
        {
            segments = null;
            SetValid(false);
        }

        public List<ElementBase4> SegmentList()
        {
            return EnsureSegments();
        }

        /// <summary>
        /// Replaces the cache and marks it valid without touching offsets, so a later Reset
        /// rebuilds from the old offsets.
        /// </summary>
        public void SetSegments(List<ElementBase4> paragraphs)
        {
            segments = paragraphs;
            SetValid();
        }

        public ElementBase4 GetSegment(BigEndianTable container)
        {
            return ElementBase4.Create(this, container);
        }

        /// <summary>
        /// Wraps the given container in a new BlockSource under this context's parent.
        /// </summary>
        protected override CachedValue CreateBlock(BigEndianTable container)
        {
            BlockSource segment = new BlockSource(GetParent(), container);
            return segment;
        }

        /// <summary>
        /// Drops the cache so the next access rebuilds it from offsets.
        /// </summary>
        protected override void OnInvalidated()
        {
            segments = null;
            SetValid(false);
        }

        /// <summary>
        /// Reads the cache without rebuilding it, so an unbuilt cache gives 0. Absolute lengths are
        /// summed, and the total is negated if any segment length is zero or below. For example, 4,
        /// 0 and 3 give -7.
        /// </summary>
        internal override int GetLength()
        {
            if (segments == null || segments.Count == 0)
            {
                return 0;
            }

            bool isNegative = false;
            int totalLength = 0;
            foreach (var para in segments)
            {
                int len = para.GetLength();
                totalLength += Math.Abs(len);
                isNegative |= len <= 0;
            }

            if (!isNegative)
            {
                return totalLength;
            }
            
            return -totalLength;
        }

        /// <summary>
        /// Reports only whether a cache exists, not whether it is current.
        /// </summary>
        internal override bool HasSegments()
        {
            return segments != null;
        }

        /// <summary>
        /// Reads segments directly without EnsureSegments, so it needs a built cache. Each segment
        /// is matched from the position skipped by the running total.
        /// </summary>
        internal override int MeasureFrom(ByteStreamWriter2 position)
        {
            int result = 0;
            foreach (var para in segments)
            {
                result += para.FindMatch(position.Skip(result));
            }

            return result;
        }
    }
}

/// <summary>
/// Converts AnnotationState values to names and back.
/// </summary>
internal sealed class AnnotationStateConverter
{
    /// <summary>
    /// Each listed state maps to one StringDecoder2 entry; any other value throws
    /// NotSupportedException.
    /// </summary>
    public static string ToName(AnnotationState state)
    {
        switch (state)
        {
            case AnnotationState.Undefined:
                return StringDecoder2.GetString(1580222071);
            case AnnotationState.Marked:
                return StringDecoder2.GetString(1581218088);
            case AnnotationState.Unmarked:
                return StringDecoder2.GetString(1581218111);
            case AnnotationState.Accepted:
                return StringDecoder2.GetString(1581218252);
            case AnnotationState.Rejected:
                return StringDecoder2.GetString(1581218269);
            case AnnotationState.Cancelled:
                return StringDecoder2.GetString(1581218258);
            case AnnotationState.Completed:
                return StringDecoder2.GetString(1581218274);
            case AnnotationState.None:
                return StringDecoder2.GetString(1580497591);
        }

        throw new NotSupportedException(StringDecoder2.GetString(1581219492));
    }

    /// <summary>
    /// Compares against the same StringDecoder2 entries that ToName returns. A switch on length,
    /// then on one character, picks which entry to compare. Null, a length or character outside
    /// these cases, or a failed comparison falls through to the exception.
    /// </summary>
    public static AnnotationState FromName(string state)
    {
        if (state != null)
        {
            switch (state.Length)
            {
                case 6:
                    if (state == StringDecoder2.GetString(1581218088))
                    {
                        return AnnotationState.Marked;
                    }
                    break;
                case 8:
                    switch (state[0])
                    {
                        case 'U':
                            if (state == StringDecoder2.GetString(1581218111))
                            {
                                return AnnotationState.Unmarked;
                            }
                            break;
                        case 'A':
                            if (state == StringDecoder2.GetString(1581218252))
                            {
                                return AnnotationState.Accepted;
                            }
                            break;
                        case 'R':
                            if (state == StringDecoder2.GetString(1581218269))
                            {
                                return AnnotationState.Rejected;
                            }
                            break;
                    }
                    break;
                case 9:
                    switch (state[1])
                    {
                        case 'n':
                            if (state == StringDecoder2.GetString(1580222071))
                            {
                                return AnnotationState.Undefined;
                            }
                            break;
                        case 'a':
                            if (state == StringDecoder2.GetString(1581218258))
                            {
                                return AnnotationState.Cancelled;
                            }
                            break;
                        case 'o':
                            if (state == StringDecoder2.GetString(1581218274))
                            {
                                return AnnotationState.Completed;
                            }
                            break;
                    }
                    break;
                case 4:
                    if (state == StringDecoder2.GetString(1580497591))
                    {
                        return AnnotationState.None;
                    }
                    break;
            }
        }

        throw new NotSupportedException(StringDecoder2.GetString(1581219492));
    }
}
