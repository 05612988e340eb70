/*
 * Accepts the font subset strategy to use; there is no matching getter.
 */
using DraneZo;
using DraneZo.Forms;

internal interface IFontSubsetSettings
{
  void SetStrategy(FontSubsetStrategy strategy);
}
