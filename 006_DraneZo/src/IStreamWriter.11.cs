/*
 * Disposable IDataReader exposed through IDispatch that also supplies a description string.
 */
using System;

[Attribute2(IAttributeValue2.InterfaceIsIDispatch)]
internal interface IStreamWriter : IDataReader, System.IDisposable
{
    string GetDescription();
}
