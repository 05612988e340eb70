/*
 * Describes a disposable document with Begin and Close calls and with creation of style
 * declarations.
 */
using System;

internal interface IDocumentBase : IDisposable
{
    void Begin();
    ICssStyleDeclaration2 CreateStyle();
    ICssStyleDeclaration2 CreateStyle(string text);
    void Close();
}
