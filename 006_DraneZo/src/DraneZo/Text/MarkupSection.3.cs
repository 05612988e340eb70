using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DraneZo.Text;

/// <summary>
/// Provides access to markup section.
/// </summary>
public sealed class MarkupSection
{
    private readonly List<TextFragment> _fragments = [];

    private readonly List<MarkupParagraph> _paragraphs = [];

    private Rectangle _rectangle;

    private List<List<TextFragment>> _lines;

    private Matrix _pageOrientation;

    /// <summary>
    /// Defaults to 1 when the short constructor is used, and is returned by GetSectionOrder.
    /// </summary>
    private int _rotationMatrixCount = 1;

    private Matrix _rotationMatrix = new Matrix();

    private TextReplaceOptions _options;

    internal MarkupSection(Rectangle rectangle, Matrix matrix, TextReplaceOptions options)
    {
        this._rectangle = rectangle;
        this._rotationMatrix = matrix;
        this._pageOrientation = new Matrix();
        this._lines = [];
        this._options = options;
    }

    internal MarkupSection(Rectangle rectangle, Matrix matrix, TextReplaceOptions options, int rotationMatrixCount) : this(
        rectangle, matrix, options)
    {
        this._rotationMatrixCount = rotationMatrixCount;
    }

    /// <summary>
    /// Gets the <see cref="DraneZo.Rectangle"/>.
    /// </summary>
    public Rectangle Rectangle => _rectangle;

    /// <summary>
    /// Gets the actual <see cref="TextFragment"/>'s list.
    /// </summary>
    public List<TextFragment> Fragments => _fragments;

    /// <summary>
    /// Gets the list of <see cref="MarkupParagraph"/>. 
    /// </summary>
    public List<MarkupParagraph> Paragraphs => _paragraphs;

    /// <summary>
    /// Gets the list of <see cref="TextFragment"/> orderer into lines.
    /// </summary>
    /// <returns>The list of <see cref="TextFragment"/>.</returns>
    internal List<List<TextFragment>> GetColumns()
    {
        return this._lines;
    }

    internal int GetSectionOrder()
    {
        return this._rotationMatrixCount;
    }

    internal Matrix GetPageTransform()
    {
        return this._rotationMatrix;
    }

    /// <summary>
    /// Distribute the page fragments into sections.
    /// </summary>
    /// <param name="rest">The fragments from the page that are not intersect with the section.</param>
    /// <returns>The fragments that has position that doesn't intersect with a section position.</returns>
    internal List<TextFragment> ExtractOutsideFragments(List<TextFragment> rest)
    {
        TextFragment fragment;
        var newRest = new List<TextFragment>();

        foreach (var temp in rest)
        {
            fragment = temp;

            // Each fragment goes either to this section or to the returned list, which keeps the
            // input order. A fragment that crosses several sections is taken by the first section
            // that checks it.
            if (this._rectangle.IsIntersect(this._rotationMatrix.Transform(fragment.Rectangle)))
            {
                this._fragments.Add(fragment);

                continue;
            }

            newRest.Add(fragment);
        }

        return newRest;
    }

    internal void BuildParagraphs()
    {
        _pageOrientation = GetOrientationMatrix(_fragments);
        this._lines = GetLinesFromFragments(_pageOrientation);

        // Left-aligned sections and sections with no clear alignment both get the full split. Only
        // right-aligned, not left-aligned, sections use the simple split.
        if (HasLeftAlignedColumns())
        {
            BuildFullParagraphs();
        }
        else if (HasRightAlignedColumns())
        {
            BuildSimpleParagraphs();
        }
        else
        {
            BuildFullParagraphs();
        }
    }

    /// <summary>
    /// Check if there are enough strings near to RectJustify->LLX(with a default OFFSET at 1/10 of Rectangle width) or not
    /// </summary>
    /// <returns> The check that are there enough strings near to rect->LLX or not </returns>

