/*
 * COM-visible, disposable Glyph that reports a System.Drawing color.
 */
using System.Drawing;
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementKind((ApiLevel)3)]
internal interface IColorSource : Glyph, System.IDisposable
{
    System.Drawing.Color GetColor();
}
