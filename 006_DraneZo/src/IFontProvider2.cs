/*
 * Exposes text rendering states and fonts, each as an array.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
internal interface IFontProvider2
{
ITextRenderingState[] GetRenderingStates();
DraneZo.Text.Font[] GetFonts();
}