    internal bool HasLeftAlignedColumns()
    {
        // Fewer than three lines never count as aligned. More than half plus one lines must start
        // inside the left tenth of the section. Example: 5 lines give threshold 3, so 4 are
        // needed, and a section at LLX 50 with width 200 puts the boundary at 70.
        if (GetColumns().Count <= 2)
            return false;

        int threshold = GetColumns().Count / 2 + 1;
        double rectJustify = _rectangle.LLX + _rectangle.Width / (double)10;
        int stringsNearJustify = 0;

        foreach (var line in GetColumns())
        {
            if (line[0].Rectangle.LLX < rectJustify)
                stringsNearJustify++;
        }

        return stringsNearJustify > threshold;
    }

    /// <summary>
    /// Check if there are enough strings near to RectJustifyRight->URX( with a default OFFSET at 1/10 of Rectangle width) or not
    /// </summary>
    /// <returns> The check that are there enough strings near to rect->URX or not </returns>

    internal bool HasRightAlignedColumns()
    {
        // Mirror of the left check: the last fragment of each line must end inside the right tenth
        // of the section.
        if (GetColumns().Count <= 2)
            return false;

        int threshold = GetColumns().Count / 2 + 1;
        double rectJustify = _rectangle.URX - _rectangle.Width / (double)10;
        int stringsNearJustify = 0;

        foreach (var line in GetColumns())
        {
            if (line[line.Count - 1].Rectangle.URX > rectJustify)
                stringsNearJustify++;
        }

        return stringsNearJustify > threshold;
    }

    /// <summary>
    /// Method for distribution fragments into paragraphs with function BulletEqual, TextStateEqual, EndsBefore
    /// </summary>

    internal void BuildFullParagraphs()
    {
        List<TextFragment> lineToCompare, lineCur;
        MarkupParagraph currentParagraph = new MarkupParagraph(_pageOrientation, _options); ;
        double currentMaxWidth;
        double curWidth;

        // Create first paragraph with first line
        lineToCompare = GetColumns()[0];
        // Width from the first fragment's left edge to the last fragment's right edge after
        // orientation. Example: 72 to 540 gives 468. Requires at least one line, since index 0
        // throws otherwise.
        currentMaxWidth = _pageOrientation.Transform(lineToCompare[lineToCompare.Count - 1].Rectangle).URX
                          - _pageOrientation.Transform(lineToCompare[0].Rectangle).LLX;

        TryAddFirstLine(lineToCompare, ref currentParagraph);

        // Iterate other lines and make a check
        for (int i = 1; i < GetColumns().Count; i++)
        {
            lineCur = GetColumns()[i];
            curWidth = _pageOrientation.Transform(lineCur[lineCur.Count - 1].Rectangle).URX
                       - _pageOrientation.Transform(lineCur[0].Rectangle).LLX;

            if (TryAddBulletLine(lineCur, lineToCompare, ref currentParagraph))
            {
                lineToCompare = lineCur;
                currentMaxWidth = Math.Max(currentMaxWidth, curWidth);
            }
            else if (TryAddLineWithIndentChange(lineCur, lineToCompare, ref currentParagraph, ref currentMaxWidth))
            {
                lineToCompare = lineCur;
                currentMaxWidth = Math.Max(currentMaxWidth, curWidth);
            }
            else if (TryAddLineWithTextStateDiff(lineCur, lineToCompare, ref currentParagraph))
            {
                lineToCompare = lineCur;
                currentMaxWidth = Math.Max(currentMaxWidth, curWidth);
            }
            else if (TryAddLineWithSentenceEnd(lineCur, lineToCompare, ref currentParagraph))
            {
                lineToCompare = lineCur;
                currentMaxWidth = curWidth;
            }
            else
            {
                TryAddCurrentLineUnconditional(lineCur, ref currentParagraph);
                lineToCompare = lineCur;
                currentMaxWidth = Math.Max(currentMaxWidth, curWidth);
            }
        }

        // Add last paragraph
        _paragraphs.Add(currentParagraph);
    }

