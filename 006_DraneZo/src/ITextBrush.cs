/*
 * Disposable matrix base that also reports a font name.
 */
using System;

[ComInterfaceType(ComponentPriority.Medium)]
interface ITextBrush : IMatrixBase, IDisposable
{
    String GetFontName();
}
