/*
 * Wraps a save between BeginSave and EndSave, both of which take SaveOptions; the saver is
 * disposable.
 */
using System;

internal interface IDocumentSaver : IDisposable
{
    void BeginSave(DraneZo.SaveOptions options);

    void EndSave(DraneZo.SaveOptions options);
}
