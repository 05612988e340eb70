#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace DraneZo.Text
{
    /// <summary>
    /// Collects the fragments that fall in one section rectangle, groups them into lines in
    /// unrotated coordinates, then splits the lines into paragraphs. FilterFragments must run
    /// before Organize.
    /// </summary>
    public sealed class MarkupSection
    {
        /// <summary>
        /// Gets the MarkupSection bounding box.
        /// </summary>
        /// <value>The rectangle.</value>
        public Rectangle Rectangle => _rectangle;
        /// <summary>
        /// Gets the fragments of MarkupSection.
        /// </summary>
        /// <value>The fragments.</value>
        public List<TextFragment> Fragments => _fragments;

        /// <summary>
        /// Gets the MarkupSection paragraphs.
        /// </summary>
        /// <value>The paragraphs.</value>
        public List<MarkupParagraph> Paragraphs => _markupParagraphs;

        /// <summary>
        /// Only grows. Each FilterFragments call appends to it and nothing here clears it.
        /// </summary>
        private readonly List<TextFragment> _fragments = new List<TextFragment>();
        private readonly List<MarkupParagraph> _markupParagraphs = new List<MarkupParagraph>();
        private Rectangle _rectangle;
        /// <summary>
        /// Defaults to 1 when the short constructor is used. GetColumnCount returns this value.
        /// </summary>
        private int sectionIndex = 1;
        private List<List<TextFragment>> _linesList;
        private Matrix _rotationMatrix = new Matrix();
        private Matrix _textRotationMatrix;
        private TextReplaceOptions _replaceOptions;
        /// <summary>
        /// Create Markup section with given rectangle,matrix and text replaceOption.
        /// </summary>
        /// <param name="rectangle"></param>
        /// <param name="matrix"></param>
        /// <param name="options"></param>
        internal MarkupSection(Rectangle rectangle, Matrix matrix, TextReplaceOptions options)
        {
            _rectangle = rectangle;
            _rotationMatrix = matrix;
            _textRotationMatrix = new Matrix();
            _linesList = new System.Collections.Generic.List<List<TextFragment>>();
            _replaceOptions = options;
        }
        /// <summary>
        /// Create Markup section with given rectangle,matrix and text replaceOption.
        /// </summary>
        /// <param name="rectangle"></param>
        /// <param name="matrix"></param>
        /// <param name="options"></param>
        /// <param name="sectionIndex"></param>
        internal MarkupSection(Rectangle rectangle, Matrix matrix, TextReplaceOptions options, int sectionIndex)
            : this(rectangle, matrix, options)
        {
            this.sectionIndex = sectionIndex;
        }
        /// <summary>
        /// Gets the lines of the markup section.
        /// </summary>
        internal List<List<TextFragment>> GetLineGroups() => _linesList;
        /// <summary>
        /// Gets the section index of the markup section.
        /// </summary>
        /// <returns></returns>
        internal int GetColumnCount() => sectionIndex;
        /// <summary>
        /// Gets the rotation matrix of the markup section.
        /// </summary>
        internal Matrix GetPageTransform() => _rotationMatrix;
        /// <summary>
        /// Method for adding fragments which intersect with section rect.
        /// </summary>
        /// <param name="textFragments"></param>
        /// <returns></returns>
        internal List<TextFragment> FilterFragments(List<TextFragment> textFragments)
        {
            TextFragment textFragment;
            var remainingFragments = new List<TextFragment>();
            // Fragment rectangles go through _rotationMatrix before the intersection test against
            // the section rectangle. Matching fragments are kept here; the rest are returned so
            // the caller can offer them to another section, and each fragment is claimed once.
            foreach (var fragment in textFragments)
            {
                textFragment = fragment;
                if (_rectangle.IsIntersect(_rotationMatrix.Transform(textFragment.Rectangle)))
                {
                    _fragments.Add(textFragment);
                }
                else
                {
                    remainingFragments.Add(textFragment);
                }
            }

            return remainingFragments;
        }
        /// <summary>
        /// Analyzes fragments word order and gets paragraphs.
        /// </summary>
        internal void Organize()
        {
            // The unrotation matrix must exist before grouping, because line grouping measures
            // positions through it. The lines must exist before the alignment checks read them.
            _textRotationMatrix = SetUnsetRotationMatrix(_fragments);
            _linesList = GroupFragmentsBasedOnY(_textRotationMatrix);
            // Left alignment wins when both tests would pass; the right builder runs only when
            // left fails and right passes. Precondition: at least one fragment, otherwise both
            // builders throw on GetLineGroups()[0].
            if (HasLeftAlignedColumns())
            {
                BuildLeftParagraphs();
            }
            else if (HasRightAlignedColumns())
            {
                BuildRightParagraphs();
            }
            else
            {
                BuildLeftParagraphs();
            }
        }
        /// <summary>
        /// Determines whether most lines start near the left edge of the section.
        /// </summary>
        /// <returns></returns>
        internal bool HasLeftAlignedColumns()
        {
            // Two lines or fewer never count as aligned, so such sections fall through to
            // BuildLeftParagraphs.
            if (GetLineGroups().Count <= 2)
                return false;
            // Requires strictly more than half plus one. For example, 6 lines give halfIndex 4, so
            // at least 5 lines must qualify.
            var halfIndex = GetLineGroups().Count / 2 + 1;
            // A line qualifies when its first fragment starts in the leftmost tenth. For example,
            // LLX 50 and width 500 give a threshold of 100. Fragment rectangles are compared
            // untransformed.
            var delta = _rectangle.LLX + _rectangle.Width / 10d;
            var leftAligned = 0;
            foreach (var item in GetLineGroups())
            {
                if (item[0].Rectangle.LLX < delta)
                    leftAligned++;
            }

            return leftAligned > halfIndex;
        }
        /// <summary>
        /// Determines whether most lines end near the right edge of the section.
        /// </summary>
        /// <returns></returns>
        internal bool HasRightAlignedColumns()
        {
            if (GetLineGroups().Count <= 2)
                return false;
            var halfIndex = GetLineGroups().Count / 2 + 1;
            // A line qualifies when its last fragment ends in the rightmost tenth. For example,
            // URX 550 and width 500 give a threshold of 500.
            var delta = _rectangle.URX - _rectangle.Width / 10d;
            int rightAligned = 0;
            foreach (var item in GetLineGroups())
            {
                if (item[item.Count - 1].Rectangle.URX > delta)
                    rightAligned++;
            }

            return rightAligned > halfIndex;
        }
        /// <summary>
        /// Determine markup section paragraphs.
        /// </summary>
        internal void BuildLeftParagraphs()
        {
            // paragraphLines always holds the previous line. maxLineLength tracks the widest line
            // seen so far, measured in unrotated coordinates.
            var paragraphLines = GetLineGroups()[0];
            Matrix invTransformationMatrix = _textRotationMatrix;
            var maxLineLength = invTransformationMatrix.Transform(paragraphLines[paragraphLines.Count - 1].Rectangle).URX
                - invTransformationMatrix.Transform(paragraphLines[0].Rectangle).LLX;
            var curParagraph = new MarkupParagraph(invTransformationMatrix, this._replaceOptions);
            AddFirstLine(paragraphLines, ref curParagraph);
            for (int i = 1; i < GetLineGroups().Count; i++)
            {
                var currentLine = GetLineGroups()[i];
                var currentLineLength = invTransformationMatrix.Transform(currentLine[currentLine.Count - 1].Rectangle).URX
                    - invTransformationMatrix.Transform(currentLine[0].Rectangle).LLX;
                // Order matters: the first check that returns true has already placed the line,
                // either appended or as the first line of a new paragraph. The later checks are
                // skipped for it.
                if (LineDiffersInSizeOrPosition(currentLine, paragraphLines, ref curParagraph))
                {
                    paragraphLines = currentLine;
                    maxLineLength = Math.Max(maxLineLength, currentLineLength);
                }
                else if (IsLineHangingIndentation(currentLine, paragraphLines, ref curParagraph, ref maxLineLength))
                {
                    paragraphLines = currentLine;
                    maxLineLength = Math.Max(maxLineLength, currentLineLength);
                }
                else if (StartsWithDigitOrDot(currentLine, paragraphLines, ref curParagraph))
                {
                    paragraphLines = currentLine;
                    maxLineLength = Math.Max(maxLineLength, currentLineLength);
                }
                else if (HasCloseFontSizeToPrevLine(currentLine, paragraphLines, ref curParagraph))
                {
                    paragraphLines = currentLine;
                    // Only this branch replaces the width with the new line's own length instead
                    // of keeping the maximum.
                    maxLineLength = currentLineLength;
                }
                else
                {
                    AppendLineToCurrentParagraph(currentLine, ref curParagraph);
                    paragraphLines = currentLine;
                    maxLineLength = Math.Max(maxLineLength, currentLineLength);
                }
            }
            // A paragraph is committed only when a later line opens a new one, so the last one is
            // added here.
            _markupParagraphs.Add(curParagraph);
        }

        /// <summary>
        /// Determine markup section paragraphs only based on line start and font size.
        /// </summary>
        internal void BuildRightParagraphs()
        {
            var paragraphLines = GetLineGroups()[0];
            Matrix invTransformationMatrix = _textRotationMatrix;
            double maxLineLength = invTransformationMatrix.Transform(paragraphLines[paragraphLines.Count - 1].Rectangle).URX
                - invTransformationMatrix.Transform(paragraphLines[0].Rectangle).LLX;
            var curParagraph = new MarkupParagraph(invTransformationMatrix,this._replaceOptions);
            AddFirstLine(paragraphLines, ref curParagraph);
            for (int i = 1; i < GetLineGroups().Count; i++)
            {
                var currentLine = GetLineGroups()[i];
                double currentLineLength = invTransformationMatrix.Transform(currentLine[currentLine.Count - 1].Rectangle).URX
                    - invTransformationMatrix.Transform(currentLine[0].Rectangle).LLX;
                // This builder has only two checks: continuation by capital letter and
                // punctuation, and the font-size ratio. There is no indentation or line-fill test.
                if (LineDiffersInSizeOrPosition(currentLine, paragraphLines, ref curParagraph))
                {
                    paragraphLines = currentLine;
                    maxLineLength = Math.Max(maxLineLength, currentLineLength);
                }
                else if (StartsWithDigitOrDot(currentLine, paragraphLines, ref curParagraph))
                {
                    paragraphLines = currentLine;
                    maxLineLength = Math.Max(maxLineLength, currentLineLength);
                }
                else
                {
                    AppendLineToCurrentParagraph(currentLine, ref curParagraph);
                    paragraphLines = currentLine;
                    maxLineLength = Math.Max(maxLineLength, currentLineLength);
                }
            }
            _markupParagraphs.Add(curParagraph);
        }
        /// <summary>
        /// Transforms the coordinates using scaling matrix.
        /// </summary>
        /// <param name="scalingMatrix">The scaling matrix.</param>
        internal void ApplyTransform(Matrix scalingMatrix)
        {
            _rectangle = scalingMatrix.Transform(_rectangle);
        }

        #region Paragraph Analysis Helper Methods
        /// <summary>
        /// Adds the first line to a new paragraph.
        /// </summary>
        private bool AddFirstLine(List<TextFragment> firstLine, ref MarkupParagraph paragraph)
        {
            paragraph.Lines.Add(firstLine);
            return true;
        }
        /// <summary>
        /// Appends the current line to the paragraph when it does not start with a capital letter
        /// or the previous line ends with a separator symbol.
        /// </summary>
        private bool LineDiffersInSizeOrPosition(List<TextFragment> currentLine, List<TextFragment> prevLine, ref MarkupParagraph paragraph)
        {
            // A line with no letter at all counts as not starting with a capital, so it is
            // appended. A previous line ending in ',', '-', '/' or '&' keeps the current line in
            // the paragraph even when it starts with a capital.
            if (!StartsWithCapital(currentLine) || IsContent(prevLine))
            {
                paragraph.Lines.Add(currentLine);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Starts a new paragraph when the first word of the current line would have fit on the previous line.
        /// </summary>
        private bool IsLineHangingIndentation(List<TextFragment> currentLine, List<TextFragment> previousLine, ref MarkupParagraph paragraph, ref double maxLineLength)
        {
            // Commits the current paragraph and swaps in a new one through ref. This happens when
            // the previous line had room for the first word, unless both lines start within 1 unit
            // horizontally with first characters of the same class.
            if (!IsPreviousLineFull(currentLine, previousLine, maxLineLength) && !detectCharValue(currentLine[0], previousLine[0]))
            {
                _markupParagraphs.Add(paragraph);
                paragraph = new MarkupParagraph(_textRotationMatrix, this._replaceOptions);
                paragraph.Lines.Add(currentLine);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Starts a new paragraph when the font size of the line differs from the previous line.
        /// </summary>
        /// <param name="currentLine"></param>
        /// <param name="prevLine"></param>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        private bool StartsWithDigitOrDot(List<TextFragment> currentLine, List<TextFragment> prevLine, ref MarkupParagraph paragraph)
        {
            float fontSize = 1;
            // Compares the current line's first font size with the previous line's last. For
            // example, 12 against 11.5 gives a ratio of about 1.043 and the line stays; 12 against
            // 10 gives 1.2 and a new paragraph starts. A zero previous size yields Infinity or
            // NaN, both fail the test, so a new paragraph starts.
            if (!(Math.Abs(fontSize - (currentLine[0].TextState.FontSize / prevLine[prevLine.Count - 1].TextState.FontSize)) <= 0.05))
            {
                _markupParagraphs.Add(paragraph);
                paragraph = new MarkupParagraph(_textRotationMatrix, this._replaceOptions);
                paragraph.Lines.Add(currentLine);
                return true;
            }

            return false;
        }

        private bool HasCloseFontSizeToPrevLine(List<TextFragment> currentLine, List<TextFragment> prevLine, ref MarkupParagraph paragraph)
        {
            bool isFirstLine = paragraph.Lines.Count == 1;
            // A new paragraph starts only when the line is indented by more than half its height
            // and BreaksParagraph does not hold.
            if (!IsTextFragment(currentLine, prevLine, isFirstLine) || BreaksParagraph(currentLine, prevLine))
                return false;

            _markupParagraphs.Add(paragraph);
            paragraph = new MarkupParagraph(_textRotationMatrix, this._replaceOptions);
            paragraph.Lines.Add(currentLine);
            return true;
        }
        /// <summary>
        /// Appends line to current paragraph if none of the above conditions matched
        /// </summary>
        /// <param name="currentLine"></param>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        private bool AppendLineToCurrentParagraph(List<TextFragment> currentLine, ref MarkupParagraph paragraph)
        {
            paragraph.Lines.Add(currentLine);
            return true;
        }

        /// <summary>
        /// Finds the matrix that unrotates the text of the given fragments.
        /// </summary>
        /// <param name="fragments"></param>
        private static Matrix SetUnsetRotationMatrix(List<TextFragment> fragments)
        {
            // An empty list gets the identity matrix, so the grouping below sees untransformed
            // rectangles.
            if (fragments.Count == 0)
            {
                return new Matrix();
            }

            double sumW = 0;
            double sumH = 0;

            foreach (var item in fragments)
            {
                // Fragments shorter than three characters do not count toward the width and height
                // sums.
                if (item.Text.Length >= 3)
                {
                    sumW += item.Rectangle.Width;
                    sumH += item.Rectangle.Height;
                }
            }

            var matr = new Matrix();
            // && binds tighter than ||. For example, 10 fragments with sumW 300 and sumH 280 give
            // a difference of 20, which is under 300 / 10 = 30, so this branch is taken. It is
            // also taken when no fragment has three or more characters.
            if (sumW == 0 && sumH == 0 || Math.Abs(sumW - sumH) < sumW / fragments.Count)
            {
                // Reads fragments[0].Segments[1], so the first fragment must have at least two
                // segments here.
                matr = fragments[0].TextState.GetTextMatrix().Multiply(Matrix.hjiv(fragments[0].Segments[1].hmec().blwp().gdun())).Reverse();
                matr = Matrix.hjix(matr);
                // Keeps only the linear part of the derived matrix and offsets it by the crop box
                // URX.
                return new Matrix(matr.A, matr.B, matr.C, matr.D, 0, fragments[0].Page.CropBox.URX);
            }

            if (Math.Abs(sumW) < Math.Abs(sumH))
            {
                // Total height exceeds total width. A quarter-turn matrix offset by the crop box
                // URX is used instead.
                return new Matrix(0, -1, 1, 0, 0, fragments[0].Page.CropBox.URX);
            }
            // Wide boxes get the identity matrix.
            return matr;
        }

        /// <summary>
        /// Groups fragments into lines by their Y position after transforming them with the unrotation matrix.
        /// </summary>
        private List<List<TextFragment>> GroupFragmentsBasedOnY(Matrix unrotateMatrix)
        {
            TextFragment textFragment;
            var lines = new List<List<TextFragment>>();
            var potentialLineYPositions = new SortedDictionary<double, double>();
            var lineYPositiontoTextSpansMap = new SortedDictionary<double, SortedDictionary<double, TextFragment>>();
            var textSpanLineYPos = new Dictionary<TextFragment, double>();
            bool lineExists;
            double lineXPos;
            int noOfLines;

            foreach (TextFragment tsr in _fragments)
            {
                textFragment = tsr;

                var tsrRotated = unrotateMatrix.Transform(textFragment.Rectangle);
                // Lines are keyed by the vertical centre of each unrotated rectangle. eps is half
                // the rectangle height.
                var tspcline = (tsrRotated.LLY + tsrRotated.URY) / 2;

                var eps = tspcline - tsrRotated.LLY;

                lineExists = false;
                // Keys are enumerated in ascending order. If several bands match, the ContainsKey
                // guard keeps the lowest one.
                foreach (var key in potentialLineYPositions)
                {
                    if (tspcline < key.Key - key.Value || tspcline > key.Key + key.Value)
                        continue;
                    lineExists = true;
                    if (!textSpanLineYPos.ContainsKey(textFragment))
                        textSpanLineYPos.Add(textFragment, key.Key);
                }

                if (!lineExists)
                {
                    // A new line's key is the centre rounded to one decimal. Its tolerance, half
                    // the height plus 0.05, is fixed by this first fragment. For example, LLY 100
                    // and URY 112 give key 106.0 and tolerance 6.05, so later centres from 99.95
                    // to 112.05 join this line.
                    var roundedLine = Math.Round(tspcline, 1);

                    potentialLineYPositions.Add(roundedLine, Math.Round(eps + 0.05, 2));
                    textSpanLineYPos.Add(textFragment, roundedLine);
                }
            }
            
            // foreach line key we need to order spans by X position. key of inner dictionary is x coordinate of it's Rectangle LLX value.
            foreach (var keyValuePair in textSpanLineYPos)
            {
                if (!lineYPositiontoTextSpansMap.ContainsKey(keyValuePair.Value))
                {
                    lineYPositiontoTextSpansMap.Add(keyValuePair.Value, new SortedDictionary<double, TextFragment>());
                }

                var textFragmentMap = lineYPositiontoTextSpansMap[keyValuePair.Value];
                lineXPos = unrotateMatrix.Transform(keyValuePair.Key.Rectangle).LLX;
                // Fragments sharing an LLX are nudged by 0.0001 so the sorted keys stay unique and
                // neither fragment is dropped.
                while (textFragmentMap.ContainsKey(lineXPos))
                {
                    lineXPos += 0.0001;
                }

                textFragmentMap.Add(lineXPos, keyValuePair.Key);
            }
            noOfLines = lineYPositiontoTextSpansMap.Keys.Count;
            var arrKey = new double[noOfLines];
            lineYPositiontoTextSpansMap.Keys.CopyTo(arrKey, 0);
            // Walks keys from highest to lowest, so lines come out top to bottom when y grows
            // upward. Within a line, fragments come out left to right.
            for (int i = noOfLines - 1; i >= 0; i--)
            {
                var rotatedLine = arrKey[i];
                var curLine = lineYPositiontoTextSpansMap[rotatedLine];
                // add all existing spans to line form dictionary 
                var spans = new List<TextFragment>();
                foreach (var kvp in curLine)
                {
                    spans.Add(kvp.Value);
                }
                // add spans to collection of lines
                lines.Add(spans);
            }

            return lines;
        }
        /// <summary>
        /// Determines whether the first letter of the line is upper case.
        /// </summary>
        /// <returns></returns>
        private bool StartsWithCapital(List<TextFragment> line)
        {
            int i;
            string text;
            foreach (var item in line)
            {
                text = item.Text;
                i = 0;
                while (i < text.Length)
                {
                    char c = text[i];
                    // Only the first letter of the whole line decides. Leading digits and
                    // punctuation are skipped.
                    if (Char.IsLetter(c))
                        return ParagraphAbsorber.IsUpperCase(c);

                    i++;
                }
            }

            return false;
        }
        /// <summary>
        /// Checks whether the previous line is full, so that the first word of the current line would not fit on it.
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <param name="lineLength"></param>
        /// <returns></returns>
        private bool IsPreviousLineFull(List<TextFragment> line2, List<TextFragment> line1, double lineLength)
        {
            // line1 is the previous line and line2 the current one. Its width runs from the first
            // fragment's LLX to the largest URX, in unrotated coordinates like lineLength.
            double minX = _textRotationMatrix.Transform(line1[0].Rectangle).LLX;
            double maxX = _textRotationMatrix.Transform(line1[0].Rectangle).URX;

            for (int i = 1; i < line1.Count; i++)
            {
                maxX = Math.Max(maxX, _textRotationMatrix.Transform(line1[i].Rectangle).URX);
            }

            var width = (maxX - minX);
            // Within 5% of the widest line counts as full. For example, 385 against 400 gives
            // 0.0375.
            if (Math.Abs(1 - (width / lineLength)) < 0.05)
                return true;

            var spaceCount = 0;
            var wordSize = 0;
            var spaceLength = 0d;
            var abort = false;
            TextFragment fragment;
            // Measures the current line's first word. Non-letters leading the first fragment are
            // skipped. A word that runs to the end of a fragment adds that fragment's whole width
            // and continues in the next one.
            for (var i = 0; i < line2.Count; i++)
            {
                fragment = line2[i];

                var fragText = fragment.Text;
                for (var j = 0; j < fragText.Length; j++)
                {
                    if (Char.IsLetter(fragText[j]))
                    {
                        wordSize++;
                    }
                    else if (i == 0 && wordSize == spaceCount)
                    {
                        spaceCount++;
                        wordSize++;
                    }
                    else
                    {
                        spaceLength += fragment.TextState.MeasureString(fragment.Text.Substring(spaceCount, wordSize - spaceCount));
                        abort = true;
                        break;
                    }
                }

                if (abort)
                    break;

                spaceLength += _textRotationMatrix.Transform(fragment.Rectangle).Width;
                spaceCount = 0;
                wordSize = 0;
            }

            // True when the first word would not fit after the previous line. For example, width
            // 300 plus word 120 is 420, which exceeds 400.
            return width + spaceLength > lineLength;
        }
        /// <summary>
        /// Determines the existence of character value.
        /// </summary>
        /// <param name="firstFragment"></param>
        /// <param name="secondFragment"></param>
        /// <returns></returns>
        private static bool detectCharValue(TextFragment firstFragment, TextFragment secondFragment)
        {
            TextFragment first = firstFragment;
            if (Math.Abs(first.Rectangle.LLX - secondFragment.Rectangle.LLX) < 1)
                return isValidTextFirstLastChar(firstFragment.Text[0], secondFragment.Text[0]);

            return false;
        }

        /// <summary>
        /// Determines if both characters are LetterOrDigit or both are not LetterOrDigit.
        /// </summary>
        /// <param name="firstChar"></param>
        /// <param name="secondChar"></param>
        /// <returns></returns>
        private static bool isValidTextFirstLastChar(char firstChar, char secondChar)
        {
            if (char.IsLetterOrDigit(firstChar) && char.IsLetterOrDigit(secondChar)
                || !char.IsLetterOrDigit(firstChar) && !char.IsLetterOrDigit(secondChar))
                return true;

            return false;
        }
        
        /// <summary>
        /// Determines whether the line ends with a separator symbol.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <returns></returns>
        private bool IsContent(List<TextFragment> line)
        {
            // A line with no non-whitespace character yields '\0', which is not a separator, so
            // the result is false.
            var last = GetEdgeNonWhitespaceChar(line, true);
            return IsSeparatedSymbol(last);
        }
        /// <summary>
        /// Determines whether the specified symbol is separated symbol.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        ///   <c>true</c> if the specified symbol is separated symbol; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSeparatedSymbol(char symbol)
        {
            switch (symbol)
            {
                case ',':
                case '-':
                case '/':
                case '&':
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Determines whether the specified symbol ends a sentence.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        ///   <c>true</c> if the specified symbol ends a sentence; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsTerminalChar(char symbol)
        {
            if (symbol == '.' || symbol == '?' || symbol == '!')
                return true;
            return false;
        }

        /// <summary>
        /// Determines whether the specified symbol is a digit or a quotation mark.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        /// <returns>
        ///   <c>true</c> if the specified symbol is a digit or a quotation mark; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDigitOrQuote(char symbol)
        {
            if (Char.IsDigit(symbol) || symbol == '\"' || symbol == 8221 || symbol == 8222) // 8221 is ”, 8222 is „
                return true;

            return false;
        }

        /// <summary>
        /// Determines whether the text of the current line starts indented relative to the previous line.
        /// </summary>
        /// <param name="curLine">The current line.</param>
        /// <param name="prevLine">The previous line.</param>
        /// <param name="isFirstLine">if set to <c>true</c> [is first line].</param>
        /// <returns></returns>
        private bool IsTextFragment(List<TextFragment> curLine, List<TextFragment> prevLine, bool isFirstLine)
        {
            // LineYPos returns a horizontal start position. A start more than half the line height
            // to the left gives false; more than half to the right gives true.
            var eps = curLine[0].Rectangle.Height / 2;
            var diff = LineYPos(curLine) - LineYPos(prevLine);
            if (diff < -1 * eps)
                return false;

            return Math.Abs(diff) > eps;
        }

        /// <summary>
        /// Determines whether the current line breaks the paragraph.
        /// </summary>
        /// <param name="currentLine">The current line.</param>
        /// <param name="prevLine">The previous line.</param>
        /// <returns></returns>
        private bool BreaksParagraph(List<TextFragment> currentLine, List<TextFragment> prevLine)
        {
            // last holds the first character of the current line; first holds the last character
            // of the previous line.
            var last = GetEdgeNonWhitespaceChar(currentLine, false);
            var first = GetEdgeNonWhitespaceChar(prevLine, true);

            // After a sentence-ending '.', '?' or '!' this never blocks the split. Otherwise a
            // current line starting with a digit or quote keeps the line in the paragraph.
            if (IsTerminalChar(first))
                return false;

            if (IsDigitOrQuote(last))
                return true;

            return false;
        }

        /// <summary>
        /// Position X where the text of a line starts
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private double LineYPos(List<TextFragment> line)
        {
            double xPos;
            int first;
            int firstDash;
            double position;

            // Uses the first fragment that has a letter, '$' or a dash match. It adds the width of
            // the text before that character, measured with the first fragment's text state. For
            // example, "12. Item" at LLX 72 gives 72 plus the width of "12. ".
            foreach (var item in line)
            {
                xPos = item.Rectangle.LLX;
                first = GetStringStartIndex(item);
                firstDash = getPositionDash(item);

                if (firstDash >= 0)
                    first = first < 0 ? firstDash : Math.Min(first, firstDash);

                if (first > 0)
                {
                    position = xPos + line[0].TextState.MeasureString(item.Text.Substring(0, first));
                    return position;
                }

                if (first == 0)
                    return xPos;
            }

            // No fragment had any of those characters.
            return line[0].Rectangle.LLX;
        }

        /// <summary>
        /// Determines the string start index in a TextFragment
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static int GetStringStartIndex(TextFragment text)
        {
            var span = text.Text;

            for (var i = 0; i < span.Length; i++)
            {
                if (Char.IsLetter(span[i]) || IsDollar(span[i]))
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Determines whether char represents dollar symbol.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns>
        ///   <c>true</c> if [is dollar] [the specified c]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsDollar(char c)
        {
            return c.Equals('$');
        }

        /// <summary>
        /// Determine item dash position
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int getPositionDash(TextFragment text)
        {
            var span = text.Text;
            // Builds the regex on every call. Returns the index of the first match, or -1.
            var pat = RegexManager.CreateRegex(StringDecoder2.GetString(1580903371));
            Match m = pat.Match(span);
            if (m.Success)
                return m.Index;

            return -1;
        }
        /// <summary>
        /// Gets the first (or, if reverse, the last) non-whitespace symbol of the line. Returns '\0' if there is none.
        /// </summary>
        internal static char GetEdgeNonWhitespaceChar(List<TextFragment> line, bool reverse)
        {
            if (line.Count == 0)
                return '\0';

            var lineBuilder = new StringBuilder();
            foreach (var text in line)
            {
                lineBuilder.Append(text.Text);
            }
            string lineText = lineBuilder.ToString();
            if (string.IsNullOrEmpty(lineText))
                return '\0';

            int i;
            var step = 1;
            var startIndex = 0;
            var endIndex = lineText.Length - 1;
            if (reverse)
            {
                step = -1;
                startIndex = lineText.Length - 1;
                endIndex = 0;
            }

            // endIndex + step is one past the last index in the walk direction, so both ends of
            // the text are examined.
            for (i = startIndex; i != endIndex + step; i += step)
            {
                var c = lineText[i];
                if (!Char.IsWhiteSpace(c))
                    return c;
            }

            return '\0';
        }
        #endregion
    }
}
