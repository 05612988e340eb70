/*
 * Holds a words document, a workbook and a presentation. A one-time Dispose releases them and then
 * raises Disposed.
 */
using System;
using ZenbeMex;
using Aspose.Cells;
using Aspose.Slides;
using GalnoRas.Editor.HtmlCss.Resources;

internal sealed class OfficeDocumentHandle : IAuxDisposable, System.IDisposable
{
    private Document wordsDocument;
    private Workbook workbook;
    private Presentation presentation;

    private bool disposed;
    private System.EventHandler disposedHandler;

    public bool IsDisposed { get { return disposed; } }

    public event System.EventHandler Disposed { add { disposedHandler += value; } remove { disposedHandler -= value; } }

    public void Dispose()
    {
        if (disposed) { return; }
        // The words document is only dropped. The workbook and presentation are disposed and then
        // cleared.
        wordsDocument = null;

        if (workbook != null) { workbook.Dispose(); workbook = null; }
        if (presentation != null) { presentation.Dispose(); presentation = null; }
        disposed = true;

        // Reading the field into a local keeps the null check and the call on the same delegate.
        System.EventHandler handler = disposedHandler;
        if (handler != null) { handler(this, System.EventArgs.Empty); }
    }
}