    internal void BuildSimpleParagraphs()
    {
        List<TextFragment> lineToCompare, lineCur;
        MarkupParagraph currentParagraph = new MarkupParagraph(_pageOrientation, _options);
        double curMaxWidth;
        double curWidth;

        // create first paragraph with first line
        lineToCompare = GetColumns()[0];
        curMaxWidth = _pageOrientation.Transform(lineToCompare[lineToCompare.Count - 1].Rectangle).URX
                      - _pageOrientation.Transform(lineToCompare[0].Rectangle).LLX;

        TryAddFirstLine(lineToCompare, ref currentParagraph);

        // iterate other lines and make a check
        for (int i = 1; i < GetColumns().Count; i++)
        {
            lineCur = GetColumns()[i];
            curWidth = _pageOrientation.Transform(lineCur[lineCur.Count - 1].Rectangle).URX
                        - _pageOrientation.Transform(lineCur[0].Rectangle).LLX;

            if (TryAddBulletLine(lineCur, lineToCompare, ref currentParagraph))
            {
                lineToCompare = lineCur;
                curMaxWidth = Math.Max(curMaxWidth, curWidth);
            }
            else if (TryAddLineWithTextStateDiff(lineCur, lineToCompare, ref currentParagraph))
            {
                lineToCompare = lineCur;
                curMaxWidth = Math.Max(curMaxWidth, curWidth);
            }
            else
            {
                TryAddCurrentLineUnconditional(lineCur, ref currentParagraph);
                lineToCompare = lineCur;
                curMaxWidth = Math.Max(curMaxWidth, curWidth);
            }
        }
        _paragraphs.Add(currentParagraph);
    }


    /// <summary>
    /// Transform points of sections by matrix.
    /// </summary>
    /// <param name="matrix">The matrix to apply.</param>
    internal void ApplyTransform(Matrix matrix)
    {
        // Only the section rectangle changes. Fragments and lines already built keep their
        // coordinates.
        _rectangle = matrix.Transform(_rectangle);
    }

    /// <summary>
    /// Method for add first line of the paragraph
    /// </summary>
    /// <param name="firstLine"> Line of the text </param>
    /// <param name="paragraph"> Paragraph or isolated text </param>
    private bool TryAddFirstLine(List<TextFragment> firstLine, ref MarkupParagraph paragraph)
    {
        paragraph.Lines.Add(firstLine);
        return true;
    }

    /// <summary>
    /// Method for add line to the Paragraph when it does not start a new paragraph
    /// </summary>
    /// <param name="lineCur"> Current line of the text </param>
    /// <param name="lineToCompare"> Line to be compared with the current one </param>
    /// <param name="paragraph"> Paragraph or isolated text </param>
    /// <returns> Returns True if the line is added, otherwise False </returns>
    private bool TryAddBulletLine(List<TextFragment> lineCur, List<TextFragment> lineToCompare, ref MarkupParagraph paragraph)
    {
        // Appends the line unless its first letter is a paragraph-start letter and the previous
        // line does not end with & , - or /. Returning false passes the decision to the later
        // checks.
        if (StartsWithParagraphLetter(lineCur) && !EndsWithContinuationSymbol(lineToCompare))
            return false;

        paragraph.Lines.Add(lineCur);
        return true;
    }

    private bool TryAddLineWithIndentChange(List<TextFragment> lineCur, List<TextFragment> lineToCompare, ref MarkupParagraph paragraph, ref double curMaxWidth)
    {
        // A full or wrapped previous line, or matching bullets at the same left edge, keeps the
        // line in the paragraph. Otherwise the paragraph is closed and, through the ref parameter,
        // replaced with a new one holding this line.
        if (JustifyManipulations(lineCur, lineToCompare, curMaxWidth))
        {
            return false;
        }
        else if (BulletEqual(lineCur[0], lineToCompare[0]))
        {
            return false;
        }

        this._paragraphs.Add(paragraph);
        paragraph = new MarkupParagraph(this._pageOrientation, this._options);
        paragraph.Lines.Add(lineCur);

        return true;
    }

