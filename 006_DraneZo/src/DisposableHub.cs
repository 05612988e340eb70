/*
 * Turns draw commands into disposables through an fyl created for one dyn, and keeps them so they
 * can all be disposed together.
 */
using System;
using System.Collections.Generic;

internal sealed class DisposableHub
{
    readonly fyl _factory;
    readonly List<IDisposable> _disposables = new List<IDisposable>();

    internal DisposableHub(dyn pdfDoc)
    {
        _factory = new fyl(pdfDoc);
    }

    internal void Track(DrawCommand command)
    {
        _disposables.Add(_factory.bwzl(command));
    }

    internal void DisposeAll()
    {
        foreach (var disposable in _disposables)
        {
            disposable.Dispose();
        }
        
        // Clearing lets the hub be reused and stops a second DisposeAll from disposing the same
        // objects again.
        _disposables.Clear();
    }
}
