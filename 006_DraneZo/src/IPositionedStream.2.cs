/*
 * Disposable stream-like node with a settable integer position and capacity.
 */
using System;

internal interface IPositionedStream : INodeTree2, IShapeNode, IDisposable, IItemSource
{
    int GetPosition();

    void SetPosition(int p0);

    new int GetCapacity();

    new void SetCapacity(int p0);
}
