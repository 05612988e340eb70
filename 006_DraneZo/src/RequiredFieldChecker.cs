/// <summary>
/// Walks the field names given at construction and skips any attribute the element lacks. Each
/// remaining value is parsed as an integer by a shared parser, and depending on the parse result an
/// important length with unit argument 5 is set under the same name.
/// </summary>
internal sealed class RequiredFieldChecker : AttributeProcessor
{
    private readonly string[] _fieldNames;

    public RequiredFieldChecker(params string[] fieldNames)
    {
        _fieldNames = fieldNames;
    }

    public void ReportMissingFields(Element6 element, CssStyleDeclaration style)
    {
        for (int i = 0; i < _fieldNames.Length; i++)
        {
            string name = _fieldNames[i];
            if (!element.HasAttribute(name))
            {
                continue;
            }

            Optional2<int> parsed = FormatterPresets.intParser.Parse(element.GetAttribute(name));
            if (!parsed.HasValue())
            {
                style.SetImportant(name, new CssLength(parsed.GetValue(), 5), null);
            }
        }
    }
}
