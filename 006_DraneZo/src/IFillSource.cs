/*
 * COM-visible, disposable fill source whose Type property reports which FillKind it is.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Reveal(RevealOrder.Exposed)]
internal interface IFillSource : System.IDisposable
{
    FillKind Type
    {
        get;
    }

}
