/*
 * Writer contract that is disposable and also a style scope. Flush has an overload that targets
 * one PseudoElement, and Close is declared separately from Dispose.
 */
using System;

internal interface IContentWriter2 : IStyleScope, System.IDisposable
{
    void Configure(CssStyleDeclaration declaration);
    ICssStyleDeclaration2 GetOptions();
    void Flush();
    void Flush(PseudoElement pseudoElement);
    void Close();
}