    /// <summary>
    /// Method for starting a new Paragraph with the line when the font size differs
    /// </summary>
    /// <param name="lineCur"> Current line of the text </param>
    /// <param name="lineToCompare"> Line to be compared with the current one </param>
    /// <param name="paragraph"> Paragraph or isolated text </param>
    /// <returns> Returns True if a new paragraph is started, otherwise False </returns>
    private bool TryAddLineWithTextStateDiff(List<TextFragment> lineCur, List<TextFragment> lineToCompare, ref MarkupParagraph paragraph)
    {
        float fontSizeAcc = 1f;

        // Compares the current line's first font size with the previous line's last, allowing 5%.
        // Example: 10 against 10.4 gives a difference of 0.038, so the line is kept. 12 against 10
        // gives 0.2, so it splits. A previous size of 0 gives infinity or NaN, and both split.
        if (Math.Abs(fontSizeAcc - lineCur[0].TextState.FontSize / lineToCompare[lineToCompare.Count - 1].TextState.FontSize) <= 0.05)
        { return false; }

        _paragraphs.Add(paragraph);
        paragraph = new MarkupParagraph(_pageOrientation, _options);
        paragraph.Lines.Add(lineCur);

        return true;
    }

    /// <summary>
    /// Method for starting a new Paragraph with the line when EndsBefore returns true
    /// </summary>
    /// <param name="lineCur"> Current line of the text </param>
    /// <param name="lineToCompare"> Line to be compared with the current one </param>
    /// <param name="paragraph"> Paragraph or isolated text </param>
    /// <returns> Returns True if a new paragraph is started, otherwise False </returns>
    private bool TryAddLineWithSentenceEnd(List<TextFragment> lineCur, List<TextFragment> lineToCompare, ref MarkupParagraph paragraph)
    {
        // hasSentenceEnd is true only while the paragraph holds a single line.
        bool hasSentenceEnd = paragraph.Lines.Count == 1;

        if (!EndsBefore(lineCur, lineToCompare, hasSentenceEnd) || IsSentenceContinuation(lineCur, lineToCompare))
            return false;

        this._paragraphs.Add(paragraph);
        paragraph = new MarkupParagraph(_pageOrientation, _options);
        paragraph.Lines.Add(lineCur);
        return true;
    }

    /// <summary>
    /// Model for adding new line whithout anty condition
    /// </summary>
    /// <param name="lineCur"> Current line of the text </param>
    /// <param name="paragraph"> Paragraph or isolated text </param>
    private bool TryAddCurrentLineUnconditional(List<TextFragment> lineCur, ref MarkupParagraph paragraph)
    {
        paragraph.Lines.Add(lineCur);
        return true;
    }

    /// <summary>
    /// Method for getting matrix for creating vertical or horizontal orientation
    /// </summary>
    /// <param name="list"> Collection of TextRagments</param>
    /// <returns>transform matrix </returns>
    private static Matrix GetOrientationMatrix(List<TextFragment> list)
    {
        // An empty section keeps the identity matrix. Otherwise a rotated matrix is built using
        // the crop box of the first fragment's page.
        if (list.Count == 0)
        {
            return new Matrix();
        }

        double horizontalSum = 0;
        double verticalSum = 0;

        foreach (TextFragment fragment in list)
        {
            if (fragment.Text.Length < 3)
            {
                continue;
            }

            horizontalSum += fragment.Rectangle.Width;
            verticalSum += fragment.Rectangle.Height;
        }

        // Ties keep the identity matrix. Fragments shorter than three characters are left out of
        // both sums.
        if (Math.Abs(horizontalSum) >= Math.Abs(verticalSum))
        {
            return new Matrix();
        }

        return new Matrix(0, -1, 1, 0, 0, list[0].Page.CropBox.URX);
    }

