/// <summary>
/// Binds an object value under section marker settings and returns a FormatResult.
/// </summary>
internal interface IObjectBinder
{
    FormatResult Bind(SectionMarkerSettings settings, object value);
    FormatResult BindTyped(SectionMarkerSettings settings, System.TypeCode typeCode, object value);
    void Release(FormatSettings settings);
}
