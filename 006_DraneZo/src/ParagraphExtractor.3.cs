/// <summary>
/// Extracts the paragraphs inside a fixed search rectangle from one page. Each becomes a
/// StyledParagraph with normalized text when the style resolver recognizes its font, or a
/// PlainParagraph otherwise.
/// </summary>
internal sealed class ParagraphExtractor {
    private readonly TextStyleResolver styleResolver;
    private readonly DraneZo.Rectangle searchRectangle;
    public ParagraphExtractor(TextStyleResolver styleResolver, DraneZo.Rectangle searchRectangle) {
        this.styleResolver = styleResolver;
        this.searchRectangle = searchRectangle;
    }
    /// <summary>
    /// Compiled once for the type, shared by every instance, and used only by NormalizeText.
    /// </summary>
    private static readonly System.Text.RegularExpressions.Regex normalizePattern = DraneZo.Text.RegexManager.heoz(StringPool.gmcn(2122253151), System.Text.RegularExpressions.RegexOptions.Compiled);
    internal System.Collections.Generic.List<ParagraphItem> ExtractParagraphs(DraneZo.Page page) {
        return ExtractParagraphs(page, searchRectangle);
    }
    private System.Collections.Generic.List<ParagraphItem> ExtractParagraphs(DraneZo.Page page, DraneZo.Rectangle rectangle) {
        System.Collections.Generic.List<ParagraphItem> result = new System.Collections.Generic.List<ParagraphItem>();
        DraneZo.Text.ParagraphAbsorber absorber = new DraneZo.Text.ParagraphAbsorber(new DraneZo.Text.ParagraphAbsorberOptions(){SearchRectangle = rectangle});
        absorber.IsMulticolumnParagraphsAllowed = true;
        absorber.Visit(page);
        // Only the first page markup is read, matching the single page passed to Visit. Results
        // keep the order of sections and then of paragraphs within each section.
        foreach (DraneZo.Text.MarkupSection section in absorber.PageMarkups[0].Sections) {
            foreach (DraneZo.Text.MarkupParagraph paragraph in section.Paragraphs) {
                // Coordinates are copied into new Point values, so each item holds its own array.
                DraneZo.Point[] points = new DraneZo.Point[paragraph.Points.Length];
                for (int index = 0; index < paragraph.Points.Length; index++) {
                    points[index] = new DraneZo.Point(paragraph.Points[index].X, paragraph.Points[index].Y);
                }
                int fontIndex;
                double fontSize;
                DraneZo.Text.FontStyles fontStyle;
                ParagraphItem item;
                // The resolver returns the font index, size and style through out parameters. On
                // false, only the lines and points are kept and the paragraph text is dropped.
                if (styleResolver.__n06faa898ce17be5189b4bbb2(paragraph, out fontIndex, out fontSize, out fontStyle)) {
                    StyledParagraph styled = new StyledParagraph(paragraph.Lines, points, NormalizeText(paragraph.Text));
                    styled.__nbe63f1190efe04e70557ad59(fontIndex);
                    styled.cglj(fontSize);
                    styled.cgll(fontStyle);
                    item = styled;
                } else {
                    item = new PlainParagraph(paragraph.Lines, points);
                }
                result.Add(item);
            }
        }
        return result;
    }
    private string NormalizeText(string text) {
        // Every match of the pooled pattern is replaced with a pooled replacement string.
        return normalizePattern.Replace(text, StringPool.gmcn(2122307402));
    }
}
