/*
 * Disposable style-sheet session with Open for a declaration, two Update overloads, Close2, Flush
 * and a getter for its state.
 */
using System;

internal interface IDocumentSession : IStyleSheetSession, IDisposable
{
    void Open(CssStyleDeclaration declaration);
    ICSSStyleDeclaration GetState();
    void Update();
    void Update(TextRangeKind kind);
    void Close2();
    void Flush();
}
