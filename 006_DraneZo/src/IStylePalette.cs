/// <summary>
/// Indexed Symbol styles: set one, with an option to replace, or get one by index.
/// </summary>
internal interface IStylePalette
{
    void SetStyle(int index, Symbol style, bool replace);
    Symbol GetStyle(int index);
}
