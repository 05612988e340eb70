/// <summary>
/// Takes a pair of fonts, reports a nonsymbolic flag and returns a parent content builder.
/// </summary>
internal interface IFontPair
{
    void SetFonts(DraneZo.Text.Font first, DraneZo.Text.Font second);
    bool IsNonsymbolic();
    IContentBuilder GetParent();
}
