/*
 * Decides whether a paragraph looks like a heading from its font. Construction scans every page's
 * content operators and takes the font size carrying the largest share of shown text as the body
 * size. A paragraph qualifies only when all its non-blank fragments share one style and size, that
 * size is at least the body size, and a Regular-style paragraph reaches 1.8 times it. The level
 * then comes from the supplied levels by font size, or else from parsing the paragraph text.
 */
using DraneZo;
using DraneZo.Text;
using System;
using System.Collections.Generic;

internal sealed class LevelHeadingDetector : ParagraphStyleBase
{
    private readonly LevelParser _levelParser;

    /// <summary>
    /// Null unless the three-argument constructor ran; when set, levels are looked up by font size
    /// instead of parsed from text.
    /// </summary>
    private readonly DraneZo.HeadingLevels? _assignedLevels;

    private readonly FontSizeProfile _txtProvider;

    internal LevelHeadingDetector(Document doc, System.Collections.Generic.IComparer<double> sortFontSizeDescending) : base(sortFontSizeDescending) 
    {
        _txtProvider = BuildProvider(doc);
        _levelParser = new LevelParser();
    }

    internal LevelHeadingDetector(Document doc, DraneZo.HeadingLevels customLevels,
        System.Collections.Generic.IComparer<double> sortFontSizeDescending) : this(doc, sortFontSizeDescending)
    {
        _assignedLevels = customLevels;
    }

    private bool UsesPreassignedLevels()
    {
        return _assignedLevels != null;
    }

    private FontSizeProfile BuildProvider(Document doc)
    {
        FontSizeProfile provider = new FontSizeProfile(doc);
        provider.Analyze();
        return provider;
    }

    /// <summary>
    /// Outputs are reset first so a false result still leaves defined values; with no assigned
    /// levels the result is true even if the text yields no level.
    /// </summary>
    public override bool TryResolveStyle(DraneZo.Text.MarkupParagraph paragraph, out int headingLevel, out double fontSize, out DraneZo.Text.FontStyles fontStyle)
    {
        headingLevel = -1;
        fontSize = 0.0; 
        fontStyle = DraneZo.Text.FontStyles.Regular;

        if (!TryDetectFontStyle(paragraph, out fontSize, out fontStyle))
            return false;

        if (UsesPreassignedLevels())
            return _assignedLevels.TryGetLevel(fontSize, out headingLevel);

        _levelParser.TryParseLevel(paragraph.Text, out headingLevel);

        return true;
    }

    private bool TryDetectFontStyle(DraneZo.Text.MarkupParagraph paragraph, out double fontSize, out DraneZo.Text.FontStyles fontStyle)
    {
        fontSize = -1;
        fontStyle = DraneZo.Text.FontStyles.Regular;

        float paragraphFontSize = -1;
        DraneZo.Text.FontStyles paragraphFontStyle = DraneZo.Text.FontStyles.Regular;

        // The style comes from the first fragment even when it is blank, so a blank leading
        // fragment with another style makes the check fail.
        if (paragraph.Fragments.Count > 0)
        {
            paragraphFontStyle = paragraph.Fragments[0].TextState.FontStyle;
        }

        foreach (DraneZo.Text.TextFragment fragment in paragraph.Fragments)
        {
            if (!string.IsNullOrWhiteSpace(fragment.Text))
            {
                if (paragraphFontStyle != fragment.TextState.FontStyle)
                    return false;

                if (paragraphFontSize < 0)
                {
                    paragraphFontSize = fragment.TextState.FontSize; 
                }
                else if (Math.Abs(paragraphFontSize - fragment.TextState.FontSize) > 0.01)
                {
                    return false; 
                }
            }
        }

        if (paragraphFontSize < 0)
            return false;

        if (paragraphFontSize < _txtProvider.GetBodyFontSize())
            return false;

        // For example, with body size 10 a Regular paragraph needs at least 18, while any other
        // style passes from 10 up.
        if(paragraphFontStyle==FontStyles.Regular && paragraphFontSize < 1.8 * _txtProvider.GetBodyFontSize())
            return false;

        fontSize = paragraphFontSize;
        fontStyle = paragraphFontStyle;

        return true;
    }

    private sealed class FontSizeProfile
    {
        private readonly DraneZo.Document _document;
        private System.Collections.Generic.Dictionary<int, double> _fontFrequencies;
        private double _medianFont;

        public FontSizeProfile(DraneZo.Document document)
        {
            _document = document;
        }
        public double GetBodyFontSize()
        {
            return _medianFont;
        }

        public void SetBodyFontSize(double value)
        {
            _medianFont = value;
        }

        /// <summary>
        /// Keys are sizes times 100, so key 1050 becomes 10.5; on ties the first key enumerated
        /// wins, and a document with no shown text gives 0.
        /// </summary>
        public void Analyze()
        {
            _fontFrequencies = CollectFontFrequencies(_document);

            int fontWithTopFrequency = 0;
            double topFrequency = -1;

            foreach (var kvp in _fontFrequencies)
            {
                if (kvp.Value > topFrequency)
                {
                    topFrequency = kvp.Value;
                    fontWithTopFrequency = kvp.Key;
                }
            }

            SetBodyFontSize(fontWithTopFrequency / 100.0);
        }

        private System.Collections.Generic.Dictionary<int, double> CollectFontFrequencies(DraneZo.Document document)
        {
            var textLengths = new System.Collections.Generic.Dictionary<int, double>();
            int totalLength = 0;

            foreach (DraneZo.Page page in document.Pages)
            {
                // Reset per page, so text shown before a page's first font selection is counted
                // under key -1.
                int currentFont = -1;
                // Contents is indexed from 1 through Count.
                for (int index = 1; index <= page.Contents.Count; index++)
                {
                    DraneZo.Operator op = page.Contents[index];
                    if (op is DraneZo.Operators.SelectFont selectFont)
                    {
                        // The cast truncates, so size 10.456 becomes key 1045.
                        currentFont = (int)(selectFont.Size * 100d);
                    }
                    else if (op is DraneZo.Operators.TextShowOperator textShow)
                    {
                        int length = textShow.Text.Length;
                        if (!textLengths.ContainsKey(currentFont))
                        {
                            textLengths[currentFont] = length;
                        }
                        else
                        {
                            textLengths[currentFont] += length;
                        }
                        totalLength += length;
                    }
                }
            }

            var frequencies = new System.Collections.Generic.Dictionary<int, double>();
            foreach (var kvp in textLengths)
            {
                // Each value becomes that size's share of all shown characters.
                frequencies[kvp.Key] = kvp.Value / totalLength;
            }
            return frequencies;
        }
    }
}
