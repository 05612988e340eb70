/*
 * Describes a disposable resource visible to scripts that holds an IMatrix2D and an ImageTileMode,
 * each with a getter and a setter.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal interface IFrameView : ITypedResource, IDisposable
{
    IMatrix2D GetDocument();
    void SetDocument(IMatrix2D document);
    ImageTileMode GetSettings();
    void SetSettings(ImageTileMode settings);
}
