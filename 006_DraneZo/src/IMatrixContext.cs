/*
 * Disposable matrix context with a settable transform property and a getter for a raw handle
 * object.
 */
using System;
internal interface IMatrixContext : IMatrixBase, IDisposable
{
    IPathContext TransformMatrix
    {
        get;
        set;
    }
    object GetHandle();
}
