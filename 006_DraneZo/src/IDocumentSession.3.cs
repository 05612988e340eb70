/*
 * A disposable document session that applies CSS declarations, exposes its state, and flushes or
 * commits its work.
 */
using System;

internal interface IDocumentSession
    : IDocumentBase, IDisposable
{
    void Apply(CssStyleDeclaration declaration);

    ICssStyleDeclaration2 GetState();

    void Flush();

    void Flush(SessionToken token);

    void Commit();
}