    /// <summary>
    /// Returns split by lines fragments. Operates only with horizontal blocks.
    /// </summary>
    /// <param name="orientation">
    /// Matrix that should be applied to the fragments 
    /// to change orientation from vertical to horizontal.
    /// </param>
    /// <returns>Returns list of text fragments ( text fragments are splitted to lines).</returns>
    private List<List<TextFragment>> GetLinesFromFragments(Matrix orientation)
    {
        var lines = new List<List<TextFragment>>();

        var linesByYPositions = new SortedDictionary<double, double>();

        var sortedFragmentsByYAndX = new SortedDictionary<double, SortedDictionary<double, TextFragment>>();

        var fragmentsWithYPositions = new Dictionary<TextFragment, double>();

        for (int i = 0; i < this._fragments.Count; ++i)
        {
            var fragment = this._fragments[i];

            var fragmentRectangle = orientation.Transform(fragment.Rectangle);

            // The line key is the fragment's vertical midpoint and the band half-width is its
            // half-height plus 0.05, rounded to two places. Example: LLY 100, URY 112 gives key
            // 106.0 and band 99.95 to 112.05, so a later fragment centred at 110 lands on the same
            // line.
            var y = (fragmentRectangle.LLY + fragmentRectangle.URY) / 2;

            var height = y - fragmentRectangle.LLY;

            bool isLineNotFound = false;

            foreach (var linePosition in linesByYPositions)
            {
                // A fragment joins the first band whose range holds its midpoint. Bands are
                // checked in ascending key order, and the ContainsKey check stops a later
                // overlapping band from reassigning it. isLineNotFound turns true once any band
                // matches.
                if (
                    !(y < linePosition.Key - linePosition.Value)
                    &&
                    !(y > linePosition.Key + linePosition.Value)
                )
                {
                    isLineNotFound = true;

                    //adding new fragment to existing line
                    if (!fragmentsWithYPositions.ContainsKey(fragment))
                    {
                        fragmentsWithYPositions.Add(fragment, linePosition.Key);
                    }
                }
            }

            // No band matched, so the fragment opens its own line keyed by its midpoint rounded to
            // one decimal.
            if (!isLineNotFound)
            {
                var normalizedY = Math.Round(y, 1);
                linesByYPositions.Add(normalizedY, Math.Round(height + 0.05, 2));
                fragmentsWithYPositions.Add(fragment, normalizedY);
            }
        }

        foreach (var fragmentWithYPosition in fragmentsWithYPositions)
        {
            if (!sortedFragmentsByYAndX.ContainsKey(fragmentWithYPosition.Value))
            {
                sortedFragmentsByYAndX.Add(fragmentWithYPosition.Value, new SortedDictionary<double, TextFragment>());
            }

            var collection = sortedFragmentsByYAndX[fragmentWithYPosition.Value];

            double x = orientation.Transform(fragmentWithYPosition.Key.Rectangle).LLX;

            // Two fragments with the same left edge would collide as keys. Nudging by 0.0001 keeps
            // both, and the later one sorts after.
            while (collection.ContainsKey(x))
            {
                x += 0.0001;
            }

            collection.Add(x, fragmentWithYPosition.Key);
        }

        var keysCount = sortedFragmentsByYAndX.Keys.Count;

        var keys = new double[keysCount];

        sortedFragmentsByYAndX.Keys.CopyTo(keys, 0);

        // Keys are walked from the largest y down, so lines come out from the top of the page
        // first, each ordered left to right by its sorted x keys.
        for (int i = keysCount - 1; i >= 0; --i)
        {
            double key = keys[i];

            var collection = sortedFragmentsByYAndX[key];

            var collectionToAdd = new List<TextFragment>();

            foreach (var itemToAdd in collection)
            {
                collectionToAdd.Add(itemToAdd.Value);
            }

            lines.Add(collectionToAdd);
        }

        return lines;
    }

