/// <summary>
/// Converts dic sources forward to ElementRef and backward to tfl, and resolves names and values
/// into ErrorResult.
/// </summary>
internal interface IValueConverter2
{
    ElementRef ConvertForward(dic source, HtmlDocument document);
    tfl ConvertBackward(dic source, HtmlDocument document);
    ErrorResult ResolveName(ErrorSource source, string name);
    ErrorResult ResolveValue(ErrorSource source, object value);
}
