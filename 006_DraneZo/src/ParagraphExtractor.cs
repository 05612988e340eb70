/*
 * Splits a page into paragraph paths inside one fixed search rectangle. A ParagraphAbsorber that
 * allows multicolumn paragraphs visits the page. Each paragraph of its first page markup becomes a
 * TextPath carrying text, index, rotation and font style when the heading detector accepts it, and
 * an xru built from its lines and points otherwise.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Text;

internal sealed class ParagraphExtractor
{
    /// <summary>
    /// The braces are escaped so the regex reads them as literal characters, not as a quantifier.
    /// </summary>
    private static readonly Regex boldMarkerPattern = DraneZo.Text.RegexManager.CreateRegex("\\{\\{b\\}\\}", RegexOptions.Compiled);
    private readonly IHeadingDetector headingDetector;
    private readonly Rectangle searchRectangle;

    public ParagraphExtractor(IHeadingDetector headingDetector, Rectangle searchRectangle)
    {
        this.headingDetector = headingDetector;
        this.searchRectangle = searchRectangle;
    }

    internal List<TextPathBase> ExtractParagraphs(Page page)
    {
        return ExtractParagraphs(page, searchRectangle);
    }

    private List<TextPathBase> ExtractParagraphs(Page page, Rectangle rectangle)
    {
        List<TextPathBase> result = [];
        ParagraphAbsorber paragraphAbsorber = new( new ParagraphAbsorberOptions
        {
            SearchRectangle = rectangle
        });
        paragraphAbsorber.IsMulticolumnParagraphsAllowed = true;
        paragraphAbsorber.Visit(page);
        // Only PageMarkups[0] is read, so the visit must produce at least one markup. Results keep
        // section order, then paragraph order within each section.
        foreach (var section in paragraphAbsorber.PageMarkups[0].Sections)
        {
            List<MarkupParagraph>.Enumerator enumerator2 = section.Paragraphs.GetEnumerator();
            while (enumerator2.MoveNext())
            {
                MarkupParagraph current = enumerator2.Current;
                // A new array is built for each paragraph, so the path never holds the markup's
                // own Points array.
                Point[] array = new Point[current.Points.Length];
                for (int i = 0; i < current.Points.Length; i++)
                {
                    array[i] = new Point(current.Points[i].X, current.Points[i].Y);
                }
                int index;
                double rotation;
                FontStyles fontStyle;
                TextPathBase item;
                // The detector fills index, rotation and font style through out parameters, and
                // they are applied only when it returns true.
                if (headingDetector.__nd2602394ef90f3a0b66d4a14(current, out index, out rotation, out fontStyle))
                {
                    TextPath textPath = new TextPath(current.Lines, array, NormalizeBoldMarkers(current.Text));
                    textPath.SetIndex(index);
                    textPath.SetRotation(rotation);
                    textPath.SetFontStyle(fontStyle);
                    item = textPath;
                }
                else
                {
                    item = new xru(current.Lines, array);
                }
                result.Add(item);
            }
        }
        return result;
    }

    private string NormalizeBoldMarkers(string text)
    {
        // Collapses each double-brace marker to a single-brace one, for example "{{b}}Intro"
        // becomes "{b}Intro".
        return boldMarkerPattern.Replace(text, "{b}");
    }
}
