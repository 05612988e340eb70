/*
 * Returns font metrics and Font objects as two separate arrays.
 */
using DraneZo.Text;

using DraneZo.Forms;

interface IFontResources {
  FontMetrics2[] GetItems         () ; 
  Font[] GetFontArray () ; 
}
