/*
 * Lets callers set the font subset strategy through one setter.
 */
using DraneZo;
internal interface IFontSubsetOptions
{
    void SetSubsetStrategy(FontSubsetStrategy strategy);
}
