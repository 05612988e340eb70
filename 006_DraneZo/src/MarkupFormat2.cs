/// <summary>
/// Two markup output choices; Xhtml is zero and therefore the default value.
/// </summary>
enum MarkupFormat2
{
    Xhtml = 0,
    Html5 = 1
}
