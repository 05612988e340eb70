/*
 * Renders document contexts with a Renderer built from one action result and keeps each disposable
 * it returns. DisposeAll disposes them in the order they were tracked and then empties the list.
 */
using System;
using System.Collections.Generic;

internal sealed class DisposableCollector
{
    private readonly Renderer renderer;

    private readonly List<IDisposable> disposables = new List<IDisposable>();

    internal DisposableCollector(ActionResult result)
    {
        renderer = new Renderer(result);
    }

    internal void Track(DocumentContext context)
    {
        disposables.Add(renderer.Render(context));
    }

    internal void DisposeAll()
    {
        foreach (IDisposable item in disposables)
        {
            item.Dispose();
        }

        disposables.Clear();
    }
}
