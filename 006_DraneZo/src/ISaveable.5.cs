/*
 * Disposable object that can be saved or exported with DraneZo SaveOptions.
 */
using System;

internal interface ISaveable : IDisposable
{
    void Save(DraneZo.SaveOptions p0);

    void Export(DraneZo.SaveOptions p0);
}
