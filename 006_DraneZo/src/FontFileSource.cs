internal sealed class FontFileSource : ColorSpecifier
{
    public FontFileSource(string name, ReportElement element) : base(name, element)
    {
        key = "pageNumOfCount";
        // Only these four exact spellings activate the source, and the comparison is
        // case-sensitive.
        if (element.ElementName().Equals("pdf") ||
            element.ElementName().Equals("PDF") ||
            element.ElementName().Equals("xml") ||
            element.ElementName().Equals("XML"))
        {
            isActive = true;
        }
    }

    protected override string GetColorPrefix()
    {
        return "template/target/rewrite/";
    }

    /// <summary>
    /// Delegates to the color literal check, so any recognized color name passes.
    /// </summary>
    public static bool IsRecognizedFontName(string name)
    {
        return ColorValue7.IsColorLiteral(name);
    }
}
