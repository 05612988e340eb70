/*
 * Disposable container and layer with a source name and an open flag that can be read and set.
 */
using System;

internal interface IDocumentSource : fkv, IContainer, ILayer, System.IDisposable
{
    string GetSourceName();

    bool IsOpen();

    void SetIsOpen(bool value);
}
