using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DraneZo.Text
{
    /// <summary>
    /// Represents a part of document.
    /// Instances of this class are created automatically in ParagraphAbsorber.
    /// </summary>
    public sealed class MarkupSection
    {
        /// <summary>
        /// Rectangle that represents dimentions of Markup Section.
        /// </summary>
        private DraneZo.Rectangle sectionRectangle;

        /// <summary>
        /// Stores information with list of TextFragments instances, sorted using coordinates.
        /// </summary>
        private List<System.Collections.Generic.List<TextFragment>> lines;

        /// <summary>
        /// Stores matrix of text orientation and direction on page.
        /// </summary>
        private Matrix orientation;

        /// <summary>
        /// Text replace options for this MarkupSection
        /// </summary>
        private TextReplaceOptions replaceOptions;

        /// <summary>
        /// List of TextFragments that lies within Markup Section dimentions.
        /// </summary>
        private readonly List<TextFragment> sectionFragments = new List<TextFragment>();

        /// <summary>
        /// List of paragraphs that lies within Markup Section dimentions.
        /// </summary>
        private readonly List<MarkupParagraph> sectionParagraphs = new List<MarkupParagraph>();

        /// <summary>
        /// Stores index element of parent TextFragmentCollection.
        /// </summary>
        private int index = 1;

        /// <summary>
        /// Stores initial parent TextFragmentCollection transformation matrix.
        /// </summary>
        private Matrix initialMatrix = new Matrix();

        /// <summary>
        /// MarkupSection class constructor.
        /// </summary>
        /// <param name="rectangle">Rectangle that represents dimentions of Markup Section.</param>
        /// <param name="transformMatrix">Initial TextFragmentCollection matrix.</param>
        /// <param name="textReplaceOptions">Text replace options.</param>
        internal MarkupSection(DraneZo.Rectangle rectangle, Matrix transformMatrix, TextReplaceOptions textReplaceOptions)
        {
            sectionRectangle = rectangle;
            initialMatrix = transformMatrix;
            orientation = new Matrix();
            lines = new List<System.Collections.Generic.List<TextFragment>>();
            replaceOptions = textReplaceOptions;
        }

        /// <summary>
        /// MarkupSection class constructor.
        /// </summary>
        /// <param name="rectangle">Rectangle that represents dimentions of Markup Section.</param>
        /// <param name="transformMatrix">Initial TextFragmentCollection matrix.</param>
        /// <param name="textReplaceOptions">Text replace options.</param>
        /// <param name="index">Element of parent TextFragmentCollection.</param>
        internal MarkupSection(DraneZo.Rectangle rectangle, Matrix transformMatrix, TextReplaceOptions textReplaceOptions, int index) : this(rectangle, transformMatrix, textReplaceOptions)
        {
            this.index = index;
        }

        /// <summary>
        /// Rectangle that deetmines dimentions of current Markup Section.
        /// </summary>
        public DraneZo.Rectangle Rectangle { get { return sectionRectangle; } }

        /// <summary>
        /// Represents list of TextFragments that lies within Rectangle's frames.
        /// </summary>
        public List<TextFragment> Fragments { get { return sectionFragments; } }

        /// <summary>
        /// Represents list of MarkupParagraph instances in current Markup Section.
        /// </summary>
        public List<MarkupParagraph> Paragraphs { get { return sectionParagraphs; } }

        /// <summary>
        /// Represents 2-dimentional list of TextFragments.
        /// </summary>
        /// <returns></returns>
        internal List<System.Collections.Generic.List<TextFragment>> GetColumns() { return lines; }

        /// <summary>
        /// Gets index element.
        /// </summary>
        /// <returns></returns>
        internal int GetIndex() { return index; }

        /// <summary>
        /// Gets initial transformation matrix.
        /// </summary>
        /// <returns></returns>
        internal Matrix GetTransform() { return initialMatrix; }

        /// <summary>
        /// Filteres TextFragments that lies in current Markup Section's rectangle.
        /// </summary>
        /// <param name="fragments">List of TextFragment instances from TextFragmentCollection.</param>
        /// <returns>List of TextFragments that not lies inside Markup Section</returns>
        internal System.Collections.Generic.List<TextFragment> SplitFragments(List<TextFragment> fragments)
        {
            TextFragment fragment;
            System.Collections.Generic.List<TextFragment> outsiders = new System.Collections.Generic.List<TextFragment>();

            foreach (TextFragment temp in fragments)
            {
                fragment = temp;
                // The fragment rectangle is mapped through the collection's initial matrix before
                // the test, so both rectangles are compared in the same space.
                if (sectionRectangle.IsIntersect(initialMatrix.Transform(fragment.Rectangle)))
                {
                    // Matches are appended, so calling this again on the same section adds to the
                    // fragments already kept.
                    sectionFragments.Add(fragment);
                }
                else
                {
                    // Non-intersecting fragments are returned in their input order so the caller
                    // can offer them to another section.
                    outsiders.Add(fragment);
                }
            }

            return outsiders;
        }

        /// <summary>
        /// Performes text anlysys and recognizes paragraphs.
        /// </summary>
        internal void Layout()
        {
            // Orientation must be known first because line sorting maps every rectangle through
            // it, and the alignment checks need the finished lines.
            orientation = GetOrientationMatrix(sectionFragments);
            lines = SortTextFragmentsIntoLines(orientation);

            // Left alignment is tested before right, so a section passing both is treated as left
            // aligned.
            if (IsLeftAligned())
            {
                BuildParagraphs();
                return;
            }

            if (IsRightAligned())
            {
                BuildRightAlignedParagraphs();
                return;
            }
            // When neither alignment is detected, the left-aligned rules are still used.
            BuildParagraphs();
        }

        /// <summary>
        /// Returns is current Markup Section is left aligned.
        /// </summary>
        /// <returns>true if section is left aligned, false if initial analyze is not enought to define it.</returns>
        internal bool IsLeftAligned()
        {
            // Two lines or fewer are never judged aligned.
            if (lines.Count <= 2) return false;

            // A strict majority is needed: with 5 lines, required is 3 and sum must reach 4.
            int required = lines.Count / 2 + 1;
            // The first fragment must start inside the left tenth; for LLX 50 and width 500 the
            // limit is 100.
            double left = sectionRectangle.LLX + sectionRectangle.Width / 10;

            int sum = 0;
            foreach (System.Collections.Generic.List<TextFragment> fragments in lines)
            {
                if (fragments[0].Rectangle.LLX < left) sum++;
            }

            if (sum > required) return true;

            return false;
        }

        /// <summary>
        /// Returns is current Markup Section is right aligned.
        /// </summary>
        /// <returns>true if section is right aligned, false if initial analyze is not enought to define it.</returns>
        internal bool IsRightAligned()
        {
            if (lines.Count <= 2) return false;

            int required = lines.Count / 2 + 1;
            // The last fragment must end inside the right tenth; for URX 550 and width 500 the
            // limit is 500.
            double right = sectionRectangle.URX - sectionRectangle.Width / 10;

            int sum = 0;
            foreach (System.Collections.Generic.List<TextFragment> fragments in lines)
            {
                if (fragments[fragments.Count - 1].Rectangle.URX > right) sum++;
            }

            if (sum > required) return true;

            return false;
        }

        /// <summary>
        /// Performes analysis of text and recognizes paragraphs.
        /// </summary>
        internal void BuildParagraphs()
        {
            System.Collections.Generic.List<TextFragment> line0;
            MarkupParagraph par = new MarkupParagraph(orientation, replaceOptions);
            // At least one line is required, because lines[0] is read without a check.
            line0 = lines[0];

            // Width of the first line in orientation space, from the left edge of its first
            // fragment to the right edge of its last.
            double maxLineLength = orientation.Transform(line0[line0.Count - 1].Rectangle).URX - orientation.Transform(line0[0].Rectangle).LLX;

            //Fisrt line in paragraph
            AddToParagraph(line0, ref par);

            System.Collections.Generic.List<TextFragment> line1;
            for (int idx = 1; idx < lines.Count; idx++)
            {
                line1 = lines[idx];
                double line1Length = orientation.Transform(line1[line1.Count - 1].Rectangle).URX - orientation.Transform(line1[0].Rectangle).LLX;

                // Order matters: the first rule that returns true has already placed the line, so
                // later rules are skipped.
                if (AppendContinuation(line1, line0, ref par)
                    || StartParagraphAfterShortLine(line1, line0, ref par, maxLineLength)
                    || StartParagraphOnFontChange(line1, line0, ref par))
                {
                    maxLineLength = Math.Max(maxLineLength, line1Length);
                }
                else if (StartParagraphOnIndentation(line1, line0, ref par))
                {
                    // An indented first line resets the reference width to that line's own length.
                    maxLineLength = line1Length;
                }
                else
                {
                    // No rule matched, so the line stays in the current paragraph.
                    AddToParagraph(line1, ref par);
                    maxLineLength = Math.Max(maxLineLength, line1Length);
                }
                line0 = line1;
            }

            // The last open paragraph is only stored here, after all lines are placed.
            sectionParagraphs.Add(par);
        }

        /// <summary>
        /// Performes analysis of right-algined text and recognizes paragraphs.
        /// </summary>
        internal void BuildRightAlignedParagraphs()
        {
            System.Collections.Generic.List<TextFragment> line0, line1;
            MarkupParagraph par = new MarkupParagraph(orientation, replaceOptions);
            line0 = lines[0];

            //Fisrt line in paragraph
            AddToParagraph(line0, ref par);
            for (int idx = 1; idx < lines.Count; idx++)
            {
                line1 = lines[idx];

                // Right-aligned text ignores indentation and line wrapping, because its left edge
                // is ragged.
                if (!AppendContinuation(line1, line0, ref par) && !StartParagraphOnFontChange(line1, line0, ref par))
                {
                    AddToParagraph(line1, ref par);
                }

                line0 = line1;
            }
            sectionParagraphs.Add(par);
        }

        /// <summary>
        /// Changes current Markup section dimentions according to recognized orientation.
        /// </summary>
        /// <param name="tfcInvert">Inverted TextFragmentCollection matrix.</param>
        internal void ApplyTransform(Matrix tfcInvert)
        {
            sectionRectangle = tfcInvert.Transform(sectionRectangle);
        }

        /// <summary>
        /// Adds a line or several lines to paragraph.
        /// </summary>
        /// <param name="line">List appended to paragraph.</param>
        /// <param name="par">Paragraph for appending.</param>
        /// <returns>true.</returns>
        bool AddToParagraph(System.Collections.Generic.List<TextFragment> line, ref MarkupParagraph par)
        {
            par.Lines.Add(line);
            return true;
        }

        /// <summary>
        /// Appends line to paragraph when it does not start with an initial letter or previous line ends with a border symbol.
        /// </summary>
        /// <param name="line">Current line.</param>
        /// <param name="prevLine">Previous line.</param>
        /// <param name="par">Current paragraph.</param>
        /// <returns>True if line was appended.</returns>
        private bool AppendContinuation(System.Collections.Generic.List<TextFragment> line, System.Collections.Generic.List<TextFragment> prevLine, ref MarkupParagraph par)
        {
            // A line whose first letter is not a capital, or that has no letters, is taken as a
            // continuation. So is any line after one ending in '&', ',', '-' or '/'.
            if (!IsInitial(line) || IsBorderLine(prevLine))
            {
                par.Lines.Add(line);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts new paragraph when previous line was not wrapped and indentation of lines differs.
        /// </summary>
        /// <param name="line">Current line.</param>
        /// <param name="prevLine">Previous line.</param>
        /// <param name="par">Current paragraph.</param>
        /// <param name="maxLineLength">Maximal possible line length.</param>
        /// <returns>True if new paragraph was started.</returns>
        private bool StartParagraphAfterShortLine(System.Collections.Generic.List<TextFragment> line, System.Collections.Generic.List<TextFragment> prevLine, ref MarkupParagraph par, double maxLineLength)
        {
            // A break happens only if the previous line is not full and the next word would have
            // fit on it, and the left edge or first-character kind also differs.
            if (IsWrappedLine(line, prevLine, maxLineLength) || IsIndentationSimilar(line[0], prevLine[0]))
            {
                return false;
            }

            sectionParagraphs.Add(par);
            par = new MarkupParagraph(orientation, replaceOptions);
            par.Lines.Add(line);
            return true;
        }

        /// <summary>
        /// Starts new paragraph when font size changes between lines.
        /// </summary>
        /// <param name="line">Current line.</param>
        /// <param name="prevLine">Previous line.</param>
        /// <param name="par">Current paragraph.</param>
        /// <returns>True if new paragraph was started.</returns>
        private bool StartParagraphOnFontChange(System.Collections.Generic.List<TextFragment> line, System.Collections.Generic.List<TextFragment> prevLine, ref MarkupParagraph par)
        {
            // Compares the first fragment of this line with the last fragment of the previous one.
            float ratio = line[0].TextState.FontSize / prevLine[prevLine.Count - 1].TextState.FontSize;
            // Within 5% counts as the same size: 12 against 11.5 gives about 1.043 and stays in
            // the paragraph, while 12 against 10 gives 1.2 and breaks. A zero previous size gives
            // an infinite or NaN ratio, which breaks.
            if (Math.Abs(1f - ratio) <= 0.05)
            {
                return false;
            }

            sectionParagraphs.Add(par);
            par = new MarkupParagraph(orientation, replaceOptions);
            par.Lines.Add(line);
            return true;
        }

        /// <summary>
        /// Starts new paragraph when current line is indented and does not continue previous line.
        /// </summary>
        /// <param name="line">Current line.</param>
        /// <param name="prevLine">Previous line.</param>
        /// <param name="par">Current paragraph.</param>
        /// <returns>True if new paragraph was started.</returns>
        private bool StartParagraphOnIndentation(System.Collections.Generic.List<TextFragment> line, System.Collections.Generic.List<TextFragment> prevLine, ref MarkupParagraph par)
        {
            bool singleLine = par.Lines.Count == 1;
            // An indented line still stays in the paragraph when the previous line lacks '.', '!'
            // or '?' at its end and this line starts with a digit or quote.
            if (!IsYSeparated(line, prevLine, singleLine) || IsNewLineInDocument(line, prevLine))
            {
                return false;
            }

            sectionParagraphs.Add(par);
            par = new MarkupParagraph(orientation, replaceOptions);
            par.Lines.Add(line);
            return true;
        }

        /// <summary>
        /// Gets orientation matrix of current markup section.
        /// </summary>
        /// <param name="fragments">List of TextFragments from TextFragmentCollection.</param>
        /// <returns>Matrix of text diretcion and orientation.</returns>
        private static Matrix GetOrientationMatrix(System.Collections.Generic.List<TextFragment> fragments)
        {
            // An empty section keeps the identity orientation.
            if (fragments.Count == 0)
            {
                return new Matrix();
            }

            double widths = 0;
            double heights = 0;

            foreach (TextFragment temp in fragments)
            {
                // Only fragments with at least 3 characters are counted, so short pieces do not
                // skew the width/height comparison.
                if (temp.Text.Length >= 3)
                {
                    widths += temp.Rectangle.Width;
                    heights += temp.Rectangle.Height;
                }
            }

            // If no fragment qualified, or total widths and heights differ by less than the total
            // width divided by all fragments, the shape is ambiguous and the first fragment's text
            // matrix decides.
            if ((widths == 0 && heights == 0) || Math.Abs(widths - heights) < widths / fragments.Count)
            {
                Matrix tm = fragments[0]
                    .TextState
                    .GetTextMatrixValue()
                    .Multiply(Matrix.FromValues(fragments[0].Segments[1].GetOperators().GetPositioningOperator().GetValues()))
                    .Reverse();
                tm = Matrix.Normalize(tm);
                // Only the rotation part of the normalized matrix is kept; translation is set to
                // the crop box's right edge, as in the vertical case.
                return new Matrix(tm.A, tm.B, tm.C, tm.D, 0, fragments[0].Page.CropBox.URX);
            }

            // Taller-than-wide text is taken as vertical and turned a quarter turn so its columns
            // sort as lines.
            if (Math.Abs(widths) < Math.Abs(heights))
            {
                return new Matrix(0, -1, 1, 0, 0, fragments[0].Page.CropBox.URX);
            }

            return new Matrix();
        }

        /// <summary>
        /// Splits list of TextFragments to lines depending on it's position and order.
        /// </summary>
        /// <param name="transformMatrix">Matix of orientatiation.</param>
        /// <returns>List of list (of TextFragments).</returns>
        private List<System.Collections.Generic.List<TextFragment>> SortTextFragmentsIntoLines(Matrix transformMatrix)
        {
            TextFragment current;
            SortedDictionary<double, SortedDictionary<double, TextFragment>> linesAndFrags = new SortedDictionary<double, SortedDictionary<double, TextFragment>>();
            SortedDictionary<double, TextFragment> ms;
            Dictionary<TextFragment, double> indexer = new Dictionary<TextFragment, double>();

            double key;

            List<System.Collections.Generic.List<TextFragment>> output = new List<System.Collections.Generic.List<TextFragment>>();
            SortedDictionary<double, double> spread = new SortedDictionary<double, double>();
            Rectangle fragmentRectangle;


            foreach (TextFragment fragment in sectionFragments)
            {
                current = fragment;

                fragmentRectangle = transformMatrix.Transform(current.Rectangle);
                // Fragments are banded by the vertical midpoint of their oriented rectangle; the
                // second value is half the height.
                double middleLLY = (fragmentRectangle.LLY + fragmentRectangle.URY) / 2.0;
                double middleURYsimilarity = middleLLY - fragmentRectangle.LLY;

                bool found = false;
                double s;
                // Bands are visited in ascending key order, so a fragment inside several bands
                // joins the lowest one.
                foreach (var line in spread)
                {
                    s = line.Key;
                    // A fragment belongs to a band when its midpoint lies within key ± tolerance.
                    // A fragment listed twice falls in the same band again and is kept once.
                    if (middleLLY < (s - line.Value) || middleLLY > (s + line.Value)) continue; found = true;
                    if (!indexer.ContainsKey(current))
                        indexer.Add(current, s);
                }

                if (!found)
                {
                    // A new band is keyed by the midpoint rounded to 0.1, with half the height
                    // plus 0.05 as tolerance. LLY 100 and URY 112 give key 106.0 and tolerance
                    // 6.05, so a later midpoint of 103 joins it.
                    s = Math.Round(middleLLY, 1);
                    spread.Add(s, Math.Round(middleURYsimilarity + 0.05, 2));
                    indexer.Add(current, s);
                }
            }

            // Within a line, fragments are ordered by oriented left edge. The dictionary's own
            // order does not matter.
            foreach (KeyValuePair<TextFragment, double> cell in indexer)
            {
                if (!linesAndFrags.ContainsKey(cell.Value))
                {
                    ms = new SortedDictionary<double, TextFragment>();
                    linesAndFrags.Add(cell.Value, ms);
                }
                ms = linesAndFrags[cell.Value];

                // Equal left edges are nudged by 0.0001 so neither fragment is lost.
                double x = transformMatrix.Transform(cell.Key.Rectangle).LLX;
                while (ms.ContainsKey(x)) x += 0.0001;
                ms.Add(x, cell.Key);
            }

            // invert order of lines
            int count = linesAndFrags.Keys.Count;
            // Bands are sorted by ascending Y. Reading them backwards yields lines from the top of
            // the page down. Every line holds at least one fragment.
            double[] arreyLLY = new double[count];
            linesAndFrags.Keys.CopyTo(arreyLLY, 0);

            List<TextFragment> row;
            for (int i = count - 1; i >= 0; i--)
            {
                key = arreyLLY[i];
                ms = linesAndFrags[key];
                row = new List<TextFragment>();
                foreach (KeyValuePair<double, TextFragment> cell in ms)
                {
                    row.Add(cell.Value);
                }
                output.Add(row);
            }
            return output;
        }

        /// <summary>
        /// Detects whether the first letter of line is an initial letter.
        /// </summary>
        /// <param name="line">List od TextFragments.</param>
        /// <returns>True if first letter of line is initial, false otherwise or if line has no letters.</returns>
        private bool IsInitial(System.Collections.Generic.List<TextFragment> line)
        {
            // Only the first letter across the whole line decides; leading digits and punctuation
            // are skipped.
            foreach (TextFragment frag in line)
            {
                String str = frag.Text;
                int strIdx = 0;
                while (strIdx < str.Length)
                {
                    char ch = str[strIdx];
                    if (Char.IsLetter(ch))
                    {
                        return ParagraphAbsorber.IsCapital(ch);
                    }
                    strIdx += 1;
                }

            }
            // A line with no letters is not initial, which makes it a continuation.
            return false;
        }

        /// <summary>
        /// Difines if line sintactically continues previous line.
        /// </summary>
        /// <param name="line">Current list of TextFragments.</param>
        /// <param name="prevLine">Previous list of TextFragments.</param>
        /// <param name="maxLineLength">Maximal possible line length.</param>
        /// <returns>True if previous line is full or first word of current line did not fit on it.</returns>
        private bool IsWrappedLine(System.Collections.Generic.List<TextFragment> line, System.Collections.Generic.List<TextFragment> prevLine, double maxLineLength)
        {
            // Length of the previous line, from its first fragment's left edge to the rightmost
            // right edge.
            double lineStart = orientation.Transform(prevLine[0].Rectangle).LLX;
            double maxLineEnd = orientation.Transform(prevLine[0].Rectangle).URX;
            for (int fragIdx = 1; fragIdx < prevLine.Count; fragIdx++)
            {
                maxLineEnd = Math.Max(maxLineEnd, orientation.Transform(prevLine[fragIdx].Rectangle).URX);
            }

            double rLineLength = maxLineEnd - lineStart;
            // A line within 5% of the widest length counts as full. With a maximum of 500, a
            // length of 480 gives 0.04 and counts.
            if (Math.Abs(1.0 - rLineLength / maxLineLength) < 0.05)
            {
                return true;
            }

            // Otherwise the first word of this line is measured, to see whether it could have fit
            // at the end of the previous line.
            int wordStart = 0;
            int wordEnd = 0;
            double wordLength = 0;
            bool wordFinished = false;
            for (int fragIdx = 0; fragIdx < line.Count; fragIdx++)
            {
                TextFragment lineFrag = line[fragIdx];
                String frgText = lineFrag.Text;
                for (int charIdx = 0; charIdx < frgText.Length; charIdx++)
                {
                    if (Char.IsLetter(frgText[charIdx]))
                    {
                        wordEnd += 1;
                        continue;
                    }

                    // Non-letters before the word in the first fragment are skipped.
                    if (fragIdx == 0 && wordEnd == wordStart)
                    {
                        wordStart += 1;
                        wordEnd += 1;
                        continue;
                    }

                    // The word ends at its first non-letter and is measured with that fragment's
                    // text state.
                    wordLength += lineFrag.TextState.MeasureString(lineFrag.Text.Substring(wordStart, wordEnd - wordStart));
                    wordFinished = true;
                    break;
                }

                if (wordFinished)
                {
                    break;
                }

                // The word runs past the fragment end, so the whole fragment width is added and
                // scanning continues in the next fragment.
                wordLength += orientation.Transform(lineFrag.Rectangle).Width;
                wordStart = 0;
                wordEnd = 0;
            }
            // With a maximum of 500, a previous length of 440 and a word of 70, the total of 510
            // exceeds it, so the line counts as wrapped.
            return rLineLength + wordLength > maxLineLength;
        }

        /// <summary>
        /// Defines if one textfragment continues another fragment
        /// </summary>
        /// <param name="first">Current text segment fragment.</param>
        /// <param name="second">Previous text segment fragment.</param>
        /// <returns>True if fromnt edges are the same and first symbols are also the same.</returns>
        private static bool IsIndentationSimilar(TextFragment first, TextFragment second)
        {
            // Left edges within 1 unit count as the same indentation. Both fragments need
            // non-empty text, because Text[0] is read.
            if (Math.Abs(first.Rectangle.LLX - second.Rectangle.LLX) < 1.0)
            {
                return IsUpperLowerCharMatch(first.Text[0], second.Text[0]);
            }
            return false;
        }

        /// <summary>
        /// Defines if characters are of the same kind (both letters or digits, or both not).
        /// </summary>
        /// <param name="character">First character to comparison.</param>
        /// <param name="next">Second character to comparison.</param>
        /// <returns>True if chars are the same kind.</returns>
        private static bool IsUpperLowerCharMatch(char character, char next)
        {
            // Two letters or digits match, two other characters match, and a mixed pair does not.
            if (Char.IsLetterOrDigit(character) && Char.IsLetterOrDigit(next))
            {
                return true;
            }

            if (Char.IsLetterOrDigit(character))
            {
                return false;
            }

            return !Char.IsLetterOrDigit(next);
        }

        /// <summary>
        /// Defines if line ends with border symbol.
        /// </summary>
        /// <param name="line">List of TextFragments.</param>
        /// <returns>True if line ends with border symbol, false if none.</returns>
        private bool IsBorderLine(System.Collections.Generic.List<TextFragment> line)
        {
            // A line with no non-space character yields '\0', which is not a border symbol.
            char c = GetBoundaryChar(line, true);
            return IsBorderSymbol(c);
        }

        /// <summary>
        /// Defines if char if symbol of border line.
        /// </summary>
        /// <param name="ch">Char to comparison.</param>
        /// <returns>True if character is border line symbol.</returns>
        private bool IsBorderSymbol(char ch)
        {
            switch (ch)
            {
                case '&':
                case ',':
                case '-':
                case '/':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Defines if character is end-line symbol.
        /// </summary>
        /// <param name="ch">Character to comparison.</param>
        /// <returns>True if character is end-line symbol.</returns>
        internal static bool IsTerminator(char ch)
        {
            switch (ch)
            {
                case '!':
                case '.':
                case '?':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Defines if character is digit or quotes.
        /// </summary>
        /// <param name="ch">Character to comparison.</param>
        /// <returns>True if character is digit or quote. False if not.</returns>
        private bool IsDigitOrQuote(char ch)
        {
            if (Char.IsDigit(ch))
            {
                return true;
            }

            switch (ch)
            {
                case '\"':
                case '\u201D':
                case '\u201E':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Paragraphic analysis - defines if second line contains indentation from the left.
        /// </summary>
        /// <param name="line">Current list of TextFragment.</param>
        /// <param name="prevLine">Previous list of TextFragment.</param>
        /// <param name="spinXExist">True if current paragraph holds a single line.</param>
        /// <returns>True if current line has indentation from left.</returns>
        private bool IsYSeparated(System.Collections.Generic.List<TextFragment> line, System.Collections.Generic.List<TextFragment> prevLine, bool spinXExist)
        {
            // The threshold is half the height of the line's first fragment.
            double lineHeight = line[0].Rectangle.Height / 2.0;

            double yDist = GetStringLLX(line) - GetStringLLX(prevLine);
            // Any shift left of more than the threshold is rejected as well.
            if (yDist < -1.0 * lineHeight)
            {
                return false;
            }

            // In effect only a shift to the right of more than half the height counts. With height
            // 12, an 8-unit shift counts and a 5-unit one does not.
            return Math.Abs(yDist) > lineHeight;
        }

        /// <summary>
        /// Defines if next line plays continuation role to the top line.
        /// </summary>
        /// <param name="line0">Current list of TextFragments.</param>
        /// <param name="line1">Previous list of TextFragment.</param>
        /// <returns>True if current line continues previous line. False if not.</returns>
        private bool IsNewLineInDocument(System.Collections.Generic.List<TextFragment> line0, System.Collections.Generic.List<TextFragment> line1)
        {
            char ch0;
            ch0 = GetBoundaryChar(line0, false);
            // A previous line ending in '.', '!' or '?' always lets the indentation start a new
            // paragraph.
            if (IsTerminator(GetBoundaryChar(line1, true)))
            {
                return false;
            }
            if (IsDigitOrQuote(ch0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Defines x-location of first non-white space char in line.
        /// </summary>
        /// <param name="line">List of TestFragments.</param>
        /// <returns>X-llocation of first non-white space char in line.</returns>
        private double GetStringLLX(System.Collections.Generic.List<TextFragment> line)
        {
            TextFragment frag;
            double lineLLX = 0;
            int charIdx = 0;
            double stringWidth;

            foreach (TextFragment item in line)
            {
                frag = item;
                lineLLX = frag.Rectangle.LLX;
                charIdx = GetFirstDrawableCharIndex(frag);

                int spaceIdx = GetIndexOfEndSpaceChar(frag);
                if (spaceIdx >= 0)
                {
                    // When no letter or '$' was found, the match position is used.
                    charIdx = charIdx < 0 ? spaceIdx : Math.Min(charIdx, spaceIdx);
                }

                if (charIdx > 0)
                {
                    // The prefix is measured with the first fragment's text state, not that of the
                    // fragment being examined.
                    stringWidth = lineLLX + line[0].TextState.MeasureString(frag.Text.Substring(0, charIdx));
                    return stringWidth;
                }

                if (charIdx == 0)
                {
                    stringWidth = lineLLX;
                    return stringWidth;
                }
            }

            // If no fragment has a letter or '$', the line's own left edge is used.
            return line[0].Rectangle.LLX;
        }

        /// <summary>
        /// Gets first letter character index in fragment.
        /// </summary>
        /// <param name="frag">TextFragment to handling.</param>
        /// <returns>Index if FIRST character - letter and it's index. If no letter in fragment returns -1.</returns>
        private static int GetFirstDrawableCharIndex(TextFragment frag)
        {
            String text = frag.Text;
            int idx = 0;
            while (idx < text.Length)
            {
                if (Char.IsLetter(text[idx]) || IsCurrencyChar(text[idx]))
                {
                    return idx;
                }
                idx += 1;
            }
            return -1;
        }

        /// <summary>
        /// Defines if character is currency char.
        /// </summary>
        /// <param name="ch">Character to comparison.</param>
        /// <returns>True is character is currency char, otherwize false.</returns>

        private static bool IsCurrencyChar(char ch)
        {
            return ch.Equals('$');
        }

        /// <summary>
        /// Gets index of end-space character.
        /// </summary>
        /// <param name="frag">TextFragment to handling.</param>
        /// <returns>Index of end-space character if found, otherwize -1.</returns>
        private int GetIndexOfEndSpaceChar(TextFragment frag)
        {
            String text = frag.Text;

            Match match = RegexManager.CreateRegex(StringDecryptor.Decrypt(-1480153167)).Match(text);
            if (match.Success)
            {
                return match.Index;
            }
            return -1;
        }

        /// <summary>
        /// Gets first or last non-space character in line.
        /// </summary>
        /// <param name="line">List of TextFragments.</param>
        /// <param name="fromEnd">True to search from the end of line.</param>
        /// <returns>First non-space in line in search direction.</returns>
        internal static char GetBoundaryChar(System.Collections.Generic.List<TextFragment> line, bool fromEnd)
        {
            // Empty lines, empty text and all-whitespace text all give '\0', which every caller
            // treats as no special character.
            if (line.Count == 0)
            {
                return '\0';
            }

            String lineStr;
            int idx, idxDelta;

            // Fragment texts are joined without separators before scanning.
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            foreach (TextFragment str in line)
            {
                strBuilder.Append(str.Text);
            }
            lineStr = strBuilder.ToString();

            if (string.IsNullOrEmpty(lineStr))
            {
                return '\0';
            }

            idxDelta = 1;
            int start = 0;
            int stop = lineStr.Length - 1;
            if (fromEnd)
            {
                idxDelta = -1;
                start = lineStr.Length - 1;
                stop = 0;
            }

            // Walks forward or backward inclusively between start and stop.
            for (idx = start; idx != stop + idxDelta; idx += idxDelta)
            {
                char ch = lineStr[idx];
                if (!Char.IsWhiteSpace(ch))
                {
                    return ch;
                }
            }

            return '\0';
        }
    }
}
