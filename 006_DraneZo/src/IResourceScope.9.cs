/*
 * Disposable scope around a graphics resource, with state that can be read and replaced and a
 * check for whether it is open.
 */
using System;

[ElementKind((ApiLevel)2)]
internal interface IResourceScope : IDisposable {
IGraphicsContext2 GetResource();
kvs GetState();
void SetState(kvs state);
bool IsOpen();
}
