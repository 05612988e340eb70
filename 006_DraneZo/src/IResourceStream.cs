/*
 * Adds a name and a settable open state to the disposable render and edit contracts.
 */
using System;

interface IResourceStream : IRenderable, IEditTarget, IRenderStyle, IDisposable
{

    String GetName();

    bool IsOpen();

    void SetOpen(bool open);
}
