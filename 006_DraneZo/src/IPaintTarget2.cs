/// <summary>
/// Paints an HTML element using a given style declaration.
/// </summary>
internal interface IPaintTarget2
{
    void Paint(HtmlElement element, StyleDeclaration style);
}
