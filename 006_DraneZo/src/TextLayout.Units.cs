/*
 * Turns a list of text runs into one searchable string and maps string offsets back to runs.
 * GetContentString walks the runs in order, inserts a break string between runs on different lines
 * and a space across wide horizontal gaps, and can clip runs and characters to a rectangle. It
 * stores each run's starting offset in lineStarts. ReadItems searches that string by ordinal text
 * or regex from a caller-held offset and uses GetIndex to turn the match's first and last offsets
 * into run indexes. It returns those runs and skips matches whose bounds fall outside the eqkf()
 * rectangle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
 
internal sealed partial class TextLayout : LayoutBase
{
    public TextLayout(List<TextRun> units, DraneZo.Rectangle rectangle, bool checkFormatting)
        : base(units, rectangle)
    {
        // tolerance has to be set before GetContentString runs, since the clipping tests there
        // read it.
        tolerance = 0.1;
        textBuffer = new TextBuffer();
        string contentString = GetContentString(units, rectangle, checkFormatting);
        textBuffer.fypn(contentString);
    }
 
    private string GetContentString(List<TextRun> units, DraneZo.Rectangle rectangle, bool checkFormatting)
    {
        TextRun currentUnit;
        System.Collections.Generic.List<int> indexes = new System.Collections.Generic.List<int>();
        System.Text.StringBuilder contentStringBuilder = new StringBuilder();
        TextRun previousUnit = null;
        int contentIndex;
        System.Collections.Generic.List<FontInfo> listElementsWithChangedFormat = new System.Collections.Generic.List<FontInfo>();
 
        // double.MinValue marks that no earlier run has added text yet, so the first run never
        // gets a break or a space before it.
        double previousUnitBottomRightCorner = double.MinValue;
        double previousUnitBottomRightCornerY = double.MinValue;
        double previousUnitHeight = double.MinValue;
        previousUnit = null;
 
        foreach (var unit in units)
        {
            currentUnit = unit;
            contentIndex = contentStringBuilder.Length;
            var currentUnitX = currentUnit.fdhm(0);
            var currentUnitY = currentUnit.fdhn(0);
            var currentUnitHeight = currentUnit.fdhl();
 
            var rectangleThreshold = currentUnitHeight * 0.2;
 
            if (checkFormatting)
            {
                // A run that reaches outside the rectangle's vertical range, widened by tolerance,
                // is dropped. It still gets a lineStarts entry at the current length, so there is
                // one entry per run.
                if (!rectangle.IsEmpty && (currentUnitY < rectangle.LLY - tolerance || currentUnitY + currentUnitHeight > rectangle.URY + tolerance))
                {
                    indexes.Add(contentIndex);
                    continue;
                }
            }
            
            int startContentLength = contentStringBuilder.Length;
 
            // The horizontal gap allowance comes from fdjz of 150/1000 of eymm(); an eymm() of 12
            // passes 1.8.
            var unitHorizontalDeterminant = currentUnit.fdjz(150d * currentUnit.fdhj().eymm() / 1000);
            bool lineBreakAppended = false;
            if (previousUnitBottomRightCorner != double.MinValue)
            {
                // Take both heights as 10, which makes the margin 2, and the previous y as 100. A
                // current y of 91 gives 91 + 8 < 100, so a break is added. A current y of 93 makes
                // neither test true, so the runs stay on one line.
                if (currentUnit.fdhn(0) + (currentUnitHeight - rectangleThreshold) < previousUnitBottomRightCornerY || previousUnitBottomRightCornerY + (previousUnitHeight - rectangleThreshold) < currentUnit.fdhn(0))
                {
                    // contentIndex moves 2 past the break so that the run's entry points at its
                    // own text. This holds only while the appended break string is two characters
                    // long.
                    contentIndex += 2;
                    contentStringBuilder.Append(ResourceStrings.zpf(1901689641));
                    lineBreakAppended = true;
                }
            }
 
            // A space is considered only when no break was added and neither side of the join
            // already has one, checking the previous run's last character and the current run's
            // first.
            if (!lineBreakAppended
                && previousUnit != null
                && previousUnit.fdhg().fypk().Length > 0 && previousUnit.fdhg().fypk()[previousUnit.fdhg().fypk().Length - 1] != ' '
                && currentUnit.fdhg().fypk().Length > 0 && currentUnit.fdhg().fypk()[0] != ' ')
            {
                // The smaller absolute allowance of the two runs is used, so the tighter run
                // decides.
                var threshold = System.Math.Min(System.Math.Abs(previousUnit.fdjz(150d * previousUnit.fdhj().eymm() / 1000)), System.Math.Abs(unitHorizontalDeterminant));
                if (System.Math.Abs(currentUnitX - previousUnitBottomRightCorner) > threshold
                    && !ContainsDashOrPunctuation(previousUnit, currentUnit))
                {
                    // Some third run may end within threshold of where the current run starts, or
                    // start within threshold of where the previous one ended. If vwc.fndd also
                    // accepts its y against the current run's with half the current height, the
                    // gap counts as filled by that run and no space is added.
                    bool itemContainingLine = false;
                    foreach (var item in units)
                    {
                        // The current and previous runs themselves are not considered.
                        if (item != currentUnit && item != previousUnit)
                        {
                            double newX = item.fdhm(0);
                            var itemSum = newX + item.fdju(true);
 
                            if (System.Math.Abs(currentUnitX - itemSum) < threshold || System.Math.Abs(newX - previousUnitBottomRightCorner) < threshold)
                            {
                                if (vwc.fndd(currentUnit.fdhn(0, 0), item.fdhn(0, 0), currentUnit.fdhl() / 2))
                                {
                                    itemContainingLine = true;
                                    break;
                                }
                            }
                        }
                    }
 
                    if (!itemContainingLine)
                    {
                        // As with the +2 above, the entry must skip the inserted space.
                        contentIndex++;
                        contentStringBuilder.Append(' ');
                    }
                }
            }
 
            bool currentUnitChanged = false;
 
            // currentUnitChanged is set when the run's eymk() is a ContentWrapper whose resource
            // fails the "Standard" check here. The element is recorded further down only if the
            // same check passes once the run's text has been taken and it is not in the list yet.
            var wordTextState = currentUnit.fdhj().eymk() as ContentWrapper;
            if (wordTextState != null)
            {
                if (!((wordTextState.frie() as ResourceObject).bbdi().__n74afcca3cb4a78e42b2377a8("Standard")))
                {
                    currentUnitChanged = true;
                }
            }
 
            // Every run records a line start, on both paths, so lineStarts stays aligned with the
            // runs.
            if (!checkFormatting || rectangle.IsEmpty)
            {
                indexes.Add(contentIndex);
                contentStringBuilder.Append(currentUnit.fdhg().fypk());
            }
            else
            {
                indexes.Add(contentIndex);
                // Character i is kept only if its x is at least LLX - tolerance and its x plus
                // width is at most URX + tolerance. With LLX 50, a character at 49.95 is kept and
                // one at 49.8 is not.
                for (int i = 0; i < currentUnit.fdhg().fypk().Length; i++)
                {
                    if (currentUnit.fdhm(i) >= rectangle.LLX - tolerance && currentUnit.fdhm(i) + currentUnit.fdju(i, i, false) <= rectangle.URX + tolerance)
                    {
                        contentStringBuilder.Append(currentUnit.fdhg().fypk()[i]);
                    }
                }
            }
 
            // Only a run that added characters becomes the previous run, so a run clipped to
            // nothing leaves spacing decided against the last visible run.
            if (startContentLength != contentStringBuilder.Length)
            {
                previousUnit = currentUnit;
                previousUnitBottomRightCorner = currentUnitX + currentUnit.fdju(true);
                previousUnitBottomRightCornerY = currentUnitY;
                previousUnitHeight = currentUnitHeight;
 
                if (currentUnitChanged 
                    && ((ResourceObject)((ContentWrapper)currentUnit.fdhj().eymk()).frie()).bbdi().__n74afcca3cb4a78e42b2377a8("Standard")
                    && (!listElementsWithChangedFormat.Contains(currentUnit.fdhj().eymk())))
                {
                    listElementsWithChangedFormat.Add(currentUnit.fdhj().eymk());
                }
            }
        }
 
        // SetBaseFormatting runs once, after all runs, and only when some element was recorded.
        if (listElementsWithChangedFormat.Count > 0)
        {
            SetBaseFormatting(units, listElementsWithChangedFormat);
        }
        // lineStarts holds one non-decreasing offset per run, and the first is 0 when there are
        // runs. A run that added nothing shares its offset with the next run.
        lineStarts = indexes.ToArray();
 
        return contentStringBuilder.ToString();
    }
 
    [System.Runtime.CompilerServices.SpecialName]
    public override string PlainText()
    {
        return textBuffer.fypj();
    }
 
    internal double Tolerance()
    {
        return tolerance;
    }
 
    internal void SetTolerance(double threshold)
    {
        tolerance = threshold;
    }
 
    public override TextRun[] ReadItems(ref int startIndex, string text, bool regularExpression, out TextBuffer outputString, out int subCount)
    {
        return ReadItems(ref startIndex, text, regularExpression, null, out outputString, out subCount);
    }
 
    internal TextRun[] ReadItems(ref int startIndex, string text, bool regularExpression, Regex htmlRegex, out TextBuffer outputString, out int subCount)
    {
        if (text != null && text != string.Empty)
        {
            int index = -1;
            
            double[] values;
 
            // Each pass searches from startIndex. A match whose runs fall outside the rectangle is
            // passed over by moving startIndex past it and searching again, until no match
            // remains.
            do
            {
                TextRun[] matchedUnits;
                bool matchedUnitVisible;
                TextBuffer builder = new TextBuffer();
                builder.fypm(text);
                int valueIndex, valueEnd;
                string valueString;
                if (!regularExpression)
                {
                    GetValueIndex(builder.fypk(), startIndex, out valueIndex, out valueEnd, out valueString);
                }
                else
                {
                    GetValueIndexRegex(builder.fypk(), startIndex, htmlRegex, out valueIndex, out valueEnd, out valueString);
                }
                outputString = new TextBuffer();
                outputString.fypn(valueString);
                // With lineStarts 0, 5, 12, a match at 7 gives index 1 and subCount 2, the offset
                // inside that run.
                GetIndex(valueIndex, out index, out subCount);
                if (index != -1)
                {
                    // startIndex is passed by ref and now sits just after the match, so the
                    // caller's next call continues from there.
                    startIndex = valueIndex + valueEnd;
                    int valueEndIndex, valueEndSubCount;
                    // startIndex - 1 is the match's last character, which locates the run where
                    // the match ends.
                    GetIndex(startIndex - 1, out valueEndIndex, out valueEndSubCount);
                    if (valueEndIndex != -1)
                    {
                        // GetUnits takes the end index first, and the runs it returns span from
                        // the start run to the end run inclusive.
                        matchedUnits = GetUnits(valueEndIndex, index);
                        matchedUnitVisible = true;
                        
                        if (eqkf() != DraneZo.Rectangle.Empty)
                        {
                            // values are compared as left, bottom, right and top, and each must
                            // lie strictly inside the rectangle widened by tolerance.
                            values = TextRun.fdid(matchedUnits, subCount, valueEndSubCount, false);
                            matchedUnitVisible = values[0] > eqkf().LLX - tolerance
                                                 && values[1] > eqkf().LLY - tolerance
                                                 && values[2] < eqkf().URX + tolerance
                                                 && values[3] < eqkf().URY + tolerance;
                        }
                        if (matchedUnitVisible)
                        {
                            return matchedUnits;
                        }
                    }
                }
 
            } while (index != -1);
        }
        else
        {
            // With null or empty text no search happens. All runs, or with a rectangle only those
            // GetCharacterUnits keeps, are returned once with the whole plain text. startIndex
            // jumps to the run count, so the next call returns an empty array.
            if (startIndex < eqkd().Count)
            {
                if (eqkf() == DraneZo.Rectangle.Empty)
                {
                    startIndex = eqkd().Count;
                    outputString = new TextBuffer();
                    outputString.fypm(PlainText());
                    subCount = 0;
                    return eqkd().ToArray();
                }
                var unitList = GetCharacterUnits();
 
                startIndex = eqkd().Count;
 
                outputString = new TextBuffer();
                outputString.fypm(PlainText());
                subCount = 0;
                return unitList.ToArray();
            }
        }
 
        outputString = new TextBuffer();
        outputString.fypm(string.Empty);
        subCount = 0;
        return new TextRun[0];
    }
 
    private List<TextRun> GetCharacterUnits()
    {
        List<TextRun> pagePartial = new List<TextRun>();
 
        foreach (var element in eqkd())
        {
            var trimmedJ = element.fdhg().fypk().TrimEnd();
            // The bounds span from the first character to the last one before trailing whitespace,
            // and an all-space run uses character 0.
            var coordinates = element.fdic(0, trimmedJ.Length > 0 ? trimmedJ.Length - 1 : 0, false);
            var bboxHeight = coordinates[3] - coordinates[1];
            // Without eymk(), the bottom is raised by 30 percent of the box height. With height 10
            // and tolerance 0.1, the bottom rises by 3 and the test box is 7.2 high. The run is
            // kept when its overlap with the rectangle is at least 3.6 high.
            var heightDifference = System.Math.Abs(element.fdhj().eymk()?.__n3dd31da943ab41a559942188(bboxHeight) ?? bboxHeight*0.3);
            var textHeight = new DraneZo.Rectangle(coordinates[0] - tolerance, coordinates[1] - tolerance + heightDifference,
                coordinates[2] + tolerance, coordinates[3] + tolerance);
 
            var intersection = eqkf().Intersect(textHeight);
            if (intersection != null && intersection.Height >= textHeight.Height / 2)
            {
                pagePartial.Add(element);   
            }
        }
 
        return pagePartial;
    }
 
    private TextRun[] GetUnits(int endIndex, int startIndex)
    {
        // Both ends are inclusive, so startIndex 1 and endIndex 3 give three runs.
        TextRun[] tiles = new TextRun[endIndex-startIndex+1];
        for (int i = startIndex; i <= endIndex; i++)
        {
            tiles[i - startIndex] = eqkd()[i];
        }
        return tiles;
    }
 
    private void GetValueIndex(string text, int startIndex, out int valueIndex, out int valueEnd, out string valueString)
    {
        // Plain search is ordinal string IndexOf from startIndex. A miss gives -1, which
        // GetIndex turns into index -1.
        valueIndex = textBuffer.fypk().IndexOf(text, startIndex, StringComparison.Ordinal);
        // valueEnd is a length here, not an end offset; ReadItems adds it to valueIndex.
        valueEnd = text.Length;
        valueString = text;
    }
    
    private void GetValueIndexRegex(string text, int startIndex, Regex htmlRegex, out int valueIndex, out int valueEnd, out string valueString)
    {
        // A supplied htmlRegex is used as is and text is not used as a pattern. Otherwise text is
        // compiled with Multiline on each call.
        Regex regex = htmlRegex ?? new Regex(text, RegexOptions.Multiline);
        Match match = regex.Match(textBuffer.fypk(), startIndex);
        // A zero-length match is reported as a miss, so ReadItems stops there.
        if (match.Success && match.Length > 0)
        {
            valueIndex = match.Index;
            valueEnd = match.Length;
            valueString = match.Value;
 
        }
        else
        {
            valueIndex = -1;
            valueEnd = 0;
            valueString = string.Empty;
        }
    }
 
    private void GetIndex(int contentIndex, out int index, out int subCount)
    {
        // Scans in order for the run whose range holds contentIndex. Where entries are equal the
        // later run wins, since the earlier one's upper bound is not above contentIndex. An offset
        // below the first entry, or an empty lineStarts, gives -1 for both outputs.
        for (int i = 0; i < lineStarts.Length; i++)
        {
            if (contentIndex >= lineStarts[i])
            {
                if (i == lineStarts.Length - 1 || contentIndex < lineStarts[i + 1])
                {
                    index = i;
                    subCount = contentIndex - lineStarts[i];
                    return;
                }
            }
        }
        subCount = -1;
        index = -1;
    }
 
    private void SetBaseFormatting(List<TextRun> units, List<FontInfo> changedElements)
    {
        foreach (var unit in units)
        {
            // Every run is given the full list of recorded elements, and afterwards fzsz is called
            // on the first run's fdfo only.
            unit.__na19f552dd371eaf4aded5dbe(changedElements);
        }
 
        if (units.Count > 0)
        {
            units[0].fdfo.fzsz();
        }
    }
 
    private bool ContainsDashOrPunctuation(TextRun previousUnit, TextRun currentUnit)
    {
        // Returns true only when the previous run passes the __naf3d2cd2fb1f393fca877d09 check and
        // the current run passes it too, is empty, or starts with punctuation. A current run
        // starting with ',' or '-' counts, as both are Unicode punctuation.
        if (!previousUnit.__naf3d2cd2fb1f393fca877d09(previousUnit.fdhg().fypk()))
        {
            return false;
        }
 
        var currentUnitContent = currentUnit.fdhg().fypk();
 
        if (currentUnit.__naf3d2cd2fb1f393fca877d09(currentUnitContent))
        {
            return true;
        }
 
        if (String.IsNullOrEmpty(currentUnitContent))
        {
            return true;
        }
 
        if (char.IsPunctuation(currentUnitContent[0]))
        {
            return true;
        }
 
        return false;
    }
}
