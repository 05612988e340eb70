/*
 * Disposable contract to save, or save as, with SaveOptions.
 */
using System;

using DraneZo;

internal interface ISaveable : IDisposable
{
    void Save(SaveOptions options);
    void SaveAs(SaveOptions options);
}
