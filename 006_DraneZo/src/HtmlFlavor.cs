/// <summary>
/// Markup output dialect; Xhtml is zero and is therefore the default value of this type.
/// </summary>
internal enum HtmlFlavor
{
    Xhtml = 0,

    Html5 = 1
}
