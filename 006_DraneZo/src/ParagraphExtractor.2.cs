/*
 * Collects the text paragraphs of one page inside a search rectangle, which the public entry point
 * takes from the constructor. A ParagraphAbsorber that allows multicolumn paragraphs visits the
 * page. Every paragraph of every section in the first page markup then becomes one list entry, in
 * section then paragraph order. The entry is a PageInfo3 with font size, character spacing, style
 * and normalized text when the markup parser can read the paragraph's style. Otherwise it is a
 * bare nxy holding only the lines and points.
 */
using DraneZo;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

#nullable disable
internal sealed class ParagraphExtractor
{
  private readonly IMarkupParser markupParser;
  private readonly Rectangle searchRectangle;
  private static readonly Regex textPattern = RegexManager.CreateRegex(StringTable5.Lookup(-844701978), RegexOptions.Compiled);

  public ParagraphExtractor(IMarkupParser a, Rectangle b)
  {
    this.markupParser = a;
    this.searchRectangle = b;
  }

  internal List<TextLayoutBase2> GetParagraphs(DraneZo.Page a) => this.GetParagraphs(a, this.searchRectangle);

  private List<TextLayoutBase2> GetParagraphs(DraneZo.Page a, Rectangle b)
  {
    List<TextLayoutBase2> layoutList = new List<TextLayoutBase2>();
    ParagraphAbsorber paragraphAbsorber = new ParagraphAbsorber(new ParagraphAbsorberOptions()
    {
      SearchRectangle = b
    });
    paragraphAbsorber.IsMulticolumnParagraphsAllowed = true;
    paragraphAbsorber.Visit(a);
    using (List<MarkupSection>.Enumerator enumerator1 = paragraphAbsorber.PageMarkups[0].Sections.GetEnumerator())
    {
      while (enumerator1.MoveNext())
      {
        using (List<MarkupParagraph>.Enumerator enumerator2 = enumerator1.Current.Paragraphs.GetEnumerator())
        {
          while (enumerator2.MoveNext())
          {
            MarkupParagraph current = enumerator2.Current;
            // The points are copied into a new array of Point values, so the entries do not hold
            // the markup's own point objects.
            Point[] points = new Point[current.Points.Length];
            for (int index = 0; index < current.Points.Length; ++index)
              points[index] = new Point(current.Points[index].X, current.Points[index].Y);
            int fontSize;
            double charSpace;
            FontStyles fontStyle;
            // The font size, spacing and style outputs are used only when TryParseStyle reports
            // success.
            if (this.markupParser.TryParseStyle(current, out fontSize, out charSpace, out fontStyle))
            {
              PageInfo3 pageInfo = new PageInfo3(current.Lines, points, this.NormalizeText(current.Text));
              pageInfo.__n3a2b9c7fa9233d99d5b35370(fontSize);
              pageInfo.gbhp(charSpace);
              pageInfo.gbhr(fontStyle);
              layoutList.Add((TextLayoutBase2) pageInfo);
            }
            else
              layoutList.Add((TextLayoutBase2) new nxy(current.Lines, points));
          }
        }
      }
    }
    return layoutList;
  }

  /// <summary>
  /// Every match of the compiled pattern is replaced with one fixed string.
  /// </summary>
  private string NormalizeText(string a) => ParagraphExtractor.textPattern.Replace(a, StringTable5.Lookup(-844756260));
}
