/*
 * Contract with one method that sets the font subset strategy.
 */
using DraneZo;

internal interface IFontSubsetting
{
    void SetSubsetStrategy(FontSubsetStrategy _param1);
}
