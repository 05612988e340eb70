/*
 * Defines a disposable scope whose open state can be read and set.
 */
using System;

internal interface IReadWriteScope : ILineOptions, IDocumentNode2, System.IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}
