/*
 * COM-visible, disposable fill source that yields a System.Drawing.Color.
 */
using System;
[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface IColorProvider : IFillSource, System.IDisposable
{
    System.Drawing.Color GetColor();
}