    /// <summary>
    /// Method for checking if the first letter of the line is the one a paragraph starts with
    /// </summary>
    /// <param name="line"> Line to check </param>
    /// <returns> Returns a bool variable </returns>
    private bool StartsWithParagraphLetter(List<TextFragment> line)
    {
        // The first letter across all fragments decides. A line with no letters returns false, so
        // it gets appended.
        foreach (var fragment in line)
        {
            string text = fragment.Text;

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsLetter(c))
                    return ParagraphAbsorber.IsParagraphStartLetter(c);
            }
        }

        return false;
    }

    /// <summary>
    /// Method for checking if the line ends with a symbol that continues the text on the next line
    /// </summary>
    /// <param name="line"> Line to check </param>
    /// <returns> Returns a bool variable </returns>
    private bool EndsWithContinuationSymbol(List<TextFragment> line)
    {
        char lastChar = GetEdgeNonWhitespaceChar(line, true);
        return SymbolsCheckSec(lastChar);
    }

    /// <summary>
    /// Method for comparing symbols in lines
    /// </summary>
    /// <param name="lineToCompare"> First Line to compare </param>
    /// <param name="nextLine"> Second Line to compare </param>
    /// <returns> Returns a bool variable </returns>
    private bool EndsBefore(List<TextFragment> lineToCompare, List<TextFragment> nextLine, bool isFirstLine)
    {
        // difference is the current line's start minus the previous line's start, both taken from
        // GetLLX, and the threshold is half the height of the current line's first fragment.
        // Example: height 12 gives 6. A start of 90 against 72 returns true, 60 against 72 returns
        // false, and anything within ±6 returns false.
        double width = lineToCompare[0].Rectangle.Height / 2.0;
        double difference = GetLLX(lineToCompare) - GetLLX(nextLine);

        if (difference < -1d * width)
            return false;

        return Math.Abs(difference) > width;
    }

    /// <summary>
    /// Method for checking if the current line continues the sentence of the previous line
    /// </summary>
    /// <param name="lineCur"> The current Line to compare </param>
    /// <param name="lineToCompare"> The previous Line to compare </param>
    /// <returns> Returns a bool variable </returns>
    private bool IsSentenceContinuation(List<TextFragment> lineCur, List<TextFragment> lineToCompare)
    {
        char firstChar = GetEdgeNonWhitespaceChar(lineCur, false);

        // A previous line ending in . ! or ? is never continued. Otherwise a current line starting
        // with a digit or a quotation mark counts as a continuation.
        if (IsSentenceEndChar(GetEdgeNonWhitespaceChar(lineToCompare, true)))
            return false;

        return SymbolsCheck(firstChar);
    }

    /// <summary>
    /// Method for justification of the lines and fragments
    /// </summary>
    /// <param name="lineCur"> Current line </param>
    /// <param name="lineToCompare"> Previous line </param>
    /// <param name="maxWidth"> Max width of the lines </param>
    /// <returns> Returns a bool variable </returns>
    private bool JustifyManipulations(List<TextFragment> lineCur, List<TextFragment> lineToCompare, double maxWidth)
    {
        double firstLLX = _pageOrientation.Transform(lineToCompare[0].Rectangle).LLX;
        double lastURX = _pageOrientation.Transform(lineToCompare[0].Rectangle).URX;

        for (int k = 1; k < lineToCompare.Count; k++)
        {
            lastURX = Math.Max(lastURX, _pageOrientation.Transform(lineToCompare[k].Rectangle).URX);
        }

        double lineWidth = lastURX - firstLLX;

        // A previous line within 5% of the widest line counts as filled, so the current line is
        // kept. With maxWidth 0 the ratio is infinite or NaN and this test fails.
        if (Math.Abs(1 - lineWidth / maxWidth) < 0.05)
        {
            return true;
        }

        // Measures the first word of the current line. Leading non-letters of the first fragment
        // are skipped while no letter has been seen, and the word ends at the next non-letter.
        // Example: "1. Item rest" skips "1. " and measures "Item". A fragment with no terminator
        // adds its whole width and the scan moves on.
        int lettersCount = 0;
        int digitsCount = 0;
        double roundedMatch = 0;

        bool isMatchCorrect = false;

        for (int i = 0; i < lineCur.Count; i++)
        {
            var fragment = lineCur[i];
            string match = fragment.Text;

            for (int j = 0; j < match.Length; j++)
            {
                if (char.IsLetter(match[j]))
                {
                    ++lettersCount;
                    continue;
                }

                if (i == 0 && (digitsCount == lettersCount))
                {
                    ++lettersCount;
                    ++digitsCount;
                    continue;
                }

                roundedMatch += fragment.TextState.MeasureString(fragment.Text.Substring(digitsCount, lettersCount - digitsCount));
                isMatchCorrect = true;

                break;
            }

            if (isMatchCorrect)
            {
                break;
            }

            roundedMatch += _pageOrientation.Transform(fragment.Rectangle).Width;
            lettersCount = 0;
            digitsCount = 0;
        }

        // True when the previous line plus this first word would exceed the widest line so far, so
        // the break reads as a wrap. Example: maxWidth 468, previous width 430, word 45 gives 475,
        // which is true. A previous width of 300 gives 345, which is false.
        return lineWidth + roundedMatch > maxWidth;
    }

    /// <summary>
    /// Method for checking if first levels of the lines are equal
    /// </summary>
    /// <param name="fragment1"> First fragment to compare </param>
    /// <param name="fragment2"> Second fragment to compare </param>
    /// <returns> Returns a bool variable </returns>
    private static bool BulletEqual(TextFragment fragment1, TextFragment fragment2)
    {
        if (Math.Abs(fragment1.Rectangle.LLX - fragment2.Rectangle.LLX) >= 1)
        {
            return false;
        }

        // Requires non-empty text in both fragments, because Text[0] throws otherwise.
        return TextStateEqual(fragment1.Text[0], fragment2.Text[0]);
    }

    private static bool TextStateEqual(char symbolOne, char symbolTwo)
    {
        // True when both symbols are letters or digits, or when neither is.
        if (char.IsLetterOrDigit(symbolOne) && char.IsLetterOrDigit(symbolTwo))
            return true;
        if (char.IsLetterOrDigit(symbolOne))
            return false;

        return !char.IsLetterOrDigit(symbolTwo);
    }

    /// <summary>
    /// Method for checking the symbol at the start of the string
    /// </summary>
    /// <param name="symbolCur">Symbol to check</param>
    /// <returns> Returns a bool variable </returns>
    private bool SymbolsCheck(char symbolCur)
    {
        if (char.IsDigit(symbolCur))
        {
            return true;
        }

        if (Equals(symbolCur, '"') || Equals(symbolCur, '\u201d') || Equals(symbolCur, '\u201e'))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Methood for checking the oder simbols in first line
    /// </summary>
    /// <param name="symbolFirst">The symbol to be checked</param>
    /// <returns> Returns a bool value </returns>
    private bool SymbolsCheckSec(char symbolFirst)
    {
        switch (symbolFirst)
        {
            case '&': return true;
            case ',': return true;
            case '-': return true;
            case '/': return true;
            case '.': return false;
            default: return false;
        }
    }

    /// <summary>
    /// Method for checking special seperator sumbols that allow seperate the sentences
    /// </summary>
    /// <param name="c"> Letter to check </param>
    /// <returns> Returns a bool value </returns>
    internal static bool IsSentenceEndChar(char c)
    {
        if (Equals(c, '!') || Equals(c, '.') || Equals(c, '?'))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Method for checking conditional statements using Regex class 
    /// </summary>
    /// <param name="last"> Last string to check </param>
    /// <param name="first"> First string to check </param>
    /// <returns> Returns a bool value </returns>
    private bool ConditionalFormatChecker(List<TextFragment> last, List<TextFragment> first)
    {
        string l = LineToStringFunc(last);
        string f = LineToStringFunc(first);

        Regex startsWithSpacesLetterRegex = RegexManager.GetRegex(@"\s + [a-zåäö]");
        Regex startsWithCapitalLetter = RegexManager.GetRegex(@"^ + [A-ZÅÄÖ]");

        Match matchLast = startsWithSpacesLetterRegex.Match(l);
        Match matchFirst = startsWithCapitalLetter.Match(f);

        if (matchLast.Success && matchFirst.Success)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Method for checking conditional statements using Regex class 
    /// </summary>
    /// <param name="last"> Last string to check </param>
    /// <param name="first"> First string to check </param>
    /// <returns> Returns a bool value </returns>
    private bool ConditionalFormatChecker2(List<TextFragment> last, List<TextFragment> first)
    {
        var l = this.LineToStringFunc(last);
        var f = this.LineToStringFunc(first);

        Regex regex1 = RegexManager.GetRegex(@"\s +[a-zåäö]");
        Regex regex2 = RegexManager.GetRegex(@"^[0-9]+\.");

        var mLast = regex1.Match(l);
        var mFirst = regex2.Match(f);

        if (mLast.Success && mFirst.Success)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Method for converting List of TextFragments to a strin
    /// </summary>
    /// <param name="line"> Line of the TextFragments </param>
    /// <returns> Returns formated string </returns>
    private string LineToStringFunc(List<TextFragment> line)
    {
        var lineBuilder = new StringBuilder();

        foreach (var textFragment in line)
        {
            lineBuilder.AppendLine(textFragment.Text);
        }

        return lineBuilder.ToString();
    }

    /// <summary>
    /// Gets the first non-whitespace character of the line, or the last one when reverse is set
    /// </summary>
    /// <param name="lineToCompare">Line to check</param>
    /// <param name="reverse">Whether to search from the end of the line</param>
    /// <returns> Returns the character, or '\0' when there is none </returns>
    internal static char GetEdgeNonWhitespaceChar(List<TextFragment> lineToCompare, bool reverse)
    {
        if (lineToCompare.Count == 0)
            return '\0';

        StringBuilder textBuilder = new StringBuilder();
        foreach (var fragment in lineToCompare)
            textBuilder.Append(fragment.Text);

        var lineText = textBuilder.ToString();

        if (string.IsNullOrEmpty(lineText))
            return '\0';

        int step = 1;
        int start = 0;
        int end = lineText.Length - 1;

        if (reverse)
        {
            step = -1;
            start = lineText.Length - 1;
            end = 0;
        }

        // The stop value is Length going forward and -1 going backward. Text is joined without
        // separators, and '\0' means an empty line, empty text or only whitespace.
        for (int i = start; i != end + step; i += step)
        {
            char c = lineText[i];
            if (!char.IsWhiteSpace(c))
                return c;
        }

        return '\0';
    }

    #region Split by x

    private double GetLLX(List<TextFragment> line)
    {
        TextFragment firstFrag = null;
        double firstFragLlx = default;
        int beginWhitespaces, beginDigits;
        double addition;
        foreach (var fragment in line)
        {
            firstFrag = fragment;
            firstFragLlx = firstFrag.Rectangle.LLX;

            // Uses the first fragment holding a letter, '$' or digit, and shifts its left edge by
            // the measured width of the characters before that one, measured with the first
            // fragment's text state. Example: " $5" measures " ". With no such fragment the first
            // fragment's LLX is used.
            beginWhitespaces = FirstLetterIndexInTextFragment(firstFrag);
            beginDigits = FirstDigitIndexInTextFragment(firstFrag);

            if (beginDigits >= 0)
            {
                beginWhitespaces = beginWhitespaces < 0 ? beginDigits : Math.Min(beginWhitespaces, beginDigits);
            }

            if (beginWhitespaces < 0)
            {
                continue;
            }

            addition = 0;
            if (beginWhitespaces > 0)
            {
                addition = line[0].TextState.MeasureString(firstFrag.Text.Substring(0, beginWhitespaces));
            }

            return firstFragLlx + addition;
        }

        return line[0].Rectangle.LLX;
    }

    private static int FirstLetterIndexInTextFragment(TextFragment fragment)
    {
        string match = fragment.Text;

        for (int i = 0; i < match.Length; i++)
        {
            if (!char.IsLetter(match[i]) && !IsDollar(match[i]))
            {
                continue;
            }

            return i;
        }

        return -1;
    }

    private static bool IsDollar(char c)
    {
        return c.Equals('$');
    }

    private int FirstDigitIndexInTextFragment(TextFragment fragment)
    {
        string match = fragment.Text;

        Regex regex = RegexManager.GetRegex(@"([\d])");
        Match m = regex.Match(match);

        if (m.Success)
        {
            return m.Index;
        }

        return -1;
    }

    #endregion
}
