/*
 * Content writer and property set with an int position and an int length, both settable, plus
 * disposal.
 */
using System;

internal interface IStreamWriter : IContentWriter, IPropertySet, IDisposable, IIrxSource
{
    int GetPosition();

    void SetPosition(int position);

    int GetLength();

    void SetLength(int length);
}
